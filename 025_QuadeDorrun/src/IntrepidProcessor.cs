/*
 * Turns status and node info packets into core messages for the controller object. ProcessStatus
 * reads the poll reply as a bit array. Bits 0 to 287 are detection cells: 0 to 143 on cable A, 144
 * to 287 on cable B. Bits 288 to 291 and 296 are cable A fault, cable B fault, tamper, MTP failure
 * and tool activity. The previous array is kept so that only changed bits send messages; while it
 * is empty (at start or after ClearCellsStatus), one full cell snapshot and every item event are
 * sent.
 */
using System;
using System.Collections;
using ITV.Misc;
using SharpHandlers;

namespace QuadeDor.run
{
    class IntrepidProcessor
    {
        // Идентификатор объекта-контроллера Микротреков
        private string _coreId;
        /// <summary>
        /// Bits of the last processed status; an empty array means there is no history.
        /// </summary>
        private BitArray _lastStatusBits;
        /// <summary>
        /// Cells per cable; the two cables fill bits 0 to 287, which is where the fault bits begin
        /// (0x120 = 288).
        /// </summary>
        private const int CableCellsCount = 144;

        private const int CableAFaultBit = 0x120;
        private const int CableBFaultBit = 0x121;
        private const int TamperStatusBit = 0x122;
        private const int MTPFailureStatusBit = 0x123;
        // Сигнал о том, что производится инструментальная проверка КСЗ
        private const int InstToolActivityBit = 0x128;

        private IntellectMessageHandler _handler;

        public IntrepidProcessor(string coreId, IntellectMessageHandler handler)
        {
            _lastStatusBits = new BitArray(0);
            _handler = handler;
            _coreId = coreId;
        }

        /// <summary>
        /// Sends one CellsStatus message with a cell_N parameter set to 1 or 0 for each of the 288
        /// cells.
        /// </summary>
        private void checkAllCellsStatus(ref BitArray cellsArray)
        {
            Msg msg = new Msg(IntrepidObjects.ObjIntrepid2Ctrl, _coreId, IntrepidEvents.CellsStatus, string.Empty);

            for (int i = 0; i < CableAFaultBit;i++)
            {
                msg.SetParamInt(string.Format(IntrepidParams.CellFmtString,i), cellsArray.Get(i) ? 1 : 0);
            }

            _handler.MessageSender.SendMsg(ref msg);
        }

        /// <summary>
        /// Проверяет состояние заданноорй ячейки и отправляет при изменении состояния сообщение.
        /// </summary>
        /// <param name="cellsArray">Состояния всех ячеек</param>
        /// <param name="bitNum">Номер конкретной ячейки</param>
        private void checkCellStatus(ref BitArray cellsArray, int bitNum)
        {
            // Sends a CellsStatus message carrying only this cell's state, so each changed cell
            // gets its own message.
            if (_lastStatusBits.Count == 0 || (cellsArray.Get(bitNum) != _lastStatusBits.Get(bitNum)))
            {
                Msg msg = new Msg(IntrepidObjects.ObjIntrepid2Ctrl, _coreId, IntrepidEvents.CellsStatus, string.Empty);
                if (bitNum < CableAFaultBit)
                {
                    msg.SetParamInt(String.Format(IntrepidParams.CellFmtString,bitNum),cellsArray.Get(bitNum) ? 1 : 0);
                }

                _handler.MessageSender.SendMsg(ref msg);
            }
        }

        /// <summary>
        /// Проверка сигнала и отправка Msg.
        /// </summary>
        /// <param name="cellsArray"></param>
        /// <param name="bitNum"></param>
        /// 
        private void checkItemStatus(ref BitArray cellsArray, int bitNum, string alarmReact, string normReact)
        {
            // Fires on the first status or when this bit changes. The event name is alarmReact
            // when the bit is set and normReact when clear, e.g. bit 290 set gives TAMPER_ALARM.
            if (_lastStatusBits.Count == 0 || (cellsArray.Get(bitNum) != _lastStatusBits.Get(bitNum)))
            {
                Msg msg = new Msg(IntrepidObjects.ObjIntrepid2Ctrl, _coreId, cellsArray.Get(bitNum) ? alarmReact : normReact, string.Empty);

                if (bitNum < CableAFaultBit)
                {
                    msg.SetParamInt(IntrepidParams.CellNumber, bitNum);
                    msg.SetParam(IntrepidParams.Cable,bitNum < CableCellsCount ? "A" : "B");
                }

                _handler.MessageSender.SendMsg(ref msg);
            }
        }

