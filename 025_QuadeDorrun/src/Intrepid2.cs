/*
 * Connects the Intellect core to a serial-attached Intrepid controller. INTREPID2-type messages
 * open or move the COM port, and controller-type INIT and DELETE messages create or drop the
 * IntrepidProcessor and start or stop polling. A 500 ms timer sends a poll request whenever no
 * reply is outstanding and counts the ticks spent waiting. Bytes from PortWorker arrive in
 * onDeviceEvent, are split into packets and passed to the processor, and a poll reply clears the
 * wait. The INTREPID2 INIT must come before the controller INIT, because the timer callback writes
 * to the port.
 */
using System.Collections.Generic;
using System.Timers;
using ITV.Misc;
using QuadeDor.run.Properties;
using SharpHandlers;

namespace QuadeDor.run
{
    /// <summary>
    /// Основной класс, создает объекты, формирует сообщения и посылает их в ПО Intellect.
    /// </summary>
    class Intrepid2 : IntellectMessageHandler
    {
        /// <summary>
        /// Object id given at construction; used as the id of the error messages sent to the core.
        /// </summary>
        private string _coreId; // идентификатор объекта
        /// <summary>
        /// Set when a poll request is sent and cleared when its reply is processed; while set, each
        /// timer tick counts as a failure instead of sending another poll.
        /// </summary>
        private bool _statusRequested; // флаг того, что отправлялась команда опроса состояния
        private PortWorker _portWorker;
        private IntrepidProcessor _processor;
        /// <summary>
        /// Counts consecutive ticks that found the previous poll unanswered; values above 10 mean
        /// the link is treated as lost.
        /// </summary>
        private int _pullFailCount; // счетчик неудачных попыток циклического опроса


        private Timer _pullTimer;
        
        // --------------------------------------------------------


        public override void Release()
        {
            // Stops new poll ticks before closing the port; the port is null if no INTREPID2 INIT
            // ever arrived.
            _pullTimer.Stop();
            if (_portWorker != null)
            {
                _portWorker.Close();
            }
        }
        
        
        public Intrepid2(string id)
            : base(id)
        {
            _coreId = id;
            _pullFailCount = 0;
            _statusRequested = false;

            // Repeats every 500 ms, but stays stopped until doProcessorMessage handles the
            // controller INIT.
            _pullTimer = new Timer(500);
            _pullTimer.Elapsed += pullEventTimeProc;
            _pullTimer.AutoReset = true;
            _pullTimer.Stop();
        }

        private void pullEventTimeProc(object obj, ElapsedEventArgs args)
        {
            // Once the link is lost, a poll is sent on every tick and the counter stops rising,
            // until a poll reply in onDeviceEvent resets it.
            if (_pullFailCount > 10)
            {
                _portWorker.PushSimpleCommand(ProtocolConsts.GetPollRequestCmd);
                return;
            }

            // No request is outstanding, so a new poll is sent and marked as pending.
            if (_portWorker != null && !_statusRequested)
            {
                _pullFailCount = 0;
                _statusRequested = true;
                _portWorker.PushSimpleCommand(ProtocolConsts.GetPollRequestCmd);
            } else
            {
                _pullFailCount++;
                // Reached once per outage. If a poll goes out at tick 0 and gets no reply, ticks 1
                // to 11 raise the counter to 11 (about 5.5 s). The link-lost event is then sent
                // and the cached cells are cleared, so the next status resends everything. The
                // port is reopened and a node info request is sent.
                if (_pullFailCount == 11)
                {
                    _processor.SendLinkStatus(false);
                    _processor.ClearCellsStatus();
                    _portWorker.Close();
                    _portWorker.Open();
                    _portWorker.PushSimpleCommand(ProtocolConsts.GetSlaveNodeInfCmd);
                }
            }
        }

        private void logError(string logEventName, string errorText)
        {
            Msg logMsg = new Msg(IntrepidObjects.ObjIntrepid2, _coreId, logEventName, string.Empty);
            logMsg.SetParam(IntrepidParams.Error, errorText);
            SendMsg(ref logMsg);
        }

