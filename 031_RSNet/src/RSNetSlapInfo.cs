/*
 * Managed copy of one native per-finger record holding a position code, four points, a quality and
 * a rotation. The constructor preallocates the points, so FromRSSlapInfo and ToRSSlapInfo copy
 * field by field in place without allocating.
 */
namespace RSNet
{
    public class RSNetSlapInfo
    {
        private RSNetFingerPosition m_fingerType;
        private RSNetPoint[] m_fingerPosition;
        private int m_imageQuality;
        private int m_rotation;

        public RSNetSlapInfo()
        {
            m_fingerType = RSNetFingerPosition.Unknown;
            // Both conversion loops run over this length of four and index the native
            // fingerPosition array with the same indices.
            m_fingerPosition = new RSNetPoint[4];

            for (int i = 0; i < m_fingerPosition.Length; ++i)
                m_fingerPosition[i] = new RSNetPoint();

            m_imageQuality = 0;
            m_rotation = 0;
        }

        internal static unsafe void FromRSSlapInfo(RSSlapInfo* source, RSNetSlapInfo result)
        {
            // A plain cast with no range check, so any integer is kept.
            result.m_fingerType = (RSNetFingerPosition)(source->fingerType);

            for (int i = 0; i < result.m_fingerPosition.Length; ++i)
                RSNetPoint.FromRSPoint(&source->fingerPosition[i], result.m_fingerPosition[i]);

            // Quality and rotation are copied as raw integers with no scaling.
            result.m_imageQuality = source->imageQuality;
            result.m_rotation = source->rotation;
        }

        internal static unsafe void ToRSSlapInfo(RSNetSlapInfo source, RSSlapInfo* result)
        {
            result->fingerType = (int)source.m_fingerType;

            for (int i = 0; i < source.m_fingerPosition.Length; ++i)
                RSNetPoint.ToRSPoint(source.m_fingerPosition[i], &result->fingerPosition[i]);

            result->imageQuality = source.m_imageQuality;
            result->rotation = source.m_rotation;
        }

        public RSNetFingerPosition FingerType
        {
            get
            {
                return m_fingerType;
            }
            set
            {
                m_fingerType = value;
            }
        }

        /// <summary>
        /// With no setter the array itself stays fixed, but callers can replace its elements, and a
        /// null element makes ToRSSlapInfo throw NullReferenceException.
        /// </summary>
        public RSNetPoint[] FingerPosition
        {
            get
            {
                return m_fingerPosition;
            }
        }

        public int ImageQuality
        {
            get
            {
                return m_imageQuality;
            }
            set
            {
                m_imageQuality = value;
            }
        }

        public int Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
            }
        }
    }
}
