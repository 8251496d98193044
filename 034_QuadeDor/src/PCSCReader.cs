/*
 * Represents one PC/SC reader as a tree node. An incoming message first connects to the card in
 * the reader; GET_ATR then replies with the card's ATR bytes, and BEGIN_READ_CARD or GET_UID reply
 * with the card number read from the card. The context is fetched from the parent PCSCDriver on
 * every use. The reader name and post-processing settings are read from the node's parameters at
 * each access, so changes apply to the next read. Results go out as CARD_INFO and failures as
 * ERROR_MSG.
 */
using System;
using System.Linq;

using SharpUtils;

using QuadeDor.APDUImpl;
using QuadeDor.Objects;
using QuadeDor.run.Devices;
using QuadeDor.WinApi;


namespace QuadeDor
{
    internal class PCSCReader : TreeBase, IReader, IDisposable
    {
        public bool Connected { get; private set; }

        public string Name
        {
            get
            {
                // Set from the driver's creation message; it is both the key GetContext checks and
                // the reader name passed to SCardConnect.
                return ItvParams.GetParam("reader_name");
            }
        }

        // Internal Params
        private bool _onlyCard
        {
            get
            {
                return ItvParams.GetParamAsBool("only_card");
            }
        }

        private bool _hex
        {
            get
            {
                return ItvParams.GetParamAsBool("hex");
            }
        }

        /// <summary>
        /// A new PostProcessing is built on each access over the current parameters.
        /// </summary>
        private PostProcessing _postProcessing
        {
            get
            {
                return new PostProcessing(ItvParams);
            }
        }

        private WinSCard.ProtocolT _protocol = WinSCard.ProtocolT.T1;
        /// <summary>
        /// Card handle from the last connect; IntPtr.Zero means no handle is held.
        /// </summary>
        internal IntPtr _handleCard;


        private IntPtr _hContext
        {
            get
            {
                // Each read asks the parent driver, so it throws MissException when this reader's
                // name was not in the driver's list.
                return GetParent<PCSCDriver>().GetContext(this);
            }
        }

        private string FacilityReplacement
        {
            get
            {
                string fFixed = ItvParams.GetParam("facility_fixed");
                if (!String.IsNullOrEmpty(fFixed))
                {
                    return fFixed;
                }

                return "m";
            }
        }


        #region constructor
        internal PCSCReader(ITV.Misc.Msg prms)
            : base(prms)
        {
        }
        #endregion

        #region overrides
        protected override void onInit(ITV.Misc.Msg message)
        {
            base.onInit(message);
        }

        /// <summary>
        /// Reports PC/SC errors and an unknown reader name as ERROR_MSG and returns false instead
        /// of throwing. Because any held handle is dropped first, the method may be called
        /// repeatedly.
        /// </summary>
        private bool connectCard()
        {
            try
            {
                int activeProtocol;

                if (_handleCard != IntPtr.Zero)
                {
                    // A stale handle (reader gone) must not block the new connect.
                    try { WinSCard.DisconnectReader(_handleCard, (int)WinSCard.Disposition.LeaveCard); } catch (CExceptionHandler) { }
                    _handleCard = IntPtr.Zero;
                }

                WinSCard.ConnectCard(_hContext, Name, 0, out _handleCard, out activeProtocol);
                // TransmitData later picks the matching protocol control structure from this
                // value.
                _protocol = (WinSCard.ProtocolT)activeProtocol;

                return true;
            }
            catch (CExceptionHandler ex)
            {
                this.SendMsg("ERROR_MSG", ex.Message);

                return false;
            }
            catch (MissException mex)
            {
                this.SendMsg("ERROR_MSG", mex.Message);

                return false;
            }
        }


        protected override void onMessage(ITV.Misc.Msg message)
        {
            // The message is dropped, without reaching the base handler, when no connection can be
            // made.
            if (!Connected && !connectCard())
            {
                return;
            }

            base.onMessage(message);

            switch (message.Action)
            {
                case "GET_ATR":
                    getATR();
                    break;
                case "BEGIN_READ_CARD":
                case "GET_UID":
                    getUid();
                    break;
            }
        }


        private void getUid()
        {
            if (!connectCard()) { return; }

            try
            {
                var sCmnd = APDUProvider.GetUID();
                var response = APDUResponse.Parse(
                    WinSCard.TransmitData(_hContext, _handleCard, _protocol, sCmnd)
                );

                string lCard, lFacility;
                // The response's data bytes become card and facility strings according to this
                // reader's post-processing parameters.
                _postProcessing.Apply(response.Data, out lCard, out lFacility);

                // param0 joins both values with the raw bytes. For facility 12, card 3456 and data
                // 01 AB it reads (12)3456 [01-AB], because BitConverter.ToString writes uppercase
                // hex pairs joined by hyphens.
                SendMessage("CARD_INFO", new System.Collections.Generic.Dictionary<string, object>() {
                    { "param0", String.Concat("(", lFacility, ")", lCard, " [", BitConverter.ToString(response.Data), "]") },
                    { "card", lCard },
                    { "facility_code", lFacility}
                });
            }
            catch(Exception ex)
            {
                // Any failure, including MissException from the context lookup, becomes an
                // ERROR_MSG reply.
                this.SendMessage("ERROR_MSG", ex.Message);
            }
        }


        private void getATR()
        {
            if (!connectCard()) { return; }

            byte[] atr;

            // Attribute id of the ATR string: class 9 shifted into the upper word gives 0x90000,
            // and ORing 0x0303 makes 0x90303.
            const int SCARD_ATTR_ATR_STRING = (9 << 16 | 0x0303);
            WinSCard.GetAttribute(_hContext, _handleCard, SCARD_ATTR_ATR_STRING, out atr);
            var response = APDUResponse.Parse(atr);
            response.Deserialize(c => c.Data[0]);

            if (atr == null || atr.Length == 0)
            {
                this.SendMsg("ERROR_MSG");
            }

            // Each byte is written as 0x plus uppercase hex without padding, joined by spaces, so
            // bytes 3B 8F 01 become 0x3B 0x8F 0x1.
            this.SendMsg("CARD_INFO",
                atr.Select(x => "0x" + x.ToString("X")).Aggregate((x, y) => x + " " + y)
            );
        }
        #endregion


        #region operations
        /// <summary>
        /// Завершается соединение с ридером
        /// </summary>
        public void Dispose()
        {
            try
            {
                WinSCard.DisconnectReader(_handleCard, (int)WinSCard.Disposition.LeaveCard);

                Connected = false;
            }
            catch (CExceptionHandler cex)
            {
                this.SendMsg("ERROR_MSG", cex.Message);
                
                // The error is reported first, then rethrown wrapped in a plain Exception.
                throw new Exception(cex.Message, cex);
            }
        }
        #endregion
    } // class PCSCReader
} // namespace QuadeDor
