using System;
using System.Runtime.InteropServices;

namespace CamMonitorNativeLibrary
{
    // Этот класс генерирует уникальные идентификаторы - адреса на участок памяти.
    // Если GCHandle создать не удается, то возвращает значения счетчика.
    class UniqueId
    {
        /// <summary>
        /// The pinned handle is never freed here, so the dummy object stays pinned for as long as
        /// the process runs.
        /// </summary>
        private GCHandle _userHandle;

        private IntPtr _userData;

        private static object uniqueIdLock = new Object();

        private static object useUniqueIdCounterLock = new Object();

        /// <summary>
        /// Used only when pinning fails; the first id it gives is 1126.
        /// </summary>
        private static int uniqueIdCount = 1125;

        private static bool? UseUniqueIdCounter { get; set; }

        //Пустой объект UserDataDummy используется в UniqueId для создания уникального идентификатора, привязанного к объекту.
        private readonly UserDataDummy _userDataDummy = new UserDataDummy();

        public IntPtr UserData { get { return _userData; } }

        public UniqueId()
        {
            // The lock also serialises the counter increments, so two instances never get the same
            // counter value.
            lock (useUniqueIdCounterLock)   // в случае, если свойство UniqueIdCounter еще не проинициализировано, надо защитить от одновременного изменения
            {
                if (!UseUniqueIdCounter.HasValue)
                {
                    try
                    {
                        // Pinning keeps the object from moving, so its address stays unique among
                        // live instances.
                        _userHandle = GCHandle.Alloc(_userDataDummy, GCHandleType.Pinned);
                        _userData = _userHandle.AddrOfPinnedObject();   // получаем адрес на участок памяти выделенного объекта (упакованного юзерДатаДаммми)
                        UseUniqueIdCounter = true;
                    }
                    catch
                    {
                        // наращиваем счетчик уникальных id в случае, если в GCHandle.Alloc вырывается исключение. Нарашивать счетчик может только один поток.
                        _userData = new System.IntPtr(++uniqueIdCount);
                        // The first instance's result decides the mode for the whole process;
                        // later instances never try pinning again after a failure.
                        UseUniqueIdCounter = false;
                    }
                }
                else
                {
                    if (UseUniqueIdCounter.Value)
                    {
                        // Unlike the first attempt, this is not wrapped in try, so a pinning
                        // failure here is passed on to the caller.
                        _userHandle = GCHandle.Alloc(_userDataDummy, GCHandleType.Pinned);
                        _userData = _userHandle.AddrOfPinnedObject();
                    }
                    else
                    {
                        _userData = new System.IntPtr(++uniqueIdCount);
                    }
                }
            }
        }
    }
}
