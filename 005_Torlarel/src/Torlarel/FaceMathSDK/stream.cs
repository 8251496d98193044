/*
 * Declares sequential-layout structs and enums that mirror native face-processing data so they can
 * be marshaled field by field. They cover image geometry, a detection with its landmarks, image
 * quality, head pose, a mask result, and template and identification records, plus matching
 * thresholds and algorithm ids.
 */
using System;
using System.Runtime.InteropServices;

namespace Torlarel.FaceMathSDK
{
    [StructLayout(LayoutKind.Sequential)]
    public struct Point
    {
        public int x;
        public int y;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Rect
    {
        public int x;
        public int y;
        public int width;
        public int height;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct Detection
    {
        public Rect rect;
        public int landmark_count;
        /// <summary>
        /// The marshaler copies a fixed inline block of 68 Points, not a pointer; landmark_count is
        /// a separate field beside it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 68)]
        public Point[] landmarks;
    };

    [StructLayout(LayoutKind.Sequential)]
    public struct Quality
    {
        public float colorless;
        public float blurriness;
        public float blockiness;
        public float illumination;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct HeadPose
    {
        public float pitch;
        public float yaw;
        public float roll;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct MaskResult
    {
        /// <summary>
        /// With default struct marshaling this bool becomes a 4-byte Win32 BOOL, so score follows
        /// at offset 4.
        /// </summary>
        public bool present;
        public float score;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct TemplateData
    {
        internal UInt32 id;
        internal UInt32 user_id;
        internal Int32 size;
        internal Int32 quality;
        internal IntPtr data;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct IdentifyCandidate
    {
        internal Int32 index;
        internal Int32 distance;
    }
    /// <summary>
    /// The matching thresholds
    /// </summary>
    public enum MatchingLevel
    {
        /// <summary>
        /// Implicit values run from 0 for Highest to 4 for Lowest.
        /// </summary>
        Highest,
        High,
        Normal,
        Low,
        Lowest,
    }
    public enum Algo
    {
        InvalidAlgo = 0,
        Algo1 = 1,
        Algo2 = 2,
        Algo2_Mask = 3,
        /// <summary>
        /// Algo5 is 4, so the digit in a member's name is not its value.
        /// </summary>
        Algo5 = 4
    }

}
