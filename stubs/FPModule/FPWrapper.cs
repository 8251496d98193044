// Stands in for the USB fingerprint enroller's SDK (FPModule_* calls, wrapped as FPWrapper) that 021_DorderixSDKWrapper's
// direct-device capturer uses. The sensor is the image file named by FPMODULE_SENSOR (any format System.Drawing loads): no
// variable, no device; an enroll takes three presses, each waiting up to FPMODULE_TIMEOUT ms (10 s) for the file, then
// reads it as the finger's image. Quality is the image's contrast (0..100), the template its 16 x 16 grid of mean grey levels.
using System;
using System.Drawing;
using System.IO;
using System.Threading;

public class FPImage
{
    public byte[] ImageBytes { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}

public class EnrollEventArgs : EventArgs
{
    public FPWrapper.Messages MsgType { get; set; }
    public object Parameter { get; set; }
}

public static class FPWrapper
{
    public enum Errors { SUCCESS, CONNECTION_ERR, TIMEOUT, ENROLL_FAIL, PARAM_ERR }
    public enum Messages { CAPTURED_IMAGE, ENROLL_TIME, PRESS_FINGER, RISE_FINGER }

    public static event EventHandler<EnrollEventArgs> EnrollEvent;

    private static string _sensor;

    public static Errors FPModule_OpenDevice()
    {
        _sensor = Environment.GetEnvironmentVariable("FPMODULE_SENSOR");
        return _sensor != null && Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(_sensor))) ? Errors.SUCCESS : Errors.CONNECTION_ERR;
    }

    public static Errors FPModule_CloseDevice() { _sensor = null; return Errors.SUCCESS; }

    public static bool TryGetSDKVersion(out string version, out Errors error)
    {
        version = typeof(FPWrapper).Assembly.GetName().Version.ToString();
        error = _sensor == null ? Errors.CONNECTION_ERR : Errors.SUCCESS;
        return _sensor != null;
    }

    public static bool TryGetDeviceInfo(out string device, out Errors error)
    {
        device = _sensor == null ? null : "FPModule " + Path.GetFileName(_sensor);
        error = _sensor == null ? Errors.CONNECTION_ERR : Errors.SUCCESS;
        return _sensor != null;
    }

    public static bool TryEnroll(out byte quality, out byte[] template, out Errors error)
    {
        quality = 0;
        template = null;
        error = _sensor == null ? Errors.CONNECTION_ERR : Errors.SUCCESS;
        for (int press = 0; press < 3 && error == Errors.SUCCESS; press++)
        {
            Raise(Messages.PRESS_FINGER, null);
            int timeout = int.Parse(Environment.GetEnvironmentVariable("FPMODULE_TIMEOUT") ?? "10000");
            for (int t = 0; !File.Exists(_sensor) && t < timeout; t += 100) Thread.Sleep(100);
            if (!File.Exists(_sensor)) { error = Errors.TIMEOUT; break; }
            FPImage image = Read(_sensor);
            Raise(Messages.CAPTURED_IMAGE, image);
            byte[] cells = new byte[256];
            double sum = 0, sq = 0;
            int[] cellSums = new int[256], cellCounts = new int[256];
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int v = image.ImageBytes[y * image.Width + x], c = y * 16 / image.Height * 16 + x * 16 / image.Width;
                    sum += v; sq += v * v; cellSums[c] += v; cellCounts[c]++;
                }
            for (int c = 0; c < 256; c++) cells[c] = (byte)(cellCounts[c] == 0 ? 0 : cellSums[c] / cellCounts[c]);
            double n = image.Width * image.Height, sd = Math.Sqrt(Math.Max(0, sq / n - sum / n * sum / n));
            byte q = (byte)Math.Min(100, sd * 100 / 64);
            if (q < 20) { error = Errors.ENROLL_FAIL; break; }
            if (press == 0 || q > quality) { quality = q; template = cells; }
            Raise(Messages.ENROLL_TIME, press + 1);
            Raise(Messages.RISE_FINGER, null);
        }
        if (error != Errors.SUCCESS) template = null;
        return error == Errors.SUCCESS;
    }

    private static FPImage Read(string path)
    {
        using (var bmp = new Bitmap(path))
        {
            var image = new FPImage { Width = bmp.Width, Height = bmp.Height, ImageBytes = new byte[bmp.Width * bmp.Height] };
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    image.ImageBytes[y * bmp.Width + x] = (byte)((c.R * 30 + c.G * 59 + c.B * 11) / 100);
                }
            return image;
        }
    }

    private static void Raise(Messages type, object parameter)
    {
        EnrollEvent?.Invoke(null, new EnrollEventArgs { MsgType = type, Parameter = parameter });
    }
}
