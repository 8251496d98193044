// Stands in for the vendor fingerprint kit Sagem.MorphoKit (MSO sensors). A sensor is a folder under
// MORPHOKIT_SENSORS (default ./sensors) named by its serial number; each file in it is one finger image
// (8-bit grey, square), handed out in name order, one per Acquire. Coder.Enroll derives a template from the image.
using System.Security.Cryptography;

namespace Sagem.MorphoKit;

public class MorphoKitException(string message, int errorCode) : Exception(message)
{
    public int ErrorCode { get; } = errorCode;
}

public enum TemplateFormat { ISO, ANSI, PK_COMP, PK_MAT, PK_COMP_V2, PK_LITE, PK_FF, ANSI_378, MINEX }
public enum HandType { Left, Right }
public enum AcquisitionMode { Standard, Intelligent }
public enum FingerStatus { Wrong, Right, Undetected }
public enum FingerEventStatus { SkNoFinger, SkMove_Up, SkMove_Down, SkMove_All_Left, SkMove_All_Right, SkPress_Harder,
    SkLatent_Detection, SkRemove_Finger, SkFinger_OK, SkDetect_Finger, SkInvalid_Placement, SkKeep_Finger }

public static class AcquisitionError
{
    public const int OKLv1 = 0, Timeout = -19, Canceled = -26, NoDevice = -8, BadImage = -11;
}

public record AcquisitionDeviceInfo(string SerialNumber, string Properties);
public record AcquisitionResult(int Status, int Width, int Height, byte[] ImageBuffer);
public record EnrollResult(byte[] Template, int Quality);

public interface IAcquisitionDevice
{
    AcquisitionDeviceInfo[] EnumerateDevices();
}

public class AcquisitionDevice : IAcquisitionDevice, IDisposable
{
    private static string root => Environment.GetEnvironmentVariable("MORPHOKIT_SENSORS") is { Length: > 0 } d ? d : "sensors";
    private readonly Dictionary<string, int> _taken = new();
    private volatile bool _cancel;

    public event Action<int>? FingerEvent;
    public event Action<byte>? QualityEvent;
    /// <summary>Seconds to wait for a finger.</summary>
    public int TimeOut { get; set; } = 60;
    public AcquisitionMode AcquisitionMode { get; set; }

    public AcquisitionDeviceInfo[] EnumerateDevices() => !Directory.Exists(root) ? [] :
        Directory.GetDirectories(root).Order().Select(d => new AcquisitionDeviceInfo(Path.GetFileName(d), $"images={Directory.GetFiles(d).Length}")).ToArray();

    public AcquisitionResult Acquire(string serialNumber)
    {
        _cancel = false;
        var dir = Path.Combine(root, serialNumber);
        if (!Directory.Exists(dir)) throw new MorphoKitException("No device " + serialNumber, AcquisitionError.NoDevice);
        var n = _taken.GetValueOrDefault(serialNumber);
        var until = DateTime.UtcNow.AddSeconds(TimeOut);
        FingerEvent?.Invoke((int)FingerEventStatus.SkNoFinger);
        string[] files;
        while ((files = Directory.GetFiles(dir).Order().ToArray()).Length <= n)
        {
            if (_cancel) return new(AcquisitionError.Canceled, 0, 0, []);
            if (DateTime.UtcNow > until) return new(AcquisitionError.Timeout, 0, 0, []);
            Thread.Sleep(100);
        }
        _taken[serialNumber] = n + 1;
        var image = File.ReadAllBytes(files[n]);
        var side = (int)Math.Sqrt(image.Length);
        if (side < 8) return new(AcquisitionError.BadImage, 0, 0, []);
        FingerEvent?.Invoke((int)FingerEventStatus.SkDetect_Finger);
        QualityEvent?.Invoke((byte)Coder.QualityOf(image));
        FingerEvent?.Invoke((int)FingerEventStatus.SkFinger_OK);
        return new(AcquisitionError.OKLv1, side, side, image[..(side * side)]);
    }

    /// <summary>Stops a waiting Acquire; 0 when done.</summary>
    public int CancelAcquisition()
    {
        _cancel = true;
        return 0;
    }

    public void Dispose() { }
}

public class Coder : IDisposable
{
    public TemplateFormat TemplateFormat { get; set; }

    /// <summary>Contrast of the image, 0-100.</summary>
    internal static int QualityOf(byte[] image) => image.Length == 0 ? 0 : (image.Max() - image.Min()) * 100 / 255;

    /// <summary>Template: format, finger, width, height (16-bit), then the SHA-256 of the image.</summary>
    public EnrollResult Enroll(byte[] image, int width, int height, byte finger)
    {
        if (image.Length < width * height || width <= 0) throw new MorphoKitException("Bad image", AcquisitionError.BadImage);
        byte[] head = [(byte)TemplateFormat, finger, (byte)width, (byte)(width >> 8), (byte)height, (byte)(height >> 8)];
        return new([.. head, .. SHA256.HashData(image.AsSpan(0, width * height))], QualityOf(image));
    }

    public void Dispose() { }
}
