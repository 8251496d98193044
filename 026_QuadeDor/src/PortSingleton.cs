/*
 * Holds two lazily created port objects, a primary and a backup, and each wraps one PortWorker
 * given to it by Init. Callers must run Init before sending; until then SendPacketSyncToDevice
 * returns null and raises nothing. Each exchange first checks that the port is open, and on a
 * closed port or an exception it clears PortStateNormal and raises PortFailOperation.
 * PortStateChanged fires only when PortStateNormal actually flips. UnInit closes the worker and
 * drops it, so a later send returns null again.
 */
using System;
using SharpUtils;

namespace QuadeDor
{
    /// <summary>
    /// Домашний порт под ИТМ-П-СИ
    /// </summary>
    class PortSingleton
    {
        /// <summary>
        /// Replaced by Init and nulled by UnInit; IsOpen and SendPacketSyncToDevice read it.
        /// </summary>
        private volatile PortWorker _portWorker;

        // порт
        private static volatile PortSingleton _primaryInstance;
        private static volatile PortSingleton _backupInstance;
        /// <summary>
        /// One lock serves the creation of both instances.
        /// </summary>
        private static readonly object _locker = new object();

        private bool _portStateNormal;

        /// <summary>
        /// The empty delegates let the events be raised with no null check when nobody has
        /// subscribed.
        /// </summary>
        internal event EventHandler PortFailOperation = delegate { };
        internal event EventHandler PortStateChanged = delegate { };

        internal static PortSingleton PrimaryInstance
        {
            get
            {
                // Double-checked creation: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from
                // creating two instances.
                if (_primaryInstance == null)
                {
                    lock (_locker)
                    {
                        if (_primaryInstance == null)
                        {
                            _primaryInstance = new PortSingleton();
                        }
                    }
                }
                return _primaryInstance;
            }
        }

        internal static PortSingleton BackupInstance
        {
            get
            {
                if (_backupInstance == null)
                {
                    lock (_locker)
                    {
                        if (_backupInstance == null)
                        {
                            _backupInstance = new PortSingleton();
                        }
                    }
                }
                return _backupInstance;
            }
        }

        internal bool IsOpen
        {
            get { return _portWorker != null && _portWorker.IsOpened; }
        }

        internal bool IsPrimary
        {
            // Reading PrimaryInstance here creates the primary instance if it does not exist yet.
            get { return (this == PrimaryInstance); }
        }

        internal bool PortStateNormal
        {
            get { return _portStateNormal; }
            set
            {
                // An unchanged value raises no event, so repeated successful sends do not flood
                // PortStateChanged.
                if (_portStateNormal == value)
                {
                    return;
                }

                _portStateNormal = value;
                onPortStateChanged();
            }
        }

        private PortSingleton()
        {
        }

        /// <summary>
        /// Returns the string produced by PortWorker.Open; the worker stays stored even if opening
        /// fails.
        /// </summary>
        internal string Init(PortWorker portWorker)
        {
            // close prev if opened
            closePortWorker();

            // save new singleton - have to crash if null
            _portWorker = portWorker;

            return _portWorker.Open();
        }

        internal void UnInit()
        {
            closePortWorker();
            _portWorker = null;
        }

        /// <summary>
        /// Синхронно отправляет(запись-чтение есть) запрос на устройство и получает ответ, либо ошибку.
        /// </summary>
        /// <param name="packet">Пакет, кторый надо отправить.</param>
        /// <returns>Полученный пакет, либо ничего, если произошел таймаут.</returns>
        internal IntrepidPacket SendPacketSyncToDevice(IntrepidPacket packet)
        {
            try
            {
                // A closed worker is reported as a failure; with no worker at all, the code below
                // returns null without touching the state or raising events.
                if (_portWorker != null && !_portWorker.IsOpened)
                {
                    onPortFailOperation();
                    return null;
                }

                if (_portWorker != null)
                {
                    // The state is marked normal before the exchange; if DoPacketSync throws, the
                    // catch sets it back to false, so subscribers see two state changes.
                    PortStateNormal = true;
                    return _portWorker.DoPacketSync(packet);
                }

                return null;
            }
            catch (Exception)
            {
                onPortFailOperation();
                return null;
            }
        }

        #region private methods

        private void closePortWorker()
        {
            if (_portWorker != null)
            {
                _portWorker.Close();
            }
        }

        /// <summary>
        /// The state is cleared before the event so PortFailOperation handlers already read
        /// PortStateNormal as false.
        /// </summary>
        private void onPortFailOperation()
        {
            PortStateNormal = false;
            PortFailOperation(this, EventArgs.Empty);
        }

        private void onPortStateChanged()
        {
            PortStateChanged(this, EventArgs.Empty);
        }

        #endregion
    }
}
