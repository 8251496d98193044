/*
 * Wraps one serial port at 57600 baud, 8N1, and runs synchronous request and reply exchanges on
 * it. Open, Close and the exchange each lock the SerialPort object, so only one caller at a time
 * uses the port. A reply is gathered until the line goes quiet and then parsed into packets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace QuadeDor
{
    internal class PortWorker
    {
        private SerialPort _serialPort;
        /// <summary>
        /// Milliseconds of silence after which an exchange stops waiting.
        /// </summary>
        private const int _timeOut = 1000;

        public bool IsOpened
        {
            get { return _serialPort != null && _serialPort.IsOpen; }
        }

        private void initComPort(string name)
        {
            // The 100 ms ReadTimeout bounds each Read call on the port.
            _serialPort = new SerialPort(name)
                {
                    ReadTimeout = 100
                    , BaudRate = 57600
                    , Parity = Parity.None
                    , DataBits = 8
                    , StopBits = StopBits.One
                };
        }

        internal PortWorker(string portName)
        {
            initComPort(portName);
        }

        /// <summary>
        /// Открывает порт
        /// </summary>
        internal string Open()
        {
            if (_serialPort == null)
            {
                return intrepid3_run.Properties.Resources.UnknownError;
            }

            lock (_serialPort)
            {
                try
                {
                    // Returns an empty string when this call opened the port, null when it was
                    // already open, and error text otherwise.
                    if (!_serialPort.IsOpen)
                    {
                        _serialPort.Open();
                        return !_serialPort.IsOpen ? intrepid3_run.Properties.Resources.UnknownError : string.Empty;
                    }

                    return null;
                }
                catch (Exception ex)
                {
                    // Failures to open come back as the exception message rather than being
                    // thrown.
                    return ex.Message;
                }
            }
        }

        /// <summary>
        /// Закрывает порт
        /// </summary>
        internal void Close()
        {
            if (_serialPort == null)
            {
                return;
            }

            lock (_serialPort)
            {
                // Errors while closing are swallowed.
                try
                {
                    if (_serialPort.IsOpen)
                    {
                        _serialPort.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Sends one packet and returns the first packet parsed from the reply, or null on timeout,
        /// parse failure or any other exception. A write or read that fails on the port (e.g. the
        /// device is gone) throws, so that the caller reports the port failure.
        /// </summary>
        internal IntrepidPacket DoPacketSync(IntrepidPacket packet)
        {
            if (_serialPort == null)
            {
                return null;
            }

            lock (_serialPort)
                try
                {
                    var request = packet.GetPackedBytes();
                    // This is the same object already locked by this thread, so the lock is
                    // re-entered without blocking.
                    lock (_serialPort)
                    {
                        _serialPort.Write(request, 0, request.Length);
                    }

                    // Gives the device time to start its reply before the read loop begins.
                    Thread.Sleep(100);

                    var arrayWithPacket = new List<byte>();
                    var beginTime = Environment.TickCount;
                    // The 1000 ms window restarts after every read, so it measures silence. If no
                    // reply arrives at all, the loop ends after about one second and null is
                    // returned.
                    while (!(Environment.TickCount - beginTime > _timeOut))
                    {
                        var countOfReadedBytes = _serialPort.BytesToRead;

                        // Bytes already received with none pending means the reply is taken as
                        // complete.
                        if (countOfReadedBytes == 0 && arrayWithPacket.Count != 0)
                        {
                            var bytesArray = arrayWithPacket.ToArray();

                            // Only the first parsed packet is returned; any further packets are
                            // discarded.
                            var packets = IntrepidUtils.ParsePackets(ref bytesArray);

                            if (packets.Count == 0)
                            {
                                return null;
                            }

                            return packets[0];
                        }
                        if (countOfReadedBytes == 0 && arrayWithPacket.Count == 0)
                        {
                            Thread.Sleep(50);
                            continue;
                        }

                        var readedBytes = new byte[countOfReadedBytes];
                        // Read may return fewer bytes than requested, so only bytesReaded are
                        // kept.
                        var bytesReaded = _serialPort.Read(readedBytes, 0, countOfReadedBytes);
                        for (var i = 0; i < bytesReaded; i++)
                        {
                            arrayWithPacket.Add(readedBytes[i]);
                        }

                        beginTime = Environment.TickCount;
                        // Waits before checking again whether more bytes have arrived.
                        Thread.Sleep(50);
                    }
                }
                catch (Exception ex)
                {
                    // A cut reply or a stopped search is no answer; a failing port is the caller's.
                    if (ex is IOException || ex is TimeoutException || ex is UnauthorizedAccessException)
                    {
                        throw;
                    }
                    return null;
                }

            return null;
        }

        internal string ChangePort(string newPortName)
        {
            // An unchanged name does nothing and returns null, the same result as Open gives for a
            // port that is already open.
            if (_serialPort.PortName == newPortName)
            {
                return null;
            }

            // SerialPort allows a name change only while closed, so the port is closed, renamed
            // and reopened, and Open's result is returned.
            Close();
            _serialPort.PortName = newPortName;
            return Open();
        }

    }
}
