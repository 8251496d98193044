/*
 * Acts as the root node of the reader tree. On init it opens a system-scope PC/SC context and
 * lists the readers the service reports. It then sends a PCSC_READER creation message for each
 * name that has no child yet. The context is kept for the node's lifetime and handed to readers
 * through GetContext, which answers only for names in the init-time list. PC/SC failures during
 * init and release are reported as ERROR_MSG messages.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using SharpUtils;

using QuadeDor.WinApi;


namespace QuadeDor
{
    internal class PCSCDriver : TreeBase, IDisposable
    {
        internal bool IsConnect { get; private set; }

        /// <summary>
        /// PC/SC context handle: set by initDriver, handed to reader children through GetContext
        /// and released in Dispose.
        /// </summary>
        private IntPtr _context;
        /// <summary>
        /// Names from the init-time listing; a reader attached after init is not in it, so
        /// GetContext refuses that reader.
        /// </summary>
        private List<string> _readerList;


        #region constructor
        internal PCSCDriver(string id, CreateChildDelegate creator)
            : base(id, creator, true, false)
        {
            _readerList = new List<string>();
        }
        #endregion


        #region overrides
        protected override void onInit(ITV.Misc.Msg message)
        {
            base.onInit(message);

            initDriver();
        }

        protected override void onSetParams(ITV.Misc.Msg oldParams)
        {
            base.onSetParams(oldParams);
        }

        protected override void onMessage(ITV.Misc.Msg message)
        {
            base.onMessage(message);

            switch (message.Action)
            {
            }
        }
        #endregion


        private void initDriver()
        {
            try
            {
                WinSCard.ConnectPCSC(WinSCard.ScardScope.System, out _context);

                _readerList = new List<string>(WinSCard.GetReadersLists(_context));

                creatingReaders(_readerList);
            }
            catch (CExceptionHandler cex)
            {
                this.SendMsg("ERROR_MSG", cex.Message);

                // On failure the context is released, and no reader children are requested because
                // creatingReaders was not reached.
                this.Dispose();
            }
        }

        /// <summary>
        /// Checks the reader's Name against the listing before returning the shared context; an
        /// unknown name throws MissException, which PCSCReader.connectCard reports as ERROR_MSG.
        /// </summary>
        internal IntPtr GetContext(Objects.IReader reader)
        {
            if (!_readerList.Contains(reader.Name))
            {
                throw new MissException(run.Properties.Resources.ReaderNotFound);
            }

            return _context;
        }


        public void Dispose()
        {
            try
            {
                WinSCard.ReleaseContext(_context);
            }
            catch (CExceptionHandler cex)
            {
                this.SendMsg("ERROR_MSG", cex.Message);
            }
        }


        private void creatingReaders(IEnumerable<string> readers)
        {
            var _readers = readers.Where(x => true);

            // Existing children are looked up so only names without a matching child get a
            // creation message, and a repeated call creates no duplicates.
            var exReaders = FindAllChildren<PCSCReader>(x => true, false);
            foreach (var r in _readers)
            {
                if (!exReaders.Exists(x => x.Name == r))
                {
                    // The reader_name parameter is what PCSCReader.Name reads back, and the
                    // PCSC_READER type matches the case in Program.createDelegate.
                    var msg = CoreMessageHelper.GetCreateObjectMessage(
                        "PCSC_READER",
                        this.CoreId,
                        new Dictionary<string, object> {
                            { "reader_name", r }
                        }
                    );
                    msg.SetParam("name", r);
                    SendMessage(msg);
                }
            }
        }
    }  // class PCSCDriver
}  // namespace QuadeDor
