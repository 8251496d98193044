namespace Torlarel.FaceMathSDK
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Класс, инкапсулирующий RGB изображение, переданное в метод
    /// <see cref="IFaceSdk.DetectFaces(RGBImage)"/>, и предоставляющий удобный способ создания RGB
    /// изображения на основе <see cref="Bitmap"/> из .NET Framework-а.
    /// </summary>
    public class RGBImage : IDisposable
    {
        /// <summary>
        /// Ширина RGB изображения.
        /// </summary>
        private int width;

        /// <summary>
        /// Высота RGB изображения.
        /// </summary>
        private int height;

        /// <summary>
        /// Размер данных в байтах на одну строку RGB изображения.
        /// </summary>
        private int bytesPerLine;

        /// <summary>
        /// Указатель на непрозрачные буферные данные RGB изображения.
        /// </summary>
        private IntPtr data = IntPtr.Zero;

        /// <summary>
        /// Создает экземпляр класса <see cref="RGBImage"/> на основе переданного растрового
        /// изображения.
        /// </summary>
        /// <param name="bmp">Исходное кадровое изображение</param>
        /// <remarks>
        /// Если исходное изображение не в фомате Format24bppRGB, сначала оно будет
        /// сконвертировано в этот формат.
        /// </remarks>
        public RGBImage(Bitmap bmp)
        {
            // Width and height are taken before any conversion; Clone keeps the same size, so they
            // stay valid for the converted copy.
            this.width = bmp.Width;
            this.height = bmp.Height;

            // Конвертируем в 24-битное растровое изображение, если нужно
            if (bmp.PixelFormat != PixelFormat.Format24bppRgb)
            {
                // The engine reads 3 bytes per pixel, so any other layout (32-bit, indexed) is
                // first cloned to 24-bit; the swap loop below assumes exactly this stride layout.
                bmp = bmp.Clone(new Rectangle(0, 0, bmp.Width, bmp.Height), PixelFormat.Format24bppRgb);
            }

            // Копируем заголовочные данные растрового изображения
            BitmapData bitmapData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, bmp.PixelFormat);
            // Stride includes row padding to a 4-byte boundary, e.g. width 101 gives 303 pixel
            // bytes but a stride of 304, so rows are addressed by stride, not width*3.
            this.bytesPerLine = bitmapData.Stride;

            // Копируем из него данные во временный буфер
            int cb = Math.Abs(bitmapData.Stride) * bmp.Height;
            byte[] buffer = new byte[cb];
            // The whole locked region, padding included, is copied so the native buffer keeps the
            // same stride that is reported as bytesPerLine.
            Marshal.Copy(bitmapData.Scan0, buffer, 0, cb);

            // Конвертируем данные изображения из формата BGR в формат RGB
            for (int i = 0; i < this.height; i++)
            {
                int pos = this.bytesPerLine * i;
                // Only width*3 bytes per row are swapped; padding bytes at the row end are left
                // untouched.
                for (int j = 0; j < (this.width * 3); j += 3)
                {
                    // GDI+ stores 24-bit pixels as B,G,R; swapping bytes 0 and 2 of each triple
                    // yields R,G,B for the engine.
                    byte temp = buffer[pos + j];
                    buffer[pos + j] = buffer[pos + j + 2];
                    buffer[pos + j + 2] = temp;
                }
            }

            // Unlock happens only after the managed copy is complete; the native buffer is filled
            // from that copy, not from Scan0.
            bmp.UnlockBits(bitmapData);

            // Теперь выделяем непрозачный буфер и копируем туда наше временное изображение из массива
            this.data = Marshal.AllocHGlobal(cb);
            Marshal.Copy(buffer, 0, this.data, cb);
        }

        /// <summary>
        /// The finalizer frees the native buffer when Dispose was never called.
        /// </summary>
        ~RGBImage()
        {
            this.free();
        }

        #region Представление изображения для FaceSdk

        /// <summary>
        /// Дает представление изображения для работы с библиотекой
        /// <see cref="IFaceSdk">FaceSdk</see>.
        /// </summary>
        /// <value>Экземпляр нативного изображения для использования в FaceSdk.</value>
        public FaceSdkImage sdk_img
        {
            get
            {
                // Each call builds a new struct that shares the same native pointer; it stays
                // valid only until this object is disposed or finalized.
                FaceSdkImage img;
                img.width = this.width;
                img.height = this.height;
                // Format code 1 is the value this wrapper always reports for its RGB buffer.
                img.format = 1;
                img.bytesPerLine = this.bytesPerLine;
                img.data = this.data;

                return img;
            }
        }

        #endregion

        #region Реализация IDisposable

        /// <summary>
        /// Осуществляет те же действия, что и при вызове <see cref="free()"/>.
        /// </summary>
        public void Dispose()
        {
            this.free();
        }

        /// <summary>
        /// Осуществляет удаление неуправляемых ресурсов.
        /// </summary>
        private void free()
        {
            // Resetting to Zero after freeing makes repeated Dispose calls and the later finalizer
            // harmless.
            if (this.data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.data);
                this.data = IntPtr.Zero;
            }
        }

        #endregion
    }
}
