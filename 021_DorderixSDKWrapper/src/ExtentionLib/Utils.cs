/*
 * Turns a greyscale sensor buffer into an opaque 32-bit ARGB bitmap.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ExtentionLib
{
    internal static class Utils
    {
        /// <summary>A picture of a sensor image: one grey byte a pixel, rows top down.</summary>
        internal static Image CreateFingerBitmap(byte[] bytes, int width, int height)
        {
            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            int[] pixels = new int[width * height];
            // Multiplying by 0x010101 copies the grey byte into red, green and blue, so 0x80 gives
            // 0xFF808080; bytes needs width*height values.
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = unchecked((int)0xFF000000) | bytes[i] * 0x010101;
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            // One copy is enough because 32bpp rows have no padding.
            Marshal.Copy(pixels, 0, data.Scan0, pixels.Length);
            bmp.UnlockBits(data);
            return bmp;
        }
    }
}
