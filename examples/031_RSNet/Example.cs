// Example: the scanner wrapper as a driver calls it: open the first scanner, set a capture mode and take one slap,
// cut into fingers. The print on the sensor is the PGM file that REALSCAN_SENSOR names. Usage: Example SLAPTYPE (e.g. TwoFinger).
using System;
using RSNet;

static class Example
{
    static void Main(string[] args)
    {
        int count = 0;
        Console.WriteLine("InitSDK: " + RSNetDeviceManager.InitSDK(ref count) + ", " + count + " scanner(s)");
        RSNetDevice device = null;
        Console.WriteLine("InitDevice: " + RSNetDeviceManager.InitDevice(0, ref device));
        var slap = (RSNetSlapType)Enum.Parse(typeof(RSNetSlapType), args[0]);
        Console.WriteLine("SetCaptureMode: " + device.SetCaptureMode(RSNetCaptureMode.FlatTwoFingers, RSNetSensitivityMode.Normal, false));
        byte[] image = null; byte[][] segments = null; int width = 0, height = 0, fingers = 0; int[] widths = null, heights = null;
        RSNetError capture = RSNetError.Success; RSNetSlapInfo[] info = null;
        Console.WriteLine("TakeImageDataSegment: " + device.TakeImageDataSegment(3000, ref image, ref width, ref height, ref capture, slap, ref fingers, ref info, ref segments, ref widths, ref heights)
            + ", capture " + capture + ", image " + width + "x" + height + ", " + fingers + " finger(s)");
        for (int i = 0; i < fingers; i++) Console.WriteLine("  finger " + info[i].FingerType + ": " + widths[i] + "x" + heights[i] + ", quality " + info[i].ImageQuality);
        RSNetDeviceManager.ExitAllDevices();
    }
}
