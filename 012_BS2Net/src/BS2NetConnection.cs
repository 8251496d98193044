using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace BS2Net
{
    /// <summary>
    /// BS2 SDK 함수 목록을 제공 합니다.
    /// </summary>
    public unsafe partial class BS2NetConnection : IDisposable
    {
        #region Property

        public uint DeviceId
        {
            get { return this.m_deviceId; }
        }

        #endregion

        #region Delegator

        /// <summary>
        /// Raises the static DeviceFound event, so subscribers hear about every connection; with no
        /// handler attached nothing happens.
        /// </summary>
        private static void onDeviceFound(uint deviceId)
        {
            if (DeviceFound != null)
            {
                DeviceFound(deviceId);
            }
        }
        private static void onDeviceAccepted(uint deviceId)
        {
            if (DeviceAccepted != null)
            {
                DeviceAccepted(deviceId);
            }
        }

        private static void onDeviceConnected(uint deviceId)
        {
            if (DeviceConnected != null)
            {
                DeviceConnected(deviceId);
            }
        }

        private static void onDeviceDisconnected(uint deviceId)
        {
            if (DeviceDiconnected != null)
            {
                DeviceDiconnected(deviceId);
            }
        }


		private void onLogReceived(uint deviceId, IntPtr pEvent)
		{
			BS2NetEvent Event = null;
			LogReceivedDelegate temp = null;

            // A null event pointer is dropped without raising LogReceived.
            if (pEvent == IntPtr.Zero)
                return;

			// The native event is copied into a new managed BS2NetEvent before any handler runs,
			// so subscribers never hold the raw pointer; the deviceId argument is not forwarded to
			// them.
			BS2Event* pBS2Event = (BS2Event*) pEvent.ToPointer();
			Event = new BS2NetEvent();
			BS2NetEvent.FromBS2Event(pBS2Event, Event);

            // Copying the event into a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            temp = LogReceived;
            if (temp != null)
            {
                temp(Event);            
            }    
        }

        private void onLogReceivedEx(uint deviceId, IntPtr pEvent, uint temperature)
        {
            BS2NetEvent Event = null;
            LogReceivedExDelegate temp = null;

            if (pEvent == IntPtr.Zero)
                return;

            BS2Event* pBS2Event = (BS2Event*)pEvent.ToPointer();
            Event = new BS2NetEvent();
            BS2NetEvent.FromBS2Event(pBS2Event, Event);

            // Same local-copy rule as onLogReceived. LogReceivedEx is static, so its subscribers
            // receive events from the handler of every connection instance, with temperature
            // passed through unchanged.
            temp = LogReceivedEx;
            if (temp != null)
            {
                temp(Event, temperature);
            }
        }


        private OnLogReceivedDelegate m_logReceived;
        private OnLogReceivedExDelegate m_logReceivedEx;
        
        #endregion Delegator

        #region Global Variable

		public const int PIN_HASH_SIZE = 32;
        /// <summary>
        /// Kept in static fields so these delegate instances stay reachable for the life of the
        /// AppDomain and are shared by all connections.
        /// </summary>
        private static OnDeviceEventDelegate m_deviceFound = onDeviceFound;
        private static OnDeviceEventDelegate m_deviceAccepted = onDeviceAccepted;
        private static OnDeviceEventDelegate m_deviceConnected = onDeviceConnected;
        private static OnDeviceEventDelegate m_deviceDisconnected = onDeviceDisconnected;

        private static void* m_context;
        private uint m_deviceId;

        private bool m_disposed = false;

        private GCHandle m_logReceivedHandle;
        private GCHandle m_logReceivedExHandle;
        
        #endregion Global Variable

        #region Event

        /// <summary>
        /// 장치 검색 시 발생하는 Event Delegate
        /// </summary>
        public static event DeviceEventDelegate DeviceFound;
        /// <summary>
        /// 장치 연결 승인 시 발생하는 Event Delegate
        /// </summary>
        public static event DeviceEventDelegate DeviceAccepted;
        /// <summary>
        /// 장치 연결 시 발생하는 Event Delegate
        /// </summary>
        public static event DeviceEventDelegate DeviceConnected;
        /// <summary>
        /// 장치 연결 해제 시 발생하는 Event Delegate
        /// </summary>
        public static event DeviceEventDelegate DeviceDiconnected;
        /// <summary>
        /// Log 수신 시 발생하는 Event Delegate
        /// </summary>
        public event LogReceivedDelegate LogReceived;

        public static event LogReceivedExDelegate LogReceivedEx;
        #endregion

        #region SDK Method

        /// <summary>
        /// SDK 사용을 위해 초기화합니다. SDK 제어 전 반드시 먼저 호출해야합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public static unsafe BS2NetError Initialize()
        {
            // Initialize is idempotent: once a context exists it returns Success without
            // allocating or initializing again.
            if (m_context != null)
            {
                return BS2NetError.Success;
            }

            // A null context means allocation failed; m_context stays null, so a later Initialize
            // tries again.
            m_context = BS2.BS2_AllocateContext();
            if (m_context == null)
            {
                return BS2NetError.ErrorNullPointer;
            }

            return (BS2NetError)BS2.BS2_Initialize(m_context);
        }

        public static unsafe void UnInitialize()
        {
            // Clearing the field lets a later Initialize allocate a fresh context, and until then
            // the guarded static methods throw InvalidOperationException.
            BS2.BS2_ReleaseContext(m_context);
            m_context = null;
        }

        /// <summary>
        /// 파일 로그를 활성화 시킵니다.
        /// </summary>
        /// <param name="level">파일에 기록할 로그 레벨</param>
        /// <param name="module">파일에 기록할 로그 모듈</param>
        /// <param name="logPath">로그 파일이 저장될 경로</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public static unsafe BS2NetError SetDebugFileLog(DebugLevel level, DebugModule module, string logPath)
        {
            // Must run after Initialize; the context is checked before the arguments, so an
            // uninitialized call throws even with a null path.
            if (m_context == null)
            {
                throw new InvalidOperationException("Not initialized");
            }

            if (logPath == null)
            {
                throw new System.ArgumentNullException("logPath");
            }
            // Paths longer than 255 characters are rejected before any unmanaged memory is
            // allocated.
            if (logPath.Length > 255)
            {
                throw new System.ArgumentOutOfRangeException("logPath");
            }

            // The string is copied to unmanaged ANSI memory with a terminating null, and the
            // finally block frees it even when the native call throws.
            IntPtr logPathBuff = Marshal.StringToHGlobalAnsi(logPath);
            try
            {
                return (BS2NetError)BS2.BS2_SetDebugFileLog((uint)level, (uint)module, (sbyte*)logPathBuff.ToPointer());
            }
            finally
            {
                Marshal.FreeHGlobal(logPathBuff);
            }
        }

        /// <summary>
        /// SDK가 장치와 Keep-Alive 확인을 위해 패킷을 보낸뒤 응답을 기다리는 시간을 설정합니다.
        /// </summary>
        /// <param name="value">타임아웃 시간(단위:ms)</param>
        public static unsafe BS2NetError SetKeepAliveTimeout(Int32 value)
        {
            if (m_context == null)
            {
                throw new InvalidOperationException("Not initialized");
            }

            // The timeout is in milliseconds; negative values throw, while 0 is passed through to
            // the library.
            if (value < 0)
            {
                throw new System.ArgumentOutOfRangeException("value");
            }

            var ret = BS2.BS2_SetKeepAliveTimeout(m_context, value);
            return (BS2NetError)ret;
        }

        public BS2NetConnection()
        {
            // Each instance builds its own log delegates and holds them with normal GCHandles,
            // which keep them from being collected until Dispose(true) frees the handles.
            m_logReceived = new OnLogReceivedDelegate(onLogReceived);
            m_logReceivedEx = new OnLogReceivedExDelegate(onLogReceivedEx);

            GCHandle handle;

            handle = GCHandle.Alloc(m_logReceived);
            m_logReceivedHandle = handle;

            handle = GCHandle.Alloc(m_logReceivedEx);
            m_logReceivedExHandle = handle;
        }

        protected virtual unsafe void Dispose(bool disposing)
        {
            // A call with disposing false returns without freeing the handles; only an explicit
            // Dispose releases them.
            if (!disposing)
                return;

            // The m_disposed flag makes a second Dispose a no-op, so the handles are never freed
            // twice.
            if (this.m_disposed)
                return;

            this.m_disposed = true;

            if (m_logReceivedHandle.IsAllocated)
            {
                m_logReceivedHandle.Free();
            }

            if (m_logReceivedExHandle.IsAllocated)
            {
                m_logReceivedExHandle.Free();
            }
        }
        #endregion SDK Method

        #region Public Function

        /// <summary>
        /// 통신 연결을 해제합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError DisconnectDevice()
        {
            return (BS2NetError)BS2.BS2_DisconnectDevice(m_context, this.m_deviceId);
        }

        /// <summary>
        /// 장치 시간을 설정합니다.
        /// </summary>
        /// <param name="dateTime">System.DateTime 형식의 설정할 시간</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetDeviceTime(System.DateTime dateTime)
        {
            return (BS2NetError)BS2.BS2_SetDeviceTime(m_context, this.m_deviceId, BS2NetUtils.DateTimeToBS2TimeStamp(dateTime));
        }

        /// <summary>
        /// 장치의 로그를 삭제합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError ClearLog()
        {
            return (BS2NetError)BS2.BS2_ClearLog(m_context, this.m_deviceId);
        }

        /// <summary>
        /// 시스템 로그 수신을 중지합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError StopMonitoringLog()
        {
            return (BS2NetError)BS2.BS2_StopMonitoringLog(m_context, this.m_deviceId);
        }
        #endregion Public Function

        #region IDisposable 멤버

        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows Dispose(true) because the handles have already been
            // released by then.
            GC.SuppressFinalize(this);
        }

        #region Holiday



        /// <summary>
        /// 장치에 설정된 휴일 그룹을 모두 제거 합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllHolidayGroup()
        {
            var ret = BS2.BS2_RemoveAllHolidayGroup(m_context, this.m_deviceId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 휴일 리스트를 갱신 합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetHolidayGroup(params BS2NetHolidayGroup[] holidayGroups)
        {
            if (holidayGroups == null)
            {
                throw new System.ArgumentNullException("holidayGroups");
            }

            BS2HolidayGroup* rawHolidayGroups = null;
			// The byte size is count times element size, saturated at UInt32.MaxValue instead of
			// wrapping. With an 8-byte element, 536,870,911 items give 4,294,967,288 bytes, while
			// 536,870,912 would wrap to 0 and so is clamped. An empty array gives 0 bytes and the
			// native call gets a count of 0.
			uint size = (uint)holidayGroups.Length;
			if (size <= UInt32.MaxValue / sizeof(BS2HolidayGroup))
				size *= (uint)sizeof(BS2HolidayGroup);
			else
				size = UInt32.MaxValue;

			rawHolidayGroups = (BS2HolidayGroup*) BS2.AllocMemory(size);
            for (int i = 0; i < holidayGroups.Length; ++i)
            {
                BS2NetHolidayGroup.ToBS2HolidayGroup(holidayGroups[i], &rawHolidayGroups[i]);
            }

			// The element count, not the byte size, is passed, and the buffer is freed right after
			// the call whatever result code comes back.
			int ret = BS2.BS2_SetHolidayGroup(m_context, m_deviceId, rawHolidayGroups, (uint)holidayGroups.Length);

			BS2.FreeMemory(rawHolidayGroups);
            return (BS2NetError)ret;
        }
        #endregion

		#region AccessControl

        /// <summary>
        /// 스케줄 리스트를 설정합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetAccessSchedule(BS2NetList<BS2NetSchedule> accessShedules)
        {
            if (accessShedules == null)
            {
                throw new System.ArgumentNullException("accessShedules");
            }

			BS2Schedule* schedules = null;
			uint size = (uint)accessShedules.Count;
			if (size <= UInt32.MaxValue / sizeof(BS2Schedule))
				size *= (uint)sizeof(BS2Schedule);
			else
				size = UInt32.MaxValue;

			// Same saturating size rule, using sizeof(BS2Schedule) as the element size.
			schedules = (BS2Schedule*)BS2.AllocMemory(size);
            for (int i = 0; i < accessShedules.Count; ++i)
            {
                BS2NetSchedule.ToBS2Schedule(accessShedules[i], &schedules[i]);
            }

			int ret = BS2.BS2_SetAccessSchedule(m_context, m_deviceId, schedules, (uint)accessShedules.Count);

			BS2.FreeMemory(schedules);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 스케줄 리스트에서 지정 스케줄을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAccessSchedule(BS2NetList<uint> accessSheduleIds)
        {
            if (accessSheduleIds == null)
            {
                throw new System.ArgumentNullException("accessSheduleIds");
            }

			uint* shceduleIds = null;
			// Same saturating size rule with 4-byte ids: 3 ids give 12 bytes, and more than
			// 1,073,741,823 ids clamp to UInt32.MaxValue.
			uint size = (uint)accessSheduleIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			shceduleIds = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < accessSheduleIds.Count; ++i)
            {
                shceduleIds[i] = (uint)accessSheduleIds[i];
            }

			int ret = BS2.BS2_RemoveAccessSchedule(m_context, m_deviceId, shceduleIds, (uint)accessSheduleIds.Count);

			BS2.FreeMemory(shceduleIds);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 스케줄 리스트에서 모든 스케줄을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllAccessSchedule()
        {
            var ret = BS2.BS2_RemoveAllAccessSchedule(m_context, m_deviceId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 Level 리스트를 설정합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetAccessLevel(BS2NetList<BS2NetAccessLevel> accessLevels)
        {
            if (accessLevels == null)
            {
                throw new System.ArgumentNullException("accessLevels");
            }

			BS2AccessLevel* levels = null;
			uint size = (uint)accessLevels.Count;
			if (size <= UInt32.MaxValue / sizeof(BS2AccessLevel))
				size *= (uint)sizeof(BS2AccessLevel);
			else
				size = UInt32.MaxValue;

			levels = (BS2AccessLevel*)BS2.AllocMemory(size);
            for (int i = 0; i < accessLevels.Count; ++i)
            {
                BS2NetAccessLevel.ToBS2AccessLevel(accessLevels[i], &levels[i]);
            }

			int ret = BS2.BS2_SetAccessLevel(m_context, m_deviceId, levels, (uint)accessLevels.Count);

			BS2.FreeMemory(levels);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 Level 리스트에서 지정 출입 Level을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAccessLevel(BS2NetList<uint> accessLevelIds)
        {
            if (accessLevelIds == null)
            {
                throw new System.ArgumentNullException("accessLevelIds");
            }

			uint* levelIds = null;
			uint size = (uint)accessLevelIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			levelIds = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < accessLevelIds.Count; ++i)
            {
                levelIds[i] = (uint)accessLevelIds[i];
            }

			int ret = BS2.BS2_RemoveAccessLevel(m_context, m_deviceId, levelIds, (uint)accessLevelIds.Count);

			BS2.FreeMemory(levelIds);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 Level 리스트에서 모든 출입 Level을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllAccessLevel()
        {
            var ret = BS2.BS2_RemoveAllAccessLevel(m_context, m_deviceId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 그룹 리스트를 설정합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetAccessGroup(BS2NetList<BS2NetAccessGroup> accessGroups)
        {
            if (accessGroups == null)
            {
                throw new System.ArgumentNullException("accessGroups");
            }

			BS2AccessGroup* groups = null;
			uint size = (uint)accessGroups.Count;
			if (size <= UInt32.MaxValue / sizeof(BS2AccessGroup))
				size *= (uint)sizeof(BS2AccessGroup);
			else
				size = UInt32.MaxValue;

			groups = (BS2AccessGroup*)BS2.AllocMemory(size);
            for (int i = 0; i < accessGroups.Count; ++i)
            {
                BS2NetAccessGroup.ToBS2AccessGroup(accessGroups[i], &groups[i]);
            }

			int ret = BS2.BS2_SetAccessGroup(m_context, m_deviceId, groups, (uint)accessGroups.Count);

			BS2.FreeMemory(groups);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 그룹 리스트에서 지정 출입 그룹을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAccessGroup(BS2NetList<uint> accessGroupIds)
        {
            if (accessGroupIds == null)
            {
                throw new System.ArgumentNullException("accessGroupIds");
            }

			uint* groupIds = null;
			uint size = (uint)accessGroupIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			groupIds = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < accessGroupIds.Count; ++i)
            {
                groupIds[i] = (uint)accessGroupIds[i];
            }

			int ret = BS2.BS2_RemoveAccessGroup(m_context, m_deviceId, groupIds, (uint)accessGroupIds.Count);

			BS2.FreeMemory(groupIds);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 출입 그룹 리스트에서 모든 출입 그룹을 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllAccessGroup()
        {
            var ret = BS2.BS2_RemoveAllAccessGroup(m_context, m_deviceId);
            return (BS2NetError)ret;
        }
        #endregion

        #region User

        /// <summary>
        /// 사용자 정보를 등록합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError EnrolUserEx(BS2NetList<BS2NetUserBlobEx> userBlob, bool overwrite)
        {
            if (userBlob == null)
            {
                throw new System.ArgumentNullException("userBlob");
            }

            BS2UserBlobEx* userBlobEx = null;
			uint size = (uint)userBlob.Count;
			if (size <= UInt32.MaxValue / sizeof(BS2UserBlobEx))
				size *= (uint)sizeof(BS2UserBlobEx);
			else
				size = UInt32.MaxValue;

			userBlobEx = (BS2UserBlobEx*) BS2.AllocMemory(size);
            for (int i = 0; i < userBlob.Count; ++i)
            {
				// Three buffers are sized and allocated per user, and their pointers are stored in
				// the struct before ToBS2UserBlobEx runs, so the conversion sees storage already
				// attached. A user with 2 cards, 0 fingerprints and 1 face gets buffers of
				// 2*sizeof(BS2CSNCard), 0 and sizeof(BS2Face) bytes.
				uint csnCardSize = (uint)userBlob[i].CardObjs.Count;
				if (csnCardSize <= UInt32.MaxValue / sizeof(BS2CSNCard))
					csnCardSize *= (uint)sizeof(BS2CSNCard);
				else
					csnCardSize = UInt32.MaxValue;

				userBlobEx[i].cardObjs = (BS2CSNCard*) BS2.AllocMemory(csnCardSize);

				uint fingerSize = (uint)userBlob[i].FingerObjs.Count;
				if (fingerSize <= UInt32.MaxValue / sizeof(BS2Fingerprint))
					fingerSize *= (uint)sizeof(BS2Fingerprint);
				else
					fingerSize = UInt32.MaxValue;

				userBlobEx[i].fingerObjs = (BS2Fingerprint*) BS2.AllocMemory(fingerSize);

				uint faceSize = (uint)userBlob[i].FaceObjs.Count;
				if (faceSize <= UInt32.MaxValue / sizeof(BS2Face))
					faceSize *= (uint)sizeof(BS2Face);
				else
					faceSize = UInt32.MaxValue;

				userBlobEx[i].faceObjs = (BS2Face*) BS2.AllocMemory(faceSize);

				BS2NetUserBlobEx.ToBS2UserBlobEx(userBlob[i], &userBlobEx[i]);
            }

			// The overwrite flag crosses as a byte, 1 for true and 0 for false; the count passed
			// is the number of users, not a byte size.
			int ret = BS2.BS2_EnrolUserEx(m_context, m_deviceId, userBlobEx, (uint)userBlob.Count, (byte)(overwrite ? 1 : 0));

            // Each user's card, fingerprint and face buffers are freed before the outer array,
            // because their pointers are read out of userBlobEx and would be lost once that array
            // is released.
            for (int i = 0; i < userBlob.Count; ++i)
            {
                BS2.FreeMemory(userBlobEx[i].cardObjs);
                BS2.FreeMemory(userBlobEx[i].fingerObjs);
                BS2.FreeMemory(userBlobEx[i].faceObjs);
            }

            BS2.FreeMemory(userBlobEx);

            return (BS2NetError)ret;
        }

        /// <summary>
        /// 사용자 정보를 삭제합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveUser(BS2NetList<string> uids)
        {
            if (uids == null)
            {
                throw new System.ArgumentNullException("uids");
            }

			// Each uid gets a fixed slot of PIN_HASH_SIZE bytes, so 3 uids take 96 bytes and uid i
			// starts at offset i*32.
			sbyte* dest = (sbyte*)BS2.AllocMemory((uint)(uids.Count * BS2NetConnection.PIN_HASH_SIZE));
            for (int i = 0; i < uids.Count; ++i)
            {
                // StringToCharArray is given PIN_HASH_SIZE as the limit, so each uid stays within
                // its own 32-byte slot.
                BS2NetUtils.StringToCharArray(uids[i], dest + i * BS2NetConnection.PIN_HASH_SIZE, BS2NetConnection.PIN_HASH_SIZE);
            }

			int ret = BS2.BS2_RemoveUser(m_context, m_deviceId, dest, (uint)uids.Count);

			BS2.FreeMemory(dest);
			return (BS2NetError)ret;
        }
        #endregion

        #region DoorZone

        /// <summary>
        /// 지정된 도어의 경보를 설정합니다.
        /// 입력된 doorId가 Zone이라면, Zone에 설정된 모든 도어를 대상으로 합니다.
        /// </summary>
        /// <param name="flag">설정할 경보</param>
        /// <param name="doorIds">ZoneID 또는 DoorID</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetDoorAlarm(BS2NetDoorAlarmFlag flag, BS2NetList<uint> doorIds)
        {
            // The ids are copied into a native uint array under the same saturating size rule; the
            // flag is narrowed to a byte, so only its low 8 bits reach the library.
            if (doorIds == null)
            {
                throw new System.ArgumentNullException("doorsId");
            }

			uint* doorsId = null;
			uint size = (uint)doorIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			doorsId = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < doorIds.Count; ++i)
            {
                doorsId[i] = (uint)doorIds[i];
            }

			int ret = BS2.BS2_SetDoorAlarm(m_context, m_deviceId, (byte)flag, doorsId, (uint)doorIds.Count);

			BS2.FreeMemory(doorsId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 지정된 도어를 해제합니다.
        /// 입력된 doorId가 Zone이라면, Zone에 설정된 모든 도어를 대상으로 합니다.
        /// </summary>
        /// <param name="flag">설정할 도어 설정 상태</param>
        /// <param name="doorIds">ZoneID 또는 DoorID</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError ReleaseDoor(BS2NetDoorFlag flag, BS2NetList<uint> doorIds)
        {
            if (doorIds == null)
            {
                throw new System.ArgumentNullException("doorsId");
            }

			uint* doorsId = null;
			uint size = (uint)doorIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			doorsId = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < doorIds.Count; ++i)
            {
                doorsId[i] = (uint)doorIds[i];
            }

			// The id array is freed after the call regardless of the returned code.
			int ret = BS2.BS2_ReleaseDoor(m_context, m_deviceId, (byte)flag, doorsId, (uint)doorIds.Count);

			BS2.FreeMemory(doorsId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 지정된 도어를 잠금 설정합니다.
        /// 입력된 doorId가 Zone이라면, Zone에 설정된 모든 도어를 대상으로 합니다.
        /// </summary>
        /// <param name="flag">설정할 도어 설정 상태</param>
        /// <param name="doorIds">ZoneID 또는 DoorID</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError LockDoor(BS2NetDoorFlag flag, BS2NetList<uint> doorIds)
        {
            if (doorIds == null)
            {
                throw new System.ArgumentNullException("doorsId");
            }

			uint* doorsId = null;
			uint size = (uint)doorIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			doorsId = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < doorIds.Count; ++i)
            {
                doorsId[i] = (uint)doorIds[i];
            }

			int ret = BS2.BS2_LockDoor(m_context, m_deviceId, (byte)flag, doorsId, (uint)doorIds.Count);

			BS2.FreeMemory(doorsId);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 지정된 도어를 해제 합니다.
        /// 입력된 doorId가 Zone이라면, Zone에 설정된 모든 도어를 대상으로 합니다.
        /// </summary>
        /// <param name="flag">설정할 도어 설정 상태</param>
        /// <param name="doorIds">ZoneID 또는 DoorID</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError UnlockDoor(BS2NetDoorFlag flag, BS2NetList<uint> doorIds)
        {
            if (doorIds == null)
            {
                throw new System.ArgumentNullException("doorsId");
            }

			uint* doorsId = null;
			uint size = (uint)doorIds.Count;
			if (size <= UInt32.MaxValue / sizeof(uint))
				size *= sizeof(uint);
			else
				size = UInt32.MaxValue;

			doorsId = (uint*)BS2.AllocMemory(size);
            for (int i = 0; i < doorIds.Count; ++i)
            {
                doorsId[i] = (uint)doorIds[i];
            }

			int ret = BS2.BS2_UnlockDoor(m_context, m_deviceId, (byte)flag, doorsId, (uint)doorIds.Count);

			BS2.FreeMemory(doorsId);
            return (BS2NetError)ret;
        }
        #endregion

        #region Operator

        /// <summary>
        /// 운영자 레벨을 설정합니다.
        /// </summary>
        /// <param name="list">운영자 레벨 리스트</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetAuthOperatorLevelEx(IList<BS2NetOperator> list)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException("list");
            }

			BS2Operator* ops = null;
			uint size = (uint)list.Count;
			if (size <= UInt32.MaxValue / sizeof(BS2Operator))
				size *= (uint)sizeof(BS2Operator);
			else
				size = UInt32.MaxValue;

			ops = (BS2Operator*) BS2.AllocMemory(size);
            for (int i = 0; i < list.Count; ++i)
            {
                // The user id is written straight into the fixed userID field of each struct,
                // limited to PIN_HASH_SIZE bytes, so the operator array needs no separate string
                // buffers to free.
                BS2NetUtils.StringToCharArray(list[i].UserID, (ops + i)->userID, BS2NetConnection.PIN_HASH_SIZE);
                (ops + i)->level = (byte)list[i].Level;
            }

            var ret = BS2.BS2_SetAuthOperatorLevelEx(m_context, m_deviceId, ops, (uint)list.Count);
			BS2.FreeMemory(ops);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 운영자 레벨을 모두 제거합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllAuthOperatorLevelEx()
        {
            var ret = BS2.BS2_RemoveAllAuthOperatorLevelEx(m_context, m_deviceId);
            return (BS2NetError)ret;
        }
        #endregion

        #region Scheduled Lock Unlock

        /// <summary>
        /// 스케줄 잠금 경보 설정을 합니다.
        /// </summary>
        /// <param name="scheduledLockUnlockZones">파라메터의 ScheduledLockUnlockZone에 설정된 스케쥴에 도어나 존이 잠금, 잠금 해제, 경보되도록 지정 합니다.</param>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError SetScheduledLockUnlockZone(params BS2NetScheduledLockUnlockZone[] scheduledLockUnlockZones)
        {
            if (scheduledLockUnlockZones == null)
            {
                throw new System.ArgumentNullException("scheduledLockUnlockZones");
            }

			BS2ScheduledLockUnlockZone* zoneSchedules = null;
			uint size = (uint)scheduledLockUnlockZones.Length;
			if (size <= UInt32.MaxValue / sizeof(BS2ScheduledLockUnlockZone))
				size *= (uint)sizeof(BS2ScheduledLockUnlockZone);
			else
				size = UInt32.MaxValue;

			// Same saturating size rule, using sizeof(BS2ScheduledLockUnlockZone); an empty params
			// call sends a count of 0.
			zoneSchedules = (BS2ScheduledLockUnlockZone*)BS2.AllocMemory(size);
            for (int i = 0; i < scheduledLockUnlockZones.Length; ++i)
            {
                BS2NetScheduledLockUnlockZone.ToBS2ScheduledLockUnlockZone(scheduledLockUnlockZones[i], &zoneSchedules[i]);
            }

            var ret = BS2.BS2_SetScheduledLockUnlockZone(m_context, m_deviceId, zoneSchedules, (uint)scheduledLockUnlockZones.Length);
			BS2.FreeMemory(zoneSchedules);
            return (BS2NetError)ret;
        }

        /// <summary>
        /// 스케줄 잠금 경보 설정을 모두 제거 합니다.
        /// </summary>
        /// <returns>성공적으로 완료시 Success, 실패 시 실패 사유 오류 코드</returns>
        public unsafe BS2NetError RemoveAllScheduledLockUnlockZone()
        {
            var ret = BS2.BS2_RemoveAllScheduledLockUnlockZone(m_context, m_deviceId);
            return (BS2NetError)ret;
        }
        #endregion  
        #endregion
    }
}
