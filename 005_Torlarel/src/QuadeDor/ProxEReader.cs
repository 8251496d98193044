/*
 * Represents one reader node of the device tree: it turns incoming action messages into direct
 * calls on an SDK device object, or into reactions queued on the parent Controller. Number and
 * Serial come from the constructor's message, and Number picks the block of system parameter ids
 * used when reading and writing configuration. The device object arrives later through
 * InitAbstarctDevice; until then onMessage only reports that there is no connection, and the
 * dynamic handlers return early. onInit subscribes to the shared parser's user and level change
 * events, and Release detaches them. While the root's acs_dynamic parameter is 1, those events
 * queue add or remove user reactions for this reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpUtils;
using TorlaRel;
using static TorlaRel.DeviceSDK;

namespace QuadeDor
{
    /// <summary>
    /// Класс представления считывателя
    /// </summary>
    internal class ProxEReader : BsTreeBase
    {
        /// <summary>
        /// Read as a signed int from the "serial" parameter and cast to uint, so a negative value
        /// wraps to a large unsigned one.
        /// </summary>
        internal uint Serial;
        /// <summary>
        /// Reader index on the controller; parameter ids for this reader start at (Number + 1) *
        /// 128, e.g. Number 0 gives base 128 and the serial parameter id 138.
        /// </summary>
        private int Number;
        /// <summary>
        /// Values are offsets from the reader's base id; offsets 14 and 18 do not appear, and 19 to
        /// 25 apply only to the Mini reader type.
        /// </summary>
        private enum ReaderParams{ RdrSerial=10, RdrType=11, RdrDirection=12, RdrPassSensor=13, RdrCardLength=15, RdrCloseMode=16, RdrTriggerMode=17, MiniIdentType=19, MiniSensorType=20, MiniScanFar=21, MiniScanFingerRotate=22, MiniScanSpeed=23, MiniSensitivity=24, MiniRfidEnabled=25 }
        /// <summary>
        /// Считыватель в терминах библиотеки BS
        /// </summary>
        private AbstractDevice _abstractReader=null;
        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="prms">Ответ USWebProto</param>
        public ProxEReader(Msg prms): base(prms)
        {
            Number = prms.GetParamAsInt32("number");
            Serial = (uint)prms.GetParamAsInt32("serial");
        }

        /// <summary>
        /// Subscribes to the shared parser's user and level change events. Only Release
        /// unsubscribes, so each call to onInit adds another handler.
        /// </summary>
        protected override void onInit(Msg message)
        {
            SprParser.Get().OnUserDynamic+=onUserDynamic;
            SprParser.Get().OnLevelDynamic += onLevelDynamic;
        }

        /// <summary>
        /// Removes the same two handlers that onInit added; each -= removes one subscription of
        /// this instance's delegate.
        /// </summary>
        public override void Release()
        {
            SprParser.Get().OnUserDynamic -= onUserDynamic;
            SprParser.Get().OnLevelDynamic -= onLevelDynamic;
        }

        /// <summary>
        /// Handles a user change. With a new version present, it first queues removal of the old
        /// version's data, if any, and then adds the new version. With only an old version, it
        /// queues removal. When tryGetUserData fails for a version, nothing is queued for that
        /// version.
        /// </summary>
        private void onUserDynamic(Object sender, DynamicArgs<User> e)
        {
            // The acs_dynamic flag is read from the Root's parameters on every event, so switching
            // it takes effect without re-subscribing.
            if (this.GetParent<Root>().ItvParams.GetParamAsInt32("acs_dynamic") != 1 || 
                this._abstractReader is null)
                return;
            Controller parent = this.GetParent<Controller>();
            if (e.ObjNew != null)
            {
                DSDK_USER_DATA Ud = new DSDK_USER_DATA();
                if (e.ObjOld != null)
                {
                    // CoreId and CoreType let the Controller build the user record relative to
                    // this reader.
                    if (parent.tryGetUserData(e.ObjOld, out Ud, this.CoreId, this.CoreType))
                    {
                        // Removal is queued before the add, so an edited user's old record leaves
                        // the device before the new one is written.
                        parent.AddReact(new DeviceReactSDK(this, DeviceCommands.REMOVE_USER, Ud, ""));
                    }
                }
                if (parent.tryGetUserData(e.ObjNew, out Ud, this.CoreId, this.CoreType))
                {
                    List<DSDK_USER_TEMPLATE> Fingers = new List<DSDK_USER_TEMPLATE>();
                    // Only the Mini type receives fingerprint templates; other types get an empty
                    // list.
                    if (_abstractReader.Type == DSDKTypes.DSDK_Type_Torlarel_Mini)
                        Fingers = parent.getUserFingerSDK(e.ObjNew);
                    // The user is added only inside the validity window: now must not be before
                    // Begin and not after Expired, and a missing bound is ignored. E.g. Expired
                    // yesterday means no add, though the old record's removal is still queued.
                    if (!(e.ObjNew.Begin.HasValue && DateTime.Now < e.ObjNew.Begin) && !(e.ObjNew.Expired.HasValue && DateTime.Now > e.ObjNew.Expired))
                    {
                        parent.AddReact(new DeviceReactSDK(this, DeviceCommands.ADD_USER, Ud, Fingers,""));
                    }
                }
            }
            else if (e.ObjOld != null)
            {
                DSDK_USER_DATA Ud = new DSDK_USER_DATA();
                if (parent.tryGetUserData(e.ObjOld, out Ud, this.CoreId, this.CoreType))
                {
                    parent.AddReact(new DeviceReactSDK(this, DeviceCommands.REMOVE_USER, Ud, ""));
                }
            }
        }

        /// <summary>
        /// Handles an edit to an access level. It acts only when the old or new version lists this
        /// reader as an access point. It then walks every parser user holding the new level's
        /// Number: users that tryGetUserData maps are re-added, and the others are removed by a uid
        /// rebuilt from their cards or Id.
        /// </summary>
        private void onLevelDynamic(Object sender, DynamicArgs<Level> e)
        {
            if (this.GetParent<Root>().ItvParams.GetParamAsInt32("acs_dynamic") != 1 || 
                this._abstractReader is null)
                return;
            // Events where either version is null, such as creation or deletion of a level, are
            // ignored here.
            if (e.ObjOld != null && e.ObjNew != null)
            {
                // An access point matches this reader when both its Type equals CoreType and its
                // Id equals CoreId.
                if (e.ObjOld.AccessPoints.FirstOrDefault((Level.AccessPoint ap) => ap.Type == CoreType && ap.Id == CoreId) == null && e.ObjNew.AccessPoints.FirstOrDefault((Level.AccessPoint ap) => ap.Type == CoreType && ap.Id == CoreId) == null)
                {
                    return;
                }
                List<DeviceReactSDK> Reacts = new List<DeviceReactSDK>();
                SprParser parser = SprParser.Get();
                Controller parent = GetParent<Controller>();
                foreach (User User in parser.IntellectUsers.Values)
                {
                    if (!User.ActiveLevelIds.Contains(e.ObjNew.Number))
                    {
                        continue;
                    }
                    DSDK_USER_DATA Ud = new DSDK_USER_DATA();
                    if (parent.tryGetUserData(User, out Ud, CoreId, CoreType))
                    {
                        List<DSDK_USER_TEMPLATE> Fingers = new List<DSDK_USER_TEMPLATE>();
                        if (_abstractReader.Type == DSDKTypes.DSDK_Type_Torlarel_Mini)
                            Fingers = parent.getUserFingerSDK(User);
                        Reacts.Add(new DeviceReactSDK(this, DeviceCommands.ADD_USER, Ud, Fingers,""));
                    }
                    else if (e.ObjOld != null)
                    {
                        uint CardUint;
                        // Without cards, a numeric user Id is used directly as the uid; a
                        // non-numeric Id leaves uid as Ud holds it after the failed tryGetUserData
                        // call.
                        if (User.Cards.Count == 0 && UInt32.TryParse(User.Id, out CardUint))
                        {
                            Ud.uid = CardUint;
                        }
                        else if (User.Cards.Count > 0)
                        {
                            ushort Facility;
                            ushort Code;
                            // Only the first card is used, and both parts must parse as 16-bit
                            // values.
                            if (UInt16.TryParse(User.Cards.First().Facility, out Facility) && UInt16.TryParse(User.Cards.First().Code, out Code))
                            {
                                // Facility fills the high 16 bits and Code the low 16, e.g.
                                // facility 12 and code 345 give 12 * 65536 + 345 = 786777.
                                Ud.uid = ((uint)Facility << 16) | Code;
                            }
                        }
                        Reacts.Add(new DeviceReactSDK(this, DeviceCommands.REMOVE_USER, Ud,""));
                    }
                }
                // Reactions are queued in collection order, after the loop has finished.
                if (Reacts.Count > 0)
                {
                    Reacts.ForEach(delegate (DeviceReactSDK pr)
                    {
                        parent.AddReact(pr);
                    });
                }
            }
        }
        /// <summary>
        /// Обработка сообщений от контроллеров оборудования
        /// </summary>
        /// <param name="message">Сообщение</param>
        protected override void onMessage(Msg message)
        {
            // Without a device object every action is dropped, and a no-connection message is
            // sent.
            if (this.readerIsNull())
            {
                return;
            }
            string action = message.Action;
            // Unknown actions fall through the switch silently.
            switch (action)
            {
                case "GET_INFO":
                    {
                        this.getUserCount();
                        break;
                    }
                case "READ_CONFIG":
                    {
                        this.readConfig();
                        break;
                    }
                case "WRITE_CONFIG":
                    {
                        this.writeConfig();
                        break;
                    }
                case "CTRL_INIT":
                    {
                        this.initReader();
                        break;
                    }
                case "WRITE_SPR":
                    {
                        this.writeSPR();
                        break;
                    }
                case "BEGIN_READ_CARD":
                    {
                        this.scanCard();
                        break;
                    }
                
                case "RELAY_ON":
                    {
                        // Relay commands go straight to the device, unlike GET_INFO, CTRL_INIT and
                        // WRITE_SPR, which are queued on the Controller.
                        this._abstractReader.OpenRelay();
                        break;
                    }
                case "RELAY_OFF":
                    {
                        this._abstractReader.CloseRelay();
                        break;
                    }
                case "SET_IO":
                    {
                        this.writeIoConfig();
                        break;
                    }
            }
        }
        /// <summary>
        /// Запрос на обновление кол-ва пользователей сконтроллера
        /// </summary>
        private void getUserCount()
        {
            Controller parent = this.GetParent<Controller>();
            if (parent != null)
            {
                // When the reader has no Controller parent, nothing is queued.
                parent.AddReact(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO,""));
            }
        }

        /// <summary>
        /// Stores the device and connects it right away; the arguments are passed as shown and the
        /// Connect result is not checked. Must run before this node handles any action.
        /// </summary>
        internal void InitAbstarctDevice(AbstractDevice abstractReader)
        {
            this._abstractReader = abstractReader;
            this._abstractReader.Connect("", 0, 100);
        }

        private void initReader()
        {
            Controller parent = this.GetParent<Controller>();
            if (parent != null)
            {
                parent.AddReact(new DeviceReactSDK(this, DeviceCommands.INITIALIZE,""));
            }
        }
        /// <summary>
        /// Reads the device's system parameters and pushes them into this object. A false result or
        /// an exception sends the read-error message and stops. Otherwise the parameters are mapped
        /// to keys, IO events are appended when GetIOConfig succeeds, UpdateObject applies them,
        /// and the success message is sent even if the IO read returned false.
        /// </summary>
        private void readConfig()
        {
            List<DSDK_SYS_PARAMETER> read_config_list = new List<DSDK_SYS_PARAMETER>();
            try
            {
                if (!this._abstractReader.GetSystemParameters(ref read_config_list))
                {
                    base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigReadError);
                    return;
                }
            }
            catch
            {
                base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigReadError);
                return;
            }
            Dictionary<string, object> Params = this.getUpdateParamsDictionary(read_config_list);
            List<DSDK_IO_EVENT> ioEvents = new List<DSDK_IO_EVENT>();
            if (_abstractReader.GetIOConfig(ref ioEvents))
                this.setNewIo(ioEvents, ref Params);
            this.UpdateObject(Params);
            base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigUpdatedSuccessfully);
        }

        /// <summary>
        /// Reads the device's current parameter list and overwrites the entries whose stored value
        /// differs from the desired one. The whole list is written back only if at least one entry
        /// changed. writeIoConfig then runs whether or not anything changed, but not when the
        /// initial read failed.
        /// </summary>
        private void writeConfig()
        {
            bool parameters_changed = false;
            List<DSDK_SYS_PARAMETER> current_reader_config = new List<DSDK_SYS_PARAMETER>();
            try
            {
                if (!this._abstractReader.GetSystemParameters(ref current_reader_config))
                {
                    base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigReadError);
                    return;
                }
            }
            catch
            {
                base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigReadError);
                return;
            }
            List<DSDK_SYS_PARAMETER> write_config_list = this.getChangedParamsStructure();
            foreach (DSDK_SYS_PARAMETER parameter in write_config_list)
            {
                // Requires every desired id to exist in the device list; FindIndex returns -1 for
                // a missing id, and indexing with -1 throws ArgumentOutOfRangeException.
                int index = current_reader_config.FindIndex((DSDK_SYS_PARAMETER p) => p.id == parameter.id);
                if (current_reader_config[index].value != parameter.value)
                {
                    // The whole element is replaced, so the written list holds the desired value
                    // under the same id.
                    current_reader_config[index] = parameter;
                    parameters_changed = true;
                }
            }
            if (parameters_changed)
            {
                // The device's LastError text is included in the failure message.
                if (!this._abstractReader.SetSystemParameters(current_reader_config)) base.SendSysMessage(string.Format(dorranor_run.Properties.Resources.ActionNotDoneErrFmt, dorranor_run.Properties.Resources.UniPassConfigWrite, _abstractReader.LastError));
                else
                    base.SendSysMessage(string.Format(dorranor_run.Properties.Resources.ActionDoneFmt, dorranor_run.Properties.Resources.UniPassConfigWrite));
            }
            else
            {
                base.SendSysMessage(dorranor_run.Properties.Resources.UniPassConfigWriteRejectedFullMatchWithCurrentConfig);
            }
            this.writeIoConfig();
        }
        /// <summary>
        /// Проверка наличия объекта считывателя
        /// </summary>
        /// <returns></returns>
        private bool readerIsNull()
        {
            // Sends the no-connection message as a side effect, so callers only need to return.
            if (this._abstractReader == null)
            {
                base.SendSysMessage(dorranor_run.Properties.Resources.NoConnectionToReader);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Формирует словарь параметров (ключ-> параметр, значение -> новое значение параметра) для ответа USWebProto
        /// </summary>
        /// <param name="rdrConfig"></param>
        /// <returns></returns>
        private Dictionary<string, object> getUpdateParamsDictionary(List<DSDK_SYS_PARAMETER> rdrConfig)
        {
            // An empty or null list yields no keys, so readConfig then updates only IO entries, if
            // any.
            if (rdrConfig == null || rdrConfig.Count == 0)
                return new Dictionary<string, object>();
            // E.g. Number 1 gives base 256, so "type" is read from id 267.
            var base_id = (Number + 1) * 128;
            Dictionary<string, object> Params = new Dictionary<string, object>();
            Params.Add("serial", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 10).value);
            Params.Add("type", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 11).value);
            Params.Add("direction", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 12).value);
            Params.Add("pass_sensor", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 13).value);
            Params.Add("card_length", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 15).value);
            Params.Add("close_mode", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 16).value);
            Params.Add("trigger_mode", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 17).value);
            // The scanner and RFID keys exist only for the Mini type, matching the ids written by
            // getChangedParamsStructure.
            if (_abstractReader.Type == DSDKTypes.DSDK_Type_Torlarel_Mini)
            {
                Params.Add("ident_type", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 19).value);
                Params.Add("scan_type", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 20).value);
                Params.Add("scan_far", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 21).value);
                Params.Add("scan_finger_rotate", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 22).value);
                Params.Add("scan_speed", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 23).value);
                Params.Add("scan_sensitivity", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 24).value);
                Params.Add("rfid_enabled", rdrConfig.Find((DSDK_SYS_PARAMETER param) => (int)param.id == base_id + 25).value);
            }
            return Params;
        }
        /// <summary>
        /// Формирует экземпляр структуры параметров считывателя в соответствии с записями в базе 
        /// </summary>
        /// <returns></returns>
        private List<DSDK_SYS_PARAMETER> getChangedParamsStructure()
        {
            // Builds the desired parameter list from this object's stored values, using the same
            // ids and Mini-only entries that getUpdateParamsDictionary reads. Int values are cast
            // to uint, so -1 becomes 4294967295.
            DSDK_SYS_PARAMETER DataPackElement;
            var base_id = (Number + 1) * 128;
            List<DSDK_SYS_PARAMETER> DataPack = new List<DSDK_SYS_PARAMETER>();
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 10), value = (uint)ItvParams.GetParamAsInt32("serial") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 11), value = (uint)ItvParams.GetParamAsInt32("type") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 12), value = (uint)ItvParams.GetParamAsInt32("direction") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 13), value = (uint)ItvParams.GetParamAsInt32("pass_sensor") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 15), value = (uint)ItvParams.GetParamAsInt32("card_length") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 16), value = (uint)ItvParams.GetParamAsInt32("close_mode") });
            DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 17), value = (uint)ItvParams.GetParamAsInt32("trigger_mode") });
            if (_abstractReader.Type == DSDKTypes.DSDK_Type_Torlarel_Mini)
            {
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 19), value = (uint)ItvParams.GetParamAsInt32("ident_type") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 20), value = (uint)ItvParams.GetParamAsInt32("scan_type") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 21), value = (uint)ItvParams.GetParamAsInt32("scan_far") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 22), value = (uint)ItvParams.GetParamAsInt32("scan_finger_rotate") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 23), value = (uint)ItvParams.GetParamAsInt32("scan_speed") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 24), value = (uint)ItvParams.GetParamAsInt32("scan_sensitivity") });
                DataPack.Add(new DSDK_SYS_PARAMETER { id = (uint)(base_id + 25), value = (uint)ItvParams.GetParamAsInt32("rfid_enabled") });
            }
            return DataPack;
        }

        /// <summary>
        /// Builds IO events from indexed keys 0 to IO.out.count - 1. Each field is cast to ushort,
        /// which keeps only the low 16 bits. A count of zero or less gives an empty list.
        /// </summary>
        private List<DSDK_IO_EVENT> getIoStructure()
        {
            List<DSDK_IO_EVENT> DataPack = new List<DSDK_IO_EVENT>();
            int count = ItvParams.GetParamAsInt32("IO.out.count");
            for (int i=0;i<count;i++)
            {
                DSDK_IO_EVENT DataPackElement;
                DataPack.Add(new DSDK_IO_EVENT { event_code = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.event.{0}",i)), out_code = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.out.{0}",i)), period = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.delay.{0}",i)), count = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.count.{0}",i)), start_value = (ushort)ItvParams.GetParamAsInt32(string.Format("IO.active_lvl.{0}",i)) });
            }
            return DataPack;
        }

        /// <summary>
        /// Entries with a zero event_code or out_code are skipped, and i counts only the kept ones,
        /// so the keys stay contiguous: device entries [A, zero, B] become index 0 and 1 with every
        /// count set to 2. Dictionary.Add throws on a key that is already present.
        /// </summary>
        private void setNewIo(List<DSDK_IO_EVENT> ioEventList, ref Dictionary<string, object> paramList)
        {
            int i = 0;
            if (ioEventList != null)
            {
                foreach (DSDK_IO_EVENT ioEvent in ioEventList)
                {
                    if (ioEvent.event_code == 0 || ioEvent.out_code == 0)
                        continue;
                    paramList.Add(string.Format("IO.event.{0}",i), ioEvent.event_code);
                    paramList.Add(string.Format("IO.out.{0}",i), ioEvent.out_code);
                    paramList.Add(string.Format("IO.delay.{0}",i), ioEvent.period);
                    paramList.Add(string.Format("IO.count.{0}",i), ioEvent.count);
                    paramList.Add(string.Format("IO.active_lvl.{0}",i), ioEvent.start_value);
                    i++;
                }
                // The five count keys are added even when no entry was kept, holding 0.
                paramList.Add("IO.event.count", i);
                paramList.Add("IO.out.count", i);
                paramList.Add("IO.delay.count", i);
                paramList.Add("IO.count.count", i);
                paramList.Add("IO.active_lvl.count", i);
            }
        }

        /// <summary>
        /// Queues INITIALIZE first and, if the device has the Schedule feature, one interval per
        /// timezone. It then collects an ADD_USER for every user that tryGetUserData maps to this
        /// reader. The first and last of these carry begin and end echo texts, and GET_DB_INFO is
        /// appended before all collected reactions are queued.
        /// </summary>
        private void writeSPR()
        {
            this.initReader();
            Controller parent = this.GetParent<Controller>();
            List<DeviceReactSDK> Reacts = new List<DeviceReactSDK>();
            SprParser pr = SprParser.Get();

            if (this._abstractReader.HasFeature(Features.Schedule) )
            {
                foreach (Timezone tz in SprParser.Get().IntellectTimeZones.Values)
                {
                    DSDK_SCHEDULE_DATA Sd = parent.timezoneToScheduleSDK(tz);
                    parent.AddReact(new DeviceReactSDK(this, DeviceCommands.ADD_TZ_INTERVAL, Sd, ""));
                }
            }
            
            foreach (User User in pr.IntellectUsers.Values)
            {
                DSDK_USER_DATA Ud = new DSDK_USER_DATA();
                if (parent.tryGetUserData(User, out Ud, this.CoreId, this.CoreType))
                {
                    List<DSDK_USER_TEMPLATE> Fingers = new List<DSDK_USER_TEMPLATE>();
                    if (_abstractReader.Type == DSDKTypes.DSDK_Type_Torlarel_Mini)
                        Fingers = parent.getUserFingerSDK(User);
                    Reacts.Add(new DeviceReactSDK(this, DeviceCommands.ADD_USER, Ud, Fingers,""));
                }
            }
            if (Reacts.Count == 0)
            {
                base.SendSysMessage(dorranor_run.Properties.Resources.UnipassSPRMsgNothingToWrite);
            }
            else
            {
                // The count covers users only, since GET_DB_INFO is appended afterwards. With a
                // single user, First and Last are the same reaction, so it keeps the end text.
                Reacts.First().Echo = string.Format(dorranor_run.Properties.Resources.UnipassSPRMsgUsersBeginFmt, Reacts.Count);
                Reacts.Last().Echo = dorranor_run.Properties.Resources.UnipassSPRMsgUsersEnd;
            }

            Reacts.Add(new DeviceReactSDK(this, DeviceCommands.GET_DB_INFO,""));
            Reacts.ForEach(delegate (DeviceReactSDK r)
            {
                parent.AddReact(r);
            });
        }

        /// <summary>
        /// Performs a synchronous card scan while the Controller's stopPollFlag is set, then
        /// reports the card as a BEGIN_READ_CARD message.
        /// </summary>
        private void scanCard()
        {
            Controller parent = GetParent<Controller>();
            parent.stopPollFlag = true;
            ulong scanedCard;
            // A scanned value of 0 counts as a failure, just like a false result.
            if (_abstractReader.ScanCard(out scanedCard) && scanedCard != 0)
            {
                Msg Fdb = new Msg(CoreType, CoreId);
                Fdb.SetParam("date", DateTime.Now.ToString("dd-MM-yy"));
                Fdb.SetParam("time", DateTime.Now.ToString("HH:mm:ss"));
                Fdb.Action = "BEGIN_READ_CARD";
                // Bits above the low 16 become the facility and the low 16 bits become the code,
                // e.g. 0x000C0159 gives facility 12 and code 345.
                uint facility = (uint)(scanedCard >> 16);
                uint code = (uint)(scanedCard & 0xffff);
                Fdb.SetParam<uint>("facility_code", facility);
                Fdb.SetParam<uint>("card", code);
                // When a user owns this card, that user's Id is added as param1.
                User findUser = User.GetUserByCard(facility.ToString(), code.ToString());
                if (findUser != null)
                {
                    Fdb.SetParam("param1", findUser.Id);
                }
                TreeBase.SendMessage(Fdb);
            }
            else
            {
                SendSysMessage(string.Format(dorranor_run.Properties.Resources.ActionNotDoneErrFmt, dorranor_run.Properties.Resources.ScanCard, _abstractReader.LastError));
            }
            // Polling resumes after either outcome.
            parent.stopPollFlag = false;
        }

        private void writeIoConfig()
        {
            List<DSDK_IO_EVENT> ioEvents = this.getIoStructure();
            // With no configured IO events nothing is written and no message is sent.
            if (ioEvents.Count == 0)
                return;
            if (_abstractReader.SetIOConfig(ioEvents))
                SendSysMessage(string.Format(dorranor_run.Properties.Resources.ActionDoneFmt, dorranor_run.Properties.Resources.WritingIoSettings));
            else
                SendSysMessage(string.Format(dorranor_run.Properties.Resources.ActionNotDoneErrFmt, dorranor_run.Properties.Resources.WritingIoSettings, _abstractReader.LastError));
        }
    }
}
