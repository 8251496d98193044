/*
 * Sends request packets over a serial port and waits for the matching answer. The packet converter
 * turns each request into bytes and the incoming bytes into answers. The port object is used as
 * the lock, so Connect, Disconnect and Send never overlap, and only one request-answer exchange is
 * in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Threading;
using CSharpRunUtils;

namespace QuadeDor.Base.Connections
{
    class ComPort<Request, Answer> : IConnection<Request, Answer>
        where Request : class where Answer : class
    {
        private SerialPort _port;

        private IPacketConverter<Request, Answer> _packetConverter;

        #region PortSetup

        /// <summary>
        /// SerialPort refuses a new PortName while it is open, so change it before Connect or
        /// between Disconnect and Connect.
        /// </summary>
        internal String PortName
        {
            get { return _port.PortName; }
            set { _port.PortName = value; }
        }

        internal Int32 BaudRate
        {
            get { return _port.BaudRate; }
            set { _port.BaudRate = value; }
        }

        internal Int32 DataBits
        {
            get { return _port.DataBits; }
            set { _port.DataBits = value; }
        }

        internal Parity Parity
        {
            get { return _port.Parity; }
            set { _port.Parity = value; }
        }

        internal StopBits StopBits
        {
            get { return _port.StopBits; }
            set { _port.StopBits = value; }
        }

        #endregion

        public Boolean IsConnect
        {
            get { return _port.IsOpen; }
        }

        /// <summary>
        /// Milliseconds that Send waits for a complete answer.
        /// </summary>
        internal Int32 WaitTime { get; set; }

        public ComPort(IPacketConverter<Request, Answer> packetConverter, String port = "COM1",
            Int32 baudRate = 9600, Parity parity = Parity.None, Int32 dataBits = 8, StopBits StopBits = StopBits.One,
            Int32 waitTime = 1000)
        {
            _packetConverter = packetConverter;

            _port = new SerialPort(port, baudRate, parity, dataBits, StopBits);

            WaitTime = waitTime;
        }

        /// <summary>
        /// An open port is closed first, so Connect also serves as a reconnect.
        /// </summary>
        public void Connect()
        {
            lock (_port)
            {
                if (_port.IsOpen)
                {
                    _port.Close();
                }
                _port.Open();
            }
        }

        public void Disconnect()
        {
            lock (_port)
            {
                if (_port.IsOpen)
                {
                    _port.Close();
                }
            }
        }

        /// <summary>
        /// Writes the built packet, then polls every 10 ms, appending whatever bytes are waiting
        /// and asking the converter to parse the accumulated buffer. Parse may consume bytes
        /// through the ref buffer and returns null until an answer is complete. With WaitTime 1000,
        /// that is roughly a hundred polls before WaitTimeException is thrown.
        /// </summary>
        public Answer Send(Request request)
        {
            lock (_port)
            {
                byte[] sendBuffer = _packetConverter.Build(request).ToArray();
                _port.Write(sendBuffer, 0, sendBuffer.Length);

                var recievedBuffer = new List<Byte>();
                Int32 startTicks = Environment.TickCount;
                // Subtracting TickCount values stays correct across the counter's wrap-around,
                // since int arithmetic is unchecked by default.
                while (Environment.TickCount - startTicks < WaitTime)
                {
                    if (_port.BytesToRead > 0)
                    {
                        byte[] buffer = new byte[_port.BytesToRead];
                        _port.Read(buffer, 0, buffer.Length);
                        recievedBuffer.AddRange(buffer);
                        Answer answer = _packetConverter.Parse(ref recievedBuffer);
                        if (answer != null)
                        {
                            return answer;
                        }
                    }
                    Thread.Sleep(10);
                }
                throw new WaitTimeException();
            }
        }
    }

    /// <summary>
    /// Thrown when no complete answer arrived within WaitTime.
    /// </summary>
    class WaitTimeException : Exception
    {
    }
}