        /// <summary>
        /// Обрабатывает пакет с пришедшими контроллерами, в зависимости от типа события
        /// отправляет ассоциированные архивные сообщения
        /// </summary>
        /// <param name="data"></param>
        private void onDeviceEvent(byte[] data)
        {
            // One read can hold several frames, so every parsed packet is handled in order. Other
            // commands are ignored, and all packets are dropped while no processor exists.
            List<IntrepidPaket> receivedPackets = IntrepidUtils.ParsePackets(ref data);

            for (int i = 0; i < receivedPackets.Count; i++)
            {
                IntrepidPaket packet = receivedPackets[i];
                switch (packet.PacketCommand)
                {
                    case ProtocolConsts.GetSlaveNodeInfCmd:
                        if (_processor != null)
                        {
                            _processor.ProcessNodeInfo(ref packet);
                        }
                        break;
                    case ProtocolConsts.GetPollRequestCmd:
                        if (_processor != null)
                        {
                            // A counter of 10 or more sends the link-ok event, although link-lost
                            // is sent only when the counter reaches 11.
                            if (_pullFailCount >= 10)
                            {
                                _processor.SendLinkStatus(true);
                            }

                            _processor.ProcessStatus(ref packet);

                            // Clearing both lets the next timer tick send a fresh poll.
                            _pullFailCount = 0;
                            _statusRequested = false;
                        }
                        break;
                }
            }
        }

        private void doProcessorMessage(ref Msg msg)
        {
            if (_processor == null)
            {
                // Only INIT creates the processor, using the message's source id as the controller
                // id; other actions are ignored until then.
                if (msg.Action == "INIT")
                {
                    _processor = new IntrepidProcessor(msg.SourceId, this);
                    _pullTimer.Start();
                }
            } 
            else
            {
                // DELETE stops polling and drops the processor; a later INIT creates a new one
                // with an empty cell history.
                if (msg.Action == "DELETE")
                {
                    _pullTimer.Stop();
                    _processor = null;
                }
            }
        }

        /// <summary>
        /// Получение управляющего сообщения из ядра
        /// </summary>
        /// <param name="msg"></param>
        public override void OnMessage(ref Msg msg)
        {
            if (msg.SourceType == IntrepidObjects.ObjIntrepid2)
            {
                // Если сообщение о запуске, то проинициализируем порт
                if (msg.Action == "INIT")
                {
                    // The port number comes from the _port parameter, e.g. 3 gives COM3; every
                    // INIT creates a new PortWorker.
                    _portWorker = new PortWorker("COM" + msg.GetParam("_port"));
                    _portWorker.OnIntrepidEvent += onDeviceEvent;

                    try
                    {
                        // A failure to open is reported as CantOpenCom with the exception text.
                        // The node info request is still pushed, and PushSimpleCommand tries to
                        // open the port again.
                        _portWorker.Open();
                    } catch (System.Exception e)
                    {
                        Msg portOpenError = new Msg(IntrepidObjects.ObjIntrepid2, _coreId, "CantOpenCom", string.Empty);
                        portOpenError.SetParam("param0", e.Message);
                        SendMsg(ref portOpenError);
                    }


                    // а так же отправить ведомому запрос инициализации
                    _portWorker.PushSimpleCommand(ProtocolConsts.GetSlaveNodeInfCmd);
                } else if (msg.Action == "SET_PARAMS")
                {
                    try
                    {
                        // ChangePort reopens only when the name differs; a failure is reported the
                        // same way as at INIT.
                        _portWorker.ChangePort("COM" + msg.GetParam("_port"));
                    } catch (System.Exception e)
                    {
                        Msg portOpenError = new Msg(IntrepidObjects.ObjIntrepid2, _coreId, "CantOpenCom", string.Empty);
                        portOpenError.SetParam("param0", e.Message);
                        SendMsg(ref portOpenError);
                    }
                }
            }
            else if (msg.SourceType == IntrepidObjects.ObjIntrepid2Ctrl)
            {
                // Messages from the controller object type manage the processor's lifecycle.
                doProcessorMessage(ref msg);
            }
        }
    }
}
