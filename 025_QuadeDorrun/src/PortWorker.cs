/*
 * Owns the serial connection to the device at 57600 baud, 8 data bits, no parity and one stop bit.
 * It writes packed frames under a lock on the port object and raises OnIntrepidEvent with each raw
 * chunk it reads. Chunks are not aligned to frames, so splitting is left to the subscriber.
 * PushSimpleCommand opens the port on demand; if opening or writing fails, it discards the port
 * object and builds a new closed one with the same name.
 */
using System;
using System.IO.Ports;

namespace QuadeDor.run
{
    internal class PortWorker
    {
        public delegate void OnIntrepidEventArgs(byte[] data);

        private string _portName;

        private SerialEvents.SerialPort _serialPort;

        public event OnIntrepidEventArgs OnIntrepidEvent;

        private void initComPort()
        {
            _serialPort = new SerialEvents.SerialPort(_portName);
            _serialPort.ReceivedBytesThreshold = 51;
            _serialPort.ReadTimeout = 100;
            _serialPort.BaudRate = 57600;
            _serialPort.Parity = Parity.None;
            _serialPort.DataBits = 8;
            _serialPort.StopBits = StopBits.One;
            // Each new port object gets the receive handler; the failure path in PushSimpleCommand
            // removes it from the old object first.
            _serialPort.DataReceived += onPortReceiveData;
        }

        public PortWorker(string portName)
        {
            _portName = portName;
            initComPort();
        }

        public void Open()
        {
            if (!_serialPort.IsOpen)
            {
                _serialPort.Open();
            }
        }

        public void Close()
        {
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }

        public void PushPacket(ref IntrepidPaket packet)
        {
            byte[] frame = packet.GetPackedBytes();
            lock (_serialPort)
            {
                _serialPort.Write(frame, 0, frame.Length);
            }
        }

        public void PushSimpleCommand(ushort command)
        {
            byte[] emptyFrame = new IntrepidPaket(command).GetPackedBytes();
            lock (_serialPort)
            {
                try
                {
                    if (!_serialPort.IsOpen)
                    {
                        _serialPort.Open();
                    }

                    _serialPort.Write(emptyFrame, 0, emptyFrame.Length);
                } catch (Exception)
                {
                    // The error is not passed on: the command is lost and the caller is not told.
                    _serialPort.DataReceived -= onPortReceiveData;
                    try
                    {
                        _serialPort.Dispose();
                    } catch (Exception)
                    {
                    }
                    initComPort();
                }
            }
        }

        private void onPortReceiveData(object obj, SerialDataReceivedEventArgs args)
        {
            // Reads everything currently buffered and passes it on as one array.
            byte[] receivedPacket = new byte[_serialPort.BytesToRead];
            _serialPort.Read(receivedPacket, 0, receivedPacket.Length);

            if (OnIntrepidEvent != null)
            {
                OnIntrepidEvent(receivedPacket);
            }
        }

        public void ChangePort(string newPort)
        {
            // The same name does nothing; otherwise the old port is closed and a new one is built
            // and opened, and a failure to open reaches the caller.
            if (_portName != newPort)
            {
                Close();
                _portName = newPort;
                initComPort();
                Open();
            }
        }
    }
}
