/*
 * Converts raw 8-bit grayscale scanner buffers to GDI+ bitmaps, and serializes a bitmap to
 * BMP-format bytes.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Imaging;

namespace QuadeDor.suprema_realscan_run
{
    static class SupremaBitmapUtils
    {
        public static Bitmap RawDataToBitmap(Byte[] data, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format8bppIndexed);
            ColorPalette cp = bmp.Palette;
                
            // Grayscale palette: index c maps to RGB (c, c, c), so each pixel byte is shown as its
            // own gray level.
            for (int c = 0; c < 255; c++)
                cp.Entries[c] = Color.FromArgb(c, c, c);

            bmp.Palette = cp;   

            BitmapData imgdata = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);

            IntPtr ptr = imgdata.Scan0;
            // Copies row by row because Stride is padded to a multiple of 4 bytes. With width 401
            // the stride is 404, so row r starts at r*401 in data but at r*404 in the bitmap.
            for (int row = 0; row < height; row++)
                Marshal.Copy(data, row * width, ptr + row * imgdata.Stride, width);

            bmp.UnlockBits(imgdata);

            return bmp;
        }

        public static Byte[] BitmapToByteArray(Bitmap bitmap)
        {
            MemoryStream bmpData = new MemoryStream();
            bitmap.Save(bmpData, ImageFormat.Bmp);
            return bmpData.GetBuffer();
        }
    }
}
