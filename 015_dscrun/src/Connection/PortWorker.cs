/*
 * Wraps a serial port as a line-oriented text transport. Open attaches the receive handler, which
 * collects raw text, cuts it at the last CRLF and raises ReceivedNewData once for each non-empty
 * line, keeping any unfinished tail for the next read. Close detaches the handler before closing
 * the port. Open, Close, Send(byte[]) and Change lock on the port object, so a write cannot
 * interleave with opening, closing or renaming. Failures are reported through the Error event and
 * boolean results instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using dsc.run.Extension;

namespace dsc.run.Connection
{
    internal class PortWorker : ITransport
    {
        private SerialPort _serialPort;
        /// <summary>
        /// False both while the port is closed and after Release has cleared it.
        /// </summary>
        public bool IsOpened
        {
            get
            {
                return _serialPort != null && _serialPort.IsOpen;
            }
        }

        /// <summary>
        /// Text received but not yet ended by CRLF, carried from one DataReceived callback to the
        /// next.
        /// </summary>
        private string _buffer;

        public event Action<string> ReceivedNewData;
        public event Action<string> Error;
        public event Action<string> Opened;
        public event Action<string> Closed;
        public event Action SendCompleted;

        private string[] _stringSeparators = new string[] { "\r\n" };
        public PortWorker(string name)
        {
            Create(name);            
        }

        public void Create(string name)
        {
            _serialPort = new SerialEvents.SerialPort(name);
            // Устанавливаем ReadTimeout
            _serialPort.ReadTimeout = PortWorkerConsts.READ_TIME_OUT;
            // A newly created port starts with an empty buffer, so no partial line from an earlier
            // port is mixed into its input.
            _buffer = "";

        }

        private void dataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            _buffer += (sender as SerialPort).ReadExisting();
            // Example: buffer "A\r\nB\r\nC" gives index 4; the first six characters split into "A"
            // and "B", both are raised, and "C" stays buffered. With no CRLF nothing is raised.
            var index = _buffer.LastIndexOf("\r\n");
            if (index >= 0)
            {
                var messages = _buffer.Substring(0, index + 2).Split(_stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                foreach (var m in messages)
                {
                    ReceivedNewData.Process(m);
                }                
                _buffer = _buffer.Remove(0, index + 2);
            }
            // Keeps only the last MAX_BUFFER_LENGTH characters of an unterminated tail, so input
            // without line endings cannot grow the buffer without bound.
            if (_buffer.Length > PortWorkerConsts.MAX_BUFFER_LENGTH)
            {
                _buffer = _buffer.Remove(0, _buffer.Length - PortWorkerConsts.MAX_BUFFER_LENGTH);
            }
        }

        public bool Open()
        {
            if (_serialPort == null)
            {
                Error.Process("Null References");
                return false;
            }

            try
            {
                lock (_serialPort)
                {
                    // The handler is attached only when this call actually opens the port, so
                    // repeated Open calls do not subscribe it twice.
                    if (_serialPort.IsOpen == false)
                    {
                        _serialPort.Open();
                        _serialPort.DataReceived += new SerialDataReceivedEventHandler(dataReceivedHandler);
                        Opened.Process(_serialPort.PortName);
                    }
                    return _serialPort.IsOpen;
                }
            }
            catch (Exception ex)
            {
                Error.Process(ex.Message);
                return false;
            }
        }

        public bool Close()
        {
            if (_serialPort == null)
            {
                Error.Process("Null References");
                return false;
            }

            try
            {
                lock (_serialPort)
                {
                    if (_serialPort.IsOpen)
                    {
                        // Detaching before closing stops callbacks on a closing port. Removing a
                        // newly built delegate works because delegates compare equal by target and
                        // method.
                        _serialPort.DataReceived -= new SerialDataReceivedEventHandler(dataReceivedHandler);
                        _serialPort.Close();
                        Closed.Process(_serialPort.PortName);
                    }
                    return !_serialPort.IsOpen;
                }
            }
            catch (Exception ex)
            {
                Error.Process(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// After Release, Open and Close raise Error and return false, and Send(byte[]) returns
        /// without doing anything.
        /// </summary>
        public void Release()
        {
            Close();
            _serialPort.Dispose();
            _serialPort = null;
        }

        /// <summary>
        /// Opens the port when needed before writing. Characters outside ASCII are encoded as '?'.
        /// </summary>
        public void Send(string message)
        {
            if (Open())
            {
                Send(Encoding.ASCII.GetBytes(message));
            }
        }

        public void Send(byte[] message)
        {
            if (_serialPort == null)
            {
                return;
            }

            try
            {
                lock (_serialPort)
                {
                    _serialPort.Write(message, 0, message.Length);
                }
                // Raised outside the lock, and only when Write returned without throwing.
                SendCompleted.Process();
            }
            catch (Exception ex)
            {
                Error.Process(ex.Message);
            }
        }

        /// <summary>
        /// Returns true without touching the port if the name is unchanged. Otherwise the result is
        /// whether the reopen under the new name succeeded.
        /// </summary>
        public bool Change(string newPortName)
        {
            if(_serialPort.PortName == newPortName)
            {
                return true;
            }
            // SerialPort accepts a new PortName only while closed, so the port is closed first.
            // Close and Open take this same lock again, which is allowed because Monitor locks are
            // reentrant.
            lock (_serialPort)
            {
                Close();
                _serialPort.PortName = newPortName;                
                return Open();
            }          
        }
    }
}
