/*
 * Defines a disposable fingerprint capturer with two events, one for notifications and one for
 * captured images. It also has async methods to initialize, to read the current options keyed by
 * byte, and to capture one numbered finger, and each method accepts a CancellationToken.
 */
using QuadeDor;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ExtentionLib.FingerprintsCapture
{
    internal delegate void NotificationHandler(object sender, NotificationEventArgs args);
    internal delegate void ImageCapturedHandler(object sender, ImageEventArgs args);

    internal interface IFingerprintCapturer : IDisposable
    {
        event NotificationHandler Notification;
        event ImageCapturedHandler ImageCaptured;

        Task InitializeAsync(CancellationToken token);
        Task<Dictionary<byte, FingerprintOption>> GetCurrentOptionsAsync(CancellationToken token);
        Task<FingerprintOption> CaptureAsync(int fingerNumber, CancellationToken token);
    }
}
