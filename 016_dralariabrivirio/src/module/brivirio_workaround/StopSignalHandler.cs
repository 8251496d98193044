using System.Runtime.InteropServices;

namespace dralaria.brivirio.module.brivirio_workaround;

/// <summary>
/// Turns a stop request from outside (SIGTERM, SIGINT, SIGQUIT; on Windows Ctrl+C / close) into the cancellation of
/// the shared token, which Program turns into the shutdown of the tray lifetime.
/// </summary>
public sealed class StopSignalHandler(CancellationTokenSource tokenSource)
{
    // Static: Program drops the StopSignalHandler after Register, and a collected registration stops handling its signal.
    private static readonly List<PosixSignalRegistration> _registrations = [];

    public void Register()
    {
        foreach (var signal in new[] { PosixSignal.SIGTERM, PosixSignal.SIGINT, PosixSignal.SIGQUIT })
        {
            _registrations.Add(PosixSignalRegistration.Create(signal, context =>
            {
                // The process is not killed by the signal: the token is cancelled and the UI lifetime ends Main.
                context.Cancel = true;
                Avalonia.Threading.Dispatcher.UIThread.Post(() => tokenSource.Cancel());
            }));
        }
    }
}