        /// <summary>
        /// Выполняет сравнение массива ячеек и при наличии изменения отправляет сообщение.
        /// </summary>
        /// <param name="cellsArray"></param>
        private void compareStatus(ref BitArray cellsArray)
        {

            // With no history, one snapshot message replaces 288 separate cell messages.
            if (_lastStatusBits.Count == 0)
            {
                checkAllCellsStatus(ref cellsArray);
            }
            else
            {
                for (int i = 0; i < CableAFaultBit; i++)
                {
                    checkCellStatus(ref cellsArray, i);
                }
            }

            // Item bits are checked on every call; each sends only if it changed or there is no
            // history.
            checkItemStatus(ref cellsArray, CableAFaultBit, IntrepidEvents.ACableAlarm, IntrepidEvents.ACableNorm);
            checkItemStatus(ref cellsArray, CableBFaultBit, IntrepidEvents.BCableAlarm, IntrepidEvents.BCableNorm);
            checkItemStatus(ref cellsArray, TamperStatusBit, IntrepidEvents.TamperAlarm, IntrepidEvents.TamperNorm);
            checkItemStatus(ref cellsArray, MTPFailureStatusBit, IntrepidEvents.MTPInternalFailure, IntrepidEvents.MTPNorm);
            checkItemStatus(ref cellsArray, InstToolActivityBit, IntrepidEvents.InstToolActive, IntrepidEvents.InstToolInactive);
        }

        public void SendLinkStatus(bool link)
        {
            Msg msg = new Msg(IntrepidObjects.ObjIntrepid2Ctrl, _coreId, link ? IntrepidEvents.LinkOk : IntrepidEvents.LinkLost, string.Empty);
            _handler.MessageSender.SendMsg(ref msg);
        }

        public void ClearCellsStatus()
        {
            // Emptying the history makes the next status packet resend the full snapshot and all
            // item events.
            _lastStatusBits = new BitArray(0);
        }

        /// <summary>
        /// Обрабатывает пакет информации от ведомого устройства (активный объект).
        /// </summary>
        /// <param name="packet"></param>
        public void ProcessNodeInfo(ref IntrepidPaket packet)
        {
            // Only a node info reply with exactly 74 (0x4a) data bytes is used; any other is
            // dropped without a message.
            if (packet.PacketCommand != ProtocolConsts.GetSlaveNodeInfCmd || packet.PacketUserData.Count != 0x4a)
            {
                return;
            }

            Msg msg = new Msg(IntrepidObjects.ObjIntrepid2Ctrl, _coreId, IntrepidEvents.DiscoverStatus, string.Empty);
            // Bytes are written as uppercase hex without padding, e.g. 0x0a gives "A".
            msg.SetParam(IntrepidParams.AddressType, Convert.ToString(packet.PacketUserData[3], 16).ToUpper());
            msg.SetParam(IntrepidParams.DeviceId, Convert.ToString(packet.PacketUserData[4], 16).ToUpper());
            // Bytes 5 to 8 form the physical address, high byte first, e.g. 00 00 01 2C gives
            // "12C".
            msg.SetParam(IntrepidParams.PhysicalAddress,
                    Convert.ToString(IntrepidUtils.BytesToInt(packet.PacketUserData[5],
                        packet.PacketUserData[6],
                        packet.PacketUserData[7],
                        packet.PacketUserData[8]), 16).ToUpper());

            // Bytes 9 to 72 hold a 64-byte ASCII device name; trailing zero bytes stay in the
            // string as null characters.
            byte[] devName = new byte[64];
            packet.PacketUserData.CopyTo(9, devName, 0, 64);
            msg.SetParam(IntrepidParams.DeviceName, System.Text.Encoding.ASCII.GetString(devName));
            // Byte 0 is sent as the numeric status.
            msg.SetParamInt(IntrepidParams.Status, packet.PacketUserData[0]);

            // отправить сообщение
            _handler.MessageSender.SendMsg(ref msg);
        }

        /// <summary>
        /// Обрабатывает пакет состояния ведомого устройства (активный объект).
        /// </summary>
        /// <param name="packet"></param>
        public void ProcessStatus(ref IntrepidPaket packet)
        {
            // The data must reach bit 296, so at least 38 bytes are needed; 37 bytes give only 296
            // bits and are rejected.
            if (packet.PacketCommand != ProtocolConsts.GetPollRequestCmd || packet.PacketUserData.Count * 8 <= InstToolActivityBit)
            {
                return;
            }

            // BitArray counts bits from the lowest bit of byte 0, so cell 9 is bit 1 of byte 1.
            BitArray statusBits = new BitArray(packet.PacketUserData.ToArray());

            if (_lastStatusBits != statusBits)
            {
                compareStatus(ref statusBits);
                // Kept for comparison with the next poll reply.
                _lastStatusBits = statusBits;
            }
        }
    }
}
