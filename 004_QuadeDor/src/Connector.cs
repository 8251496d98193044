/*
 * Runs a framed serial link to a panel on two threads. A background thread started by Start opens
 * the port, sends a handshake packet, and from then on sends a watchdog packet after 7 s without
 * traffic and drains queued outgoing packets. Received bytes come in through the port's
 * DataReceived handler, collect in _buffer and are cut into frames delimited by STR bytes. ACK
 * frames release a sender waiting in doCommandSync; other frames are handled here or acknowledged
 * and raised as OnPacketReceived. The two threads share the _reacts queue (under _reactsLocker),
 * the _curTx/_lastRx sequence numbers and the two wait events, and every link change goes through
 * doLinkRoutine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using QuadeDor.fenvabex_run.Properties;

namespace QuadeDor
{
    /// <summary>
    /// Carries the new link state and a reason text, such as "Initial", "Connection timeout" or an
    /// exception's text.
    /// </summary>
    class LinkArgs : EventArgs
    {
        internal bool Link { get; private set; }
        internal string Param0 { get; private set; }
        /// <summary>
        /// param0 defaults to an empty string, so a handler can read Param0.Length without a null
        /// check.
        /// </summary>
        internal LinkArgs(bool link, string param0 = "")
        {
            Link = link;
            Param0 = param0;
        }
    }
    class LogArgs : EventArgs
    {
        internal string Text { get; private set; }
        internal LogArgs(string text)
        {
            Text = text;
        }
    }
    class DataArgs : EventArgs
    {
        internal Packet Packet { get; private set; }
        internal DataArgs(Packet packet)
        {
            Packet = packet;
        }
    }

    class Connector
    {
        #region Private

        #region Types
        /// <summary>
        /// pollProc treats only Initial (send the handshake) and AccessFail (sleep) specially;
        /// every other value runs the watchdog and queue-draining branch.
        /// </summary>
        enum GlobalState
        {
            Initial,
            Inited,
            AccessOk,
            AccessFail,
            Poll
        }
        #endregion

        #region Fields
        SerialPort _port;
        /// <summary>
        /// Lock object for _reacts; AddReact, processGlobalMessage, doLinkRoutine, Stop and the
        /// poll loop all take it before touching the queue.
        /// </summary>
        object _reactsLocker;
        /// <summary>
        /// Outgoing packets waiting for the poll thread, which sends them one by one through
        /// doCommandSync.
        /// </summary>
        Queue<Packet> _reacts;
        /// <summary>
        /// Cleared by Stop to end the poll thread's main loop.
        /// </summary>
        bool _isAlive;
        /// <summary>
        /// Received bytes that are not yet part of a complete frame; only the receive handler and
        /// tryParseBuffer use it.
        /// </summary>
        List<byte> _buffer;
        Thread _pollThread;
        /// <summary>
        /// _curTx is the sequence number stamped on the next outgoing frame and cycles 0..63;
        /// _lastRx is the TxNumber of the last frame received and is echoed in every frame and ack
        /// sent.
        /// </summary>
        byte _curTx, _lastRx;

        GlobalState _gState;
        /// <summary>
        /// Peer node address; it starts at 0 and is taken from the first non-ACK frame received
        /// while it is still 0.
        /// </summary>
        byte _commNode;

        /// <summary>
        /// Set when an ACK frame arrives; doCommandSync waits on it for packets that do not need a
        /// reply.
        /// </summary>
        AutoResetEvent _ackReset;
        /// <summary>
        /// Set when any non-ACK frame arrives; doCommandSync waits on it for packets with
        /// NeedsReply.
        /// </summary>
        AutoResetEvent _dataReset;

        /// <summary>
        /// Time of the last data frame (or of the last watchdog success); the poll loop sends a
        /// watchdog once this is more than 7000 ms old.
        /// </summary>
        DateTime _timeStamp;

        /// <summary>
        /// Own node address, written into every outgoing packet; doLinkRoutine puts it back to this
        /// same value when the link drops.
        /// </summary>
        byte _node = 7;
        #endregion

        #region Events
        internal event EventHandler<DataArgs> OnPacketReceived;
        /// <summary>
        /// Event raisers; onPacketReceived and the log calls run on the thread that raised
        /// DataReceived, while link events can come from either thread.
        /// </summary>
        void onPacketReceived(Packet packet)
        {
            if (OnPacketReceived != null)
            {
                OnPacketReceived(this, new DataArgs(packet));
            }
        }

        internal event EventHandler<LinkArgs> OnLinkChanged;
        void onLinkChanged(bool link, string param0 = "")
        {
            if (OnLinkChanged != null)
            {
                OnLinkChanged(this, new LinkArgs(link, param0));
            }
        }

        internal event EventHandler<LogArgs> OnLog;
        void onLog(string text)
        {
            if (OnLog != null)
            {
                OnLog(this, new LogArgs(text));
            }
        }

        internal event EventHandler OnReady;
        void onReady(bool link, string param0 = "")
        {
            if (OnReady != null)
            {
                OnReady(this, new EventArgs());
            }
        }
        #endregion

        #region Procedures
        /// <summary>
        /// Acts only on a change, or on the first report while IsConnected is null. checkBuffer
        /// calls it with true for every frame, but OnLinkChanged fires only for the first. On a
        /// drop it resets the state to Initial and both sequence numbers to 0, so the next poll
        /// pass repeats the handshake.
        /// </summary>
        void doLinkRoutine(bool link, string param0 = "")
        {
            if (!IsConnected.HasValue || IsConnected.Value != link)
            {
                // Pending packets are dropped on every transition, up as well as down.
                lock (_reactsLocker)
                {
                    _reacts.Clear();
                }
                IsConnected = link;
                if (!link)
                {
                    _gState = GlobalState.Initial;                    
                    _node = 7;
                    _lastRx = 0;
                    _curTx = 0;
                }
                onLinkChanged(link, param0);
            }
        }
        /// <summary>
        /// Handles frames from node 0 and the frame that first sets _commNode. It signals
        /// _dataReset first, so a doCommandSync waiting for a reply is released by these frames as
        /// well. A map request is answered through the queue, so the poll thread sends it. A ping
        /// and any non-NET frame are acked at once from this thread.
        /// </summary>
        void processGlobalMessage(Packet packet)
        {
            onLog(String.Format("Global Msg {0}", packet.Command));
            _dataReset.Set();
            if (packet.Type == PacketType.NET)
            {
                onLog("Net Msg");
                if (packet.Command == (byte)CommandTypes.CMD_NET_ASKFOR_MAP) // Ожидаем от панели запрос карты системы
                {
                    onLog("Net send map");
                    var packetNetCommand = Packet.CreateNetPacket((byte)CommandTypes.CMD_NET_SEND_MAP, _node, _commNode);
                    packetNetCommand.Data.Add((byte)CommandTypes.CMD_NET_SEND_MAP_ACK);

                    // The map reply's data is the SEND_MAP_ACK code followed by 32 zero bytes.
                    for (int i = 0; i < 32; i++)
                    {
                        packetNetCommand.Data.Add(0);
                    }

                    lock (_reactsLocker)
                    {
                        _reacts.Enqueue(packetNetCommand);
                    }
                }
                else if (packet.Command == (byte)CommandTypes.CMD_NET_PING)//Пинг системы
                {
                    // _lastRx already holds this packet's TxNumber (set in checkBuffer), so the
                    // ack refers back to it.
                    var ack = packet.GetAckPacket().GetRawData((byte)CommandTypes.PROTOCOL_ACK_STATUS_OK, _lastRx);
                    _port.Write(ack.ToArray(), 0, ack.Count);
                }
            }
            else
            {
                var ack = packet.GetAckPacket().GetRawData((byte)CommandTypes.PROTOCOL_NACK_STATUS_OK, _lastRx);
                _port.Write(ack.ToArray(), 0, ack.Count);
                onLog("Reg Msg");
                // Data[0] is read only for CMD_INIT_SESSION. An empty Data would throw here, which
                // ends the current receive pass through onDataExists's catch.
                if (packet.Command == (byte)CommandTypes.CMD_INIT_SESSION && packet.Data[0] == 0x05)
                {
                    _gState = GlobalState.AccessOk;
                }
            }
        }

        /// <summary>
        /// Outcome of one tryParseBuffer call: no STR at all, an unfinished frame, an unparsable
        /// frame, or a good frame with nothing or something left after it.
        /// </summary>
        enum AswResult
        {
            Empty,
            HasNoEnd,
            BadPacket,
            BufferIsEmpty,
            BufferNotEmpty
        }
        /// <summary>
        /// Handles one frame and returns false only when a good frame was parsed and bytes remain,
        /// so onDataExists calls it again. For example, with two complete frames buffered the first
        /// call gives BufferNotEmpty and returns false, and the second gives BufferIsEmpty and
        /// returns true.
        /// </summary>
        bool checkBuffer()
        {
            Packet packet;
            var result = tryParseBuffer(out packet);
            switch (result)
            {
                case AswResult.Empty:
                    break;
                case AswResult.BufferIsEmpty:
                case AswResult.BufferNotEmpty:
                    // Any well-formed frame counts as proof that the link is up.
                    doLinkRoutine(true);
                    _lastRx = packet.TxNumber;
                    if (packet.Type == PacketType.ACK)
                    {
                        _ackReset.Set();
                    }
                    else
                    {
                        // If no peer is known yet, the sender becomes the peer (even when NodeFrom
                        // is 0) and the frame is handled as global. Later frames from nodes other
                        // than 0 are acked here and passed to subscribers.
                        if (_commNode == 0 || packet.NodeFrom == 0)
                        {
                            if (_commNode == 0)
                            {
                                _commNode = packet.NodeFrom;
                            }
                            processGlobalMessage(packet);
                            _timeStamp = DateTime.Now;
                        }
                        else
                        {
                            // The ack is written before subscribers run, so the panel gets it
                            // however long the handlers take.
                            var raw = packet.GetAckPacket().GetRawData((byte)CommandTypes.PROTOCOL_NACK_STATUS_OK, _lastRx);
                            _port.Write(raw.ToArray(), 0, raw.Count);
                            _dataReset.Set();
                            onPacketReceived(packet);
                            _timeStamp = DateTime.Now;
                        }
                    }
                    if (result == AswResult.BufferNotEmpty)
                    {
                        return false;
                    }
                    break;
                // Reporting the link as down also resets the state to Initial, which makes the
                // poll thread repeat the handshake.
                case AswResult.BadPacket:
                    doLinkRoutine(false, "Incorrect packet");
                    break;
                // The partial frame stays in _buffer until more bytes arrive.
                case AswResult.HasNoEnd:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Reads every byte available, appends it to _buffer and parses frames until checkBuffer
        /// stops the loop. Any exception ends this pass silently, and bytes still in _buffer wait
        /// for the next DataReceived.
        /// </summary>
        void onDataExists(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                var data = new byte[_port.BytesToRead];
                _port.Read(data, 0, data.Length);
                _buffer.AddRange(data);
                do
                {

                } while (!checkBuffer());
            }
            catch
            {
            }
        }
        /// <summary>
        /// Frames start and end with STR, and bytes before the first STR are discarded. Example:
        /// [11, FE, a, b, FE, FE, c] drops 11, finds the closing STR at index 3, parses [FE a b
        /// FE], removes those 4 bytes and leaves [FE c] with BufferNotEmpty. The next call then
        /// returns HasNoEnd.
        /// </summary>
        AswResult tryParseBuffer(out Packet dest)
        {
            dest = null;
            var strIndex = _buffer.FindIndex(x => x == ControlSymbols.STR);
            if (strIndex == -1)
            {
                // With no STR anywhere, none of the bytes can start a frame, so all of them are
                // dropped.
                _buffer.Clear();
                return AswResult.Empty;
            }
            
            if (strIndex > 0)
            {
                _buffer.RemoveRange(0, strIndex);
                strIndex = 0;
            }
            var endIndex = _buffer.FindIndex(1, x => x == ControlSymbols.STR);
            if (endIndex == -1)
            {
                return AswResult.HasNoEnd;
            }
            var packet = Packet.Parse(_buffer.GetRange(0, endIndex + 1));
            // The frame's bytes are removed even when Parse fails, so a bad frame is not parsed
            // again.
            _buffer.RemoveRange(0, endIndex + 1);
            if (packet == null)
            {
                return AswResult.BadPacket;
            }
            dest = packet;
            return _buffer.Count > 0 ? AswResult.BufferNotEmpty : AswResult.BufferIsEmpty;
        }

        #region Sync Variables Implementation
        /// <summary>
        /// Sends a packet and waits for confirmation. The raw frame is built once, so all three
        /// tries carry the same _curTx and _lastRx. Each try waits up to 1000 ms on _dataReset when
        /// a reply is needed, otherwise on _ackReset, so a failure takes about 3 s. Success
        /// advances _curTx; timeout or any exception returns false.
        /// </summary>
        bool doCommandSync(Packet packet)
        {
            try
            {
                // Packets whose Command is 7 get trace output showing their second data byte.
                if (packet.Command == 7)
                {
                    Trace.WriteLine("Do: " + packet.Data[1]);
                }
                var raw = packet.GetRawData(_curTx, _lastRx);
                // Drops any reply signal left over from earlier traffic, so only a frame that
                // arrives after this send counts.
                _dataReset.Reset();
                for (int i = 0; i < 3; i++)
                {
                    _port.Write(raw.ToArray(), 0, raw.Count);
                    bool result = packet.NeedsReply ? _dataReset.WaitOne(1000) : _ackReset.WaitOne(1000);
                    if (result)
                    {
                        // The counter wraps after 63: 62 becomes 63, and 63 becomes 0.
                        if (_curTx == 63)
                        {
                            _curTx = 0;
                        }
                        else
                        {
                            _curTx++;
                        }
                        if (packet.Command == 7)
                        {
                            Trace.WriteLine(packet.Data[1] + " true");
                        }
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }
            if (packet.Command == 7)
            {
                Trace.WriteLine(packet.Data[1] + " false");
            }
            return false;
        }
        #endregion

        #region Procedures
        /// <summary>
        /// Retries opening the port every second, then loops until _isAlive is cleared. An
        /// exception ends only the pass it was thrown in; the next pass goes on polling.
        /// </summary>
        void pollProc()
        {
            // Each failed open reports the link as down with the exception text and waits 1 s
            // before trying again.
            while (true)
            {
                try
                {
                    _port.Open();
                    if (_port.IsOpen)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    doLinkRoutine(false, ex.ToString());
                }               
                Thread.Sleep(1000);
            }
            // Starting the clock at open puts the first watchdog 7 s later instead of immediately.
            _timeStamp = DateTime.Now;
            while (_isAlive)
            {
                try
                {
                    if (_gState == GlobalState.Initial)
                    {                        
                        // The handshake is a NET packet with command 0, sent from _node to
                        // _commNode, which is still 0 until a peer frame has been seen.
                        var packetStatusCommand = Packet.CreateNetPacket(0, _node, _commNode);

                        // The state is set before sending; a failed send puts it back to Initial
                        // so the next pass retries a second later.
                        _gState = GlobalState.Inited;
                        try
                        {
                            var result = doCommandSync(packetStatusCommand);

                            // The send result sets the link state, so a successful handshake is
                            // what first raises link-up.
                            doLinkRoutine(result, "Initial");
                            if (!result)
                            {
                                _gState = GlobalState.Initial;
                                Thread.Sleep(1000);
                            }
                        }
                        catch(Exception e) 
                        {
                            onLog(e.ToString());
                        }
                    }
                    else if (_gState == GlobalState.AccessFail)
                    {
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // After 7 s without a data frame this tries the watchdog up to 3 times,
                        // and each doCommandSync may send it 3 times, so up to 9 sends. The link
                        // is reported down only when the third attempt fails.
                        if ((DateTime.Now - _timeStamp).TotalMilliseconds > 7000) // 7 sec timeout
                        {
                            for (int i = 0; i < 3; ++i)
                            {
                                var result = doCommandSync(new Packet(((byte)CommandTypes.CMD_DETECTOARS_NEXT_1), _commNode, _node));
                                if (!result && i == 2)
                                {
                                    doLinkRoutine(result, "Connection timeout");
                                }
                                Trace.WriteLine(String.Format("fenvabex watchdog: {0}, step {1}", result, i));
                                if (result)
                                {
                                    // Success refreshes the timestamp, so the next watchdog comes
                                    // after another 7 s of silence.
                                    doLinkRoutine(result, "Connection timeout");
                                    _timeStamp = DateTime.Now;
                                    break;
                                }
                            }
                        }
                        // The lock is held for the whole drain, sends and 100 ms pauses included,
                        // so AddReact and the receive thread's enqueues wait until it ends. A
                        // failed send calls doLinkRoutine(false), which re-enters this lock (C#
                        // locks are reentrant) and empties the queue, ending the loop. At most
                        // 1000 packets are sent per pass.
                        lock (_reactsLocker)
                        {
                            for (int i = 0; i < 1000 && _reacts.Count > 0; ++i)
                            {
                                Trace.WriteLine("fenvabex react implementing...");
                                var result = doCommandSync(_reacts.Dequeue());
                                doLinkRoutine(result, "_reacts");
                                Thread.Sleep(100);
                            }
                        }
                        Thread.Sleep(1000);
                    }
                }
                catch
                {
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region Public

        #region Properties
        /// <summary>
        /// Null until the first link report, so the first doLinkRoutine call always raises
        /// OnLinkChanged.
        /// </summary>
        internal bool? IsConnected { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets up only the buffer, the queue and the events; the port and the thread are created
        /// by Start.
        /// </summary>
        internal Connector()
        {
            _curTx = 0;
            _lastRx = 0;
            _buffer = new List<byte>();
            _reactsLocker = new object();
            _reacts = new Queue<Packet>();

            _gState = GlobalState.Initial;

            _ackReset = new AutoResetEvent(false);
            _dataReset = new AutoResetEvent(false);            
        }
        #endregion

        #region Functions
        /// <summary>
        /// Calls Stop first, so calling it again replaces the running port and thread. The port
        /// runs at 8 data bits, no parity and one stop bit with RTS and DTR raised. The receive
        /// handler is attached before the thread opens the port. _curTx is reset here, but _lastRx
        /// and _commNode are not.
        /// </summary>
        internal void Start(string port, int baud)
        {
            Stop();

            _port = new SerialEvents.SerialPort(port, baud, Parity.None, 8, StopBits.One);
            _port.RtsEnable = true;
            _port.DtrEnable = true;
            _curTx = 0;
            _port.ReadTimeout = 200;
            _port.DataReceived += new SerialDataReceivedEventHandler(onDataExists);

            _isAlive = true;
            _pollThread = new Thread(pollProc);
            _pollThread.Start();
        }
        /// <summary>
        /// Empties the queue, clears _isAlive, gives the thread 1 s to leave its loop and aborts it
        /// otherwise, then closes the port. Nothing is done when Start has never run.
        /// </summary>
        internal void Stop()
        {
            lock (_reactsLocker)
            {
                _reacts.Clear();
            }
            if (_pollThread != null && _pollThread.IsAlive)
            {
                _isAlive = false;
                if (!_pollThread.Join(1000))
                {
                    _pollThread.Abort();
                }
            }
            if (_port != null)
            {
                _port.Close();
            }
        }
        /// <summary>
        /// The packet's addresses are fixed when it is queued, so a packet added before any peer
        /// frame has arrived is addressed to node 0.
        /// </summary>
        internal void AddReact(byte command, List<byte> data, bool isRequest = false)
        {
            lock (_reactsLocker)
            {
                var packet = new Packet(command, _commNode, _node, isRequest);
                packet.Data.AddRange(data);
                _reacts.Enqueue(packet);
            }
        }
        #endregion
        #endregion
    }
}
