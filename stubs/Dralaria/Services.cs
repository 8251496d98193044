// Stands in for dralaria.lib.core.module.services (FileLoggerProvider) and dralaria.lib.crc.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace dralaria.lib.core.module.services
{
    /// <summary>Appends each log line to ACFA_LOG_PATH/&lt;program&gt;.log, opened at the first line; with no usable folder it writes nothing.</summary>
    public sealed class FileLoggerProvider(IConfiguration configuration) : ILoggerProvider
    {
        private StreamWriter? _writer;
        private bool _opened;

        private void write(string line)
        {
            lock (this)
            {
                if (!_opened)
                {
                    _opened = true;
                    try
                    {
                        var dir = Environment.GetEnvironmentVariable("ACFA_LOG_PATH") ?? "";
                        Directory.CreateDirectory(dir);
                        _writer = new StreamWriter(Path.Combine(dir, (System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "module") + ".log"), true) { AutoFlush = true };
                    }
                    catch (Exception) { }
                }
                _writer?.WriteLine(line);
            }
        }

        public ILogger CreateLogger(string categoryName) => new FileLogger(this, categoryName);

        public void Dispose() => _writer?.Dispose();

        private sealed class FileLogger(FileLoggerProvider owner, string category) : ILogger
        {
            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;
            public bool IsEnabled(LogLevel logLevel) => logLevel != LogLevel.None;
            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
            {
                if (!IsEnabled(logLevel)) return;
                owner.write($"{DateTime.Now:O} {logLevel} {category}: {formatter(state, exception)} {exception}");
            }
        }
    }
}

namespace dralaria.lib.crc
{
    public enum CrcAlgorithms { ParseExtract }

    /// <summary>CRC-16 (reflected polynomial 0xA001, start 0xFFFF), low byte first.</summary>
    public class Crc(CrcAlgorithms algorithm)
    {
        public CrcAlgorithms Algorithm { get; } = algorithm;

        public byte[] ComputeHash(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (var i = 0; i < 8; i++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return [(byte)crc, (byte)(crc >> 8)];
        }
    }
}
