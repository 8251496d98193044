/*
 * Server object that owns the SDK's listening server and the search for new devices. At init it
 * reads its GUID and defaults, loads the full directory into the shared SprParser, and sends
 * CHECK_INITS. The listening server starts only after INITS_PASSED arrives. A parameter change
 * refreshes the defaults and restarts the server on the port taken from ItvParams. onMessage
 * dispatches core actions and passes any other action to SprParser.OnDynamic. User changes raised
 * by SprParser are mirrored into the biometric fast-search store through onUserDynamic.
 */
using System;
using System.Collections.Concurrent;
using ITV.Misc;
using QuadeDor.jalrofen_run.IntellectObjects.Base;
using QuadeDor.jalrofen_run.Properties;
using QuadeDor.jalrofen_run.SDK.Data;
using QuadeDor.jalrofen_run.SDK.Server;
using QuadeDor.jalrofen_run.SprHelper;
using SharpUtils;
using SharpUtils.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace QuadeDor.jalrofen_run.IntellectObjects
{
    internal class IntellectServer : IntellectBase
    {
        /// <summary>
        /// True only when the "acs_dynamic" parameter is exactly "1".
        /// </summary>
        internal bool ACSDynamic { get; private set; }
        internal Guid ServerGuid { get; private set; }

        internal JalrofenAuthType DefaultAuthType { get; private set; }
        internal int DefaultSecurityLevel { get; private set; }

        /// <summary>
        /// Starts at 9870 and is replaced by the "_port" parameter at init and on every restart.
        /// </summary>
        private int _port;

        /// <summary>
        /// Null until the first SEARCH, and each search replaces it with a new bag, so only ids
        /// from the latest search count as pending.
        /// </summary>
        private ConcurrentBag<int> _cfgReadPendingDeviceIds;

        internal bool IsTerminalConfigurationPending(int terminalId)
        {
            // Returns false before any search has run, because the bag is still null.
            return _cfgReadPendingDeviceIds != null && _cfgReadPendingDeviceIds.Contains(terminalId);
        }

        public IntellectServer(string id, CreateChildDelegate creator)
            : base(id, creator)
        {
            // These defaults hold only until onInit reads the real values from the init message
            // and ItvParams.
            DefaultAuthType = JalrofenAuthType.Create(5);
            DefaultSecurityLevel = 5;
            ACSDynamic = false;
            _cfgReadPendingDeviceIds = null;
            _port = 9870;

            // Subscribes to the SprParser instance that exists now, so SprParser.Init must have
            // run before this object is built; a later Init creates a new instance that this
            // handler is not attached to.
            SprParser.Get().OnUserDynamic += onUserDynamic;
        }

        private void restartServer()
        {
            _port = ItvParams.GetParamAsInt32("_port");

            serverStop();
            serverStart();
        }

        protected override void onInit(Msg message)
        {
            Guid matchGuid;
            // A missing or malformed "guid" leaves ServerGuid as Guid.Empty instead of throwing.
            ServerGuid = Guid.TryParse(message.GetParam("guid"), out matchGuid) ? matchGuid : Guid.Empty;

            // ParseSPRConfig clears the directory caches, refills them, and removes these five
            // parameters from the message.
            SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");
            ACSDynamic = ItvParams.GetParam("acs_dynamic") == "1";
            DefaultAuthType = JalrofenAuthType.Create(message.GetParamAsInt32("def_auth"));
            DefaultSecurityLevel = message.GetParamAsInt32("def_secl");
            _port = ItvParams.GetParamAsInt32("_port");

            // The server is not started here; serverStart runs only when INITS_PASSED comes back.
            SendMessage("CHECK_INITS", "");
        }

        protected override void onSetParams(Msg oldParams)
        {
            ACSDynamic = ItvParams.GetParam("acs_dynamic") == "1";
            DefaultAuthType = JalrofenAuthType.Create(ItvParams.GetParamAsInt32("def_auth"));
            DefaultSecurityLevel = ItvParams.GetParamAsInt32("def_secl");

            // The server is always stopped and started again, even when the port has not changed.
            restartServer();
        }

        private void doSearch()
        {
            // Each pair maps a device id to true for an ACU and false for a terminal; that flag
            // picks both the child type to look for and the object type to create.
            var foundList = UCSAPIData.Get().GetUnassignedDeviceIDs();

            _cfgReadPendingDeviceIds = new ConcurrentBag<int>();
            foreach (var devDataPair in foundList)
            {

                var isACU = devDataPair.Value;


                // A device that already has a child of the matching type with the same Id is
                // skipped, so repeating a search creates no duplicates.
                var containsAlready = isACU ? FindFirstChild<IntellectACU>(t => t.Id == devDataPair.Key, false) != null : FindFirstChild<IntellectTerminal>(t => t.Id == devDataPair.Key, false) != null;

                if (containsAlready)
                {
                    continue;
                }

                // The id is recorded as pending before the create message is sent.
                _cfgReadPendingDeviceIds.Add(devDataPair.Key);

                // Asks the core to create the child under this server, passing the device id as
                // "_id".
                SendMessage(CoreMessageHelper.GetCreateObjectMessage(isACU ? "JALROFEN_ACU" : "JALROFEN_TERMINAL", CoreId,
                    new Dictionary<string, object>
                    {
                        {"_id", devDataPair.Key}
                    }));
            }


        }

        protected override void onMessage(Msg message)
        {
            switch (message.Action)
            {
                case "SEARCH":
                    doSearch();
                    break;

                case "INITS_PASSED":
                    serverStart();
                    break;

                // Copies the three biometric parameters into the cached user's ExtendedParams; a
                // person_id missing from the cache is ignored.
                case "PERSON_BIO":
                    User sprUser;
                    if (SprParser.Get().IntellectUsers.TryGetValue(message.GetParam("person_id"), out sprUser))
                    {
                        sprUser.ExtendedParams["jalrofen_fingerprints"] = message.GetParam("jalrofen_fingerprints");
                        sprUser.ExtendedParams["jalrofen_faces"] = message.GetParam("jalrofen_faces");
                        sprUser.ExtendedParams["jalrofen_faces_pro"] = message.GetParam("jalrofen_faces_pro");
                    }
                    break;

                case "PERSON_BIO_SENT":
                    var bspSingleton = UCBioBSPData.Get();

                    // The fast-search store is emptied and then rebuilt from every cached user, so
                    // users removed since the last rebuild do not remain.
                    bspSingleton.FSClearDB();

                    SprParser.Get().IntellectUsers.ForEach(x => bspSingleton.FSAddUser(x.Value));

                    // The text shown appends the fingerprint count in parentheses, for example "
                    // (42)".
                    SendSystemMessage(Resources.ServerBiometricDataActual + String.Format(" ({0})", bspSingleton.GetFPCount()));
                    break;

                case "RESTART":
                    serverStop();
                    serverStart();
                    break;

                case "WRITE_USERS":
                    // WRITE_USERS fans out to each IntellectDevice child found by FindAllChildren;
                    // WRITE_USERS_DEVICE does nothing at server level.
                    FindAllChildren<IntellectDevice>(false).ForEach(x => x.WriteAccessData());
                    break;

                case "WRITE_USERS_DEVICE":
                    break;

                // Any other action is treated as a possible directory change and handed to
                // SprParser.
                default:
                    SprParser.Get().OnDynamic(message, MessageSender);
                    break;
            }
        }

        protected override void onDelete()
        {
            serverStop();
        }

        public override void Release()
        {
            serverStop();
        }

        private void serverStart()
        {
            // The port is cast to ushort, so values above 65535 wrap around: 65536 becomes 0 and
            // 65537 becomes 1.
            var result = UCSAPIData.Get().ServerStart((ushort)_port);

            if (result.IsSuccess)
            {
                SendMessage("SERVER_START_SUCCESS");
            }
            else
            {
                SendMessage("SERVER_START_FAIL", result.Message);
            }
        }

        private void serverStop()
        {
            UCSAPIData.Get().ServerStop();
            // SERVER_STOP is sent after calling ServerStop, whatever that call did.
            SendMessage("SERVER_STOP");
        }
		
        private void onUserDynamic(object sender, DynamicArgs<User> e)
        {
            fastSearchHandler(e);
        }

        /// <summary>
        /// Maps an old/new pair to a store action: add when only the new user exists, remove when
        /// only the old one exists, and update when both exist with the same Id. Both present with
        /// different Ids does nothing.
        /// </summary>
        private void fastSearchHandler(DynamicArgs<User> e)
        {
            if (e.ObjNew == null && e.ObjOld == null)
            {
                return;
            }

            if (e.ObjOld == null && e.ObjNew != null)
            {
                UCBioBSPData.Get().FSAddUser(e.ObjNew);
            }
            else if (e.ObjOld != null && e.ObjNew == null)
            {
                UCBioBSPData.Get().FSRemoveUser(e.ObjOld);
            }
            else if (e.ObjOld.Id == e.ObjNew.Id)
            {
                UCBioBSPData.Get().FSUpdateUser(e.ObjNew);
            }
        }
    }
}
