/*
 * Root of an access-control object tree that connects two transport links to the host's message
 * bus. The OpenAPI link starts in onInit and restarts when its credential params change. Each time
 * it connects, the push link is restarted, and when it is lost the push link is stopped, so push
 * events only arrive while OpenAPI is up. Push events become Msg objects sent from this object or
 * from a matching RegUnit child. Incoming actions run on a pool thread: GET_CFG reads passageways
 * over OpenAPI and then syncs the device tree from database tables against SyncRoot, READ_USERS
 * pages persons into PERSON objects and photo files, and any other action goes to SprParser's
 * dynamic handler.
 */
using velreno.Transport;
using velreno.Utils;
using DebugForm;
using QuadeDor.run;
using SharpUtils;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static SharpUtils.Errors;
using ITV.Misc;
using IO.Swagger.Model;
using Dapper;
using ITV;
using System.Diagnostics;
using SharpUtils.Synchronization;
using Microsoft.Data.ConnectionUI;
using System.Windows.Forms;

namespace QuadeDor.Objects
{
    /// <summary>
    /// Owns both transports for its whole lifetime: handlers are attached in the constructor and
    /// detached in Release.
    /// </summary>
    internal class Root : SymelorTreeBase, ICustomService
    {
        /// <summary>
        /// Restarted from onOpenApiLinkOk and onSetParams, and stopped from onOpenApiLinkLost. It
        /// is never started directly by this class.
        /// </summary>
        private readonly TransportPushApi _pushApi;
        /// <summary>
        /// Internal rather than private, so other code in the assembly can call it. Here it reads
        /// passageways and pages of persons.
        /// </summary>
        internal readonly TransportOpenApi OpenApi;
        /// <summary>
        /// True only when the acs_dynamic param is exactly the string "1". Any other value counts
        /// as false.
        /// </summary>
        internal bool ShowDynamic => ItvParams.GetParam("acs_dynamic") == "1";
        /// <summary>
        /// All handlers are subscribed before either link is restarted, so no early event is
        /// missed. No link is started here; onInit starts OpenAPI.
        /// </summary>
        internal Root(string id, SharpUtils.CreateChildDelegate childFactory) : base(id, childFactory)
        {
            _pushApi = new TransportPushApi();
            _pushApi.LinkOk += onPushApiLinkOk;
            _pushApi.LinkLost += onPushApiLinkLost;
            _pushApi.OnBasicMessage += onPushApiBasicMessage;
            _pushApi.OnChangesMessage += onPushApiChangesMessage;
            _pushApi.OnAccessMessage += onPushApiAccessMessage;
            _pushApi.OnUnexpectedMessage += onPushApiUnexpectedMessage;
            // The OpenAPI transport is built with this object's id.
            OpenApi = new TransportOpenApi(id);
            OpenApi.LinkOk += onOpenApiLinkOk;
            OpenApi.LinkLost += onOpenApiLinkLost;
        }
        /// <summary>
        /// Reports a push message the push layer could not interpret as PUSH_EVENT_FAIL, carrying
        /// the interpretation error text.
        /// </summary>
        private void onPushApiUnexpectedMessage(object message, string interpretationError)
        {
            Msg m = new Msg(CoreType, CoreId, "PUSH_EVENT_FAIL");
            m.SetParam("interp_error", interpretationError);
            // The message's ToString text is encoded with Encoding.Default, then Base64, so any
            // text fits in one param. For example, "ab" gives bytes 61 62 and the value "YWI=". A
            // null message gives the fixed marker text instead.
            m.SetParam("value", message == null ? "*value is null*" : System.Convert.ToBase64String(Encoding.Default.GetBytes(message.ToString())));
            SendMessage(m);

        }
        /// <summary>
        /// The access event is sent on behalf of the first RegUnit child whose ApiName equals the
        /// event's registration unit name. If none matches, the root itself is the sender.
        /// </summary>
        private void onPushApiAccessMessage(SymelorAccessMessage message)
        {
            SymelorTreeBase sender = this;
            var regUnitObject = FindFirstChild<RegUnit>(ru => ru.ApiName == message.Values.RegistrationUnitName, true);
            if (regUnitObject != null)
                sender = regUnitObject;

            // The action name is EVENT plus the event type in at least four upper-case hex digits.
            // For example, 26 gives EVENT001A, and values above 0xFFFF give more digits. type_hex
            // pads the same value to eight digits, giving 0000001A.
            Msg m = new Msg(sender.CoreType, sender.CoreId, $"EVENT{message.Values.EventType:X4}");
            m.SetParam("api_user", message.Values.PersonId);
            m.SetParam("reg_unit", message.Values.RegistrationUnitName);
            m.SetParam("type_dec", message.Values.EventType);
            m.SetParam("type_hex", $"{message.Values.EventType:X8}");
            m.SetParam("action", message.Values.Action);
            m.SetParam("entity_type", message.Values.EntityType);
            m.SetParam("version", message.Values.Version);
            // Date uses day-month-two-digit-year, and time uses the 24-hour clock.
            m.SetParam("date", message.Values.AccessDateTime.ToString("dd-MM-yy"));
            m.SetParam("time", message.Values.AccessDateTime.ToString("HH:mm:ss"));

            Guid personId;
            // A user lookup is tried only when PersonId parses as a Guid. Otherwise the message
            // goes out without param0, param1 or user_not_found.
            if(Guid.TryParse(message.Values.PersonId, out personId))
            {
                // The "b" format gives the braced, hyphenated form, which is then upper-cased. The
                // user's stored guid must equal it exactly, since the comparison is
                // case-sensitive. The user list is scanned linearly on every event.
                string obvetixStyleGuidStr = personId.ToString("b").ToUpper();
                var user = SprParser.Get().IntellectUsers.Values.FirstOrDefault(u => u.ExtendedParams["guid"] == obvetixStyleGuidStr);
                // When no user matches, user_not_found carries the registration unit name, not the
                // person id.
                if(user != null)
                {
                    // The full name is Name, then surname, then patronymic, joined by single
                    // spaces. The patronymic is appended only when a surname is present. For
                    // example, Name "Ann", surname "Lee" and an empty patronymic give "Ann Lee".
                    StringBuilder sb = new StringBuilder(user.Name);
                    string surName = user.ExtendedParams["surname"];
                    if (!string.IsNullOrEmpty(surName))
                    {
                        sb.Append(" " + surName);
                        string patronymic = user.ExtendedParams["patronymic"];
                        if(!string.IsNullOrEmpty(patronymic))
                            sb.Append(" " + patronymic);
                    }

                    m.SetParam("param1", user.Id);
                    m.SetParam("param0", sb.ToString());
                }
                else
                    m.SetParam("user_not_found", message.Values.RegistrationUnitName);
            }

            SendMessage(m);
        }
        /// <summary>
        /// Forwards a change notification as SYS_MSG: Base64 text in value, and "&lt;Action&gt; of
        /// &lt;EntityType&gt;" in param0.
        /// </summary>
        private void onPushApiChangesMessage(SymelorChangesMessage message)
        {
            Msg m = new Msg(CoreType, CoreId, "SYS_MSG");
            m.SetParam("value", message == null ? "*value is null*" : System.Convert.ToBase64String(Encoding.Default.GetBytes(message.ToString())));
            m.SetParam("param0", message.Values.Action + " of " + message.Values.EntityType);
            SendMessage(m);
        }
        /// <summary>
        /// Plain-text push messages are passed through as SYS_MSG unchanged.
        /// </summary>
        private void onPushApiBasicMessage(string message)
        {
            SendMessage("SYS_MSG", message);
        }
        private void onPushApiLinkOk(BasicCredentials credentials)
        {
            SendMessage("SYS_MSG", $"PushAPI connected ({credentials.Login})");
        }
        /// <summary>
        /// Reports CONNECTED, then restarts the push link with credentials built from the current
        /// ItvParams. The push link therefore restarts on every OpenAPI reconnect.
        /// </summary>
        private void onOpenApiLinkOk(BasicCredentials credentials)
        {
            SendMessage("CONNECTED", $"OpenAPI ({credentials.Login})");
            _pushApi.Restart(new PushCredentials(ItvParams));
        }

        /// <summary>
        /// Sets exception_type to none, api_ex, api or basic, checking the types in that order so
        /// the first match wins. For api_ex, InjectToMessage adds its own params, and any exception
        /// it throws is swallowed and recorded as inject=failed. For api, no text is added. For
        /// basic, the exception message goes in basic_msg.
        /// </summary>
        private static void fillExceptionInfo(Exception ex, Msg message)
        {
            if (ex == null)
            {
                message.SetParam("exception_type", "none");
                return;
            }

            if(ex is TransportOpenApi.ApiExceptionEx)
            {
                message.SetParam("exception_type", "api_ex");
                try
                {
                    (ex as TransportOpenApi.ApiExceptionEx).InjectToMessage(message);
                    message.SetParam("inject", "success");
                }
                catch
                {
                    message.SetParam("inject", "failed");
                }
                return;
            }
            
            if (ex is IO.Swagger.Client.ApiException)
            {
                message.SetParam("exception_type", "api");
                return;
            } 

            message.SetParam("exception_type", "basic");
            message.SetParam("basic_msg", ex.Message);
        }

        /// <summary>
        /// Losing the push link is only reported as SYS_MSG. The OpenAPI link is left as it is.
        /// </summary>
        private void onPushApiLinkLost(Exception ex)
        {
            Msg message = new Msg(CoreType, CoreId, "SYS_MSG");
            message.SetParam("param0", "PushAPI disconnected");
            fillExceptionInfo(ex, message);
            SendMessage(message);
        }

        /// <summary>
        /// A TaskCanceledException suppresses the DISCONNECTED report, but the push link is stopped
        /// for every loss, cancelled or not.
        /// </summary>
        private void onOpenApiLinkLost(Exception ex)
        {
            if(!(ex is TaskCanceledException))
            {
                Msg message = new Msg(CoreType, CoreId, "DISCONNECTED");
                fillExceptionInfo(ex, message);

                SendMessage(message);
            }
            _pushApi.Stop();
        }

        /// <summary>
        /// SPR config sections are parsed before OpenAPI starts, using credentials taken from the
        /// init message itself rather than from ItvParams.
        /// </summary>
        protected override void onInit(Msg message)
        {
            SprParser.Get().ParseSPRConfig(message, "time_zones", "access_levels", "accounts", "departments", "holidays");

            OpenApi.Restart(new velreno.Transport.ApiCredentials(message));

        }

        /// <summary>
        /// Each link restarts only when one of its own params changed. Changing push params alone
        /// leaves OpenAPI running, and changing both sets restarts both.
        /// </summary>
        protected override void onSetParams(Msg oldParams)
        {
            if (ItvParams.AreParamsChanged(oldParams, new string[] { "api_user_name", "api_password",
                "api_key", "api_path" }))
            {
                OpenApi.Restart(new ApiCredentials(ItvParams));
            }
            if (ItvParams.AreParamsChanged(oldParams, new string[] { "push_user_name", "push_password", "push_path" }))
            {
                _pushApi.Restart(new PushCredentials(ItvParams));
            }
        }

        /// <summary>
        /// The work is queued with Task.Run and not awaited, so this returns at once and two
        /// messages can be processed at the same time. The catch covers only the Task.Run call.
        /// </summary>
        protected override void onMessage(Msg message)
        {
            try
            {
                Task.Run(async () => await onMessageAsync(message));
            }
            catch (Exception ex)
            {
                SendMessage("SYS_MSG", string.Format(QuadeDor.run.Properties.Resources.ErrorCaption, ex.Message));
            }
        }

        /// <summary>
        /// Detaches every handler from both links before base.Release. The links themselves are not
        /// stopped here.
        /// </summary>
        public override void Release()
        {
            if(OpenApi != null)
            {
                OpenApi.LinkOk -= onOpenApiLinkOk;
                OpenApi.LinkLost -= onOpenApiLinkLost;
            }
            if(_pushApi != null)
            {
                _pushApi.LinkOk -= onPushApiLinkOk;
                _pushApi.LinkLost -= onPushApiLinkLost;
                _pushApi.OnBasicMessage -= onPushApiBasicMessage;
                _pushApi.OnChangesMessage -= onPushApiChangesMessage;
                _pushApi.OnAccessMessage -= onPushApiAccessMessage;
                _pushApi.OnUnexpectedMessage -= onPushApiUnexpectedMessage;
            }
            base.Release();
        }


        private async Task onMessageAsync(Msg message)
        {
            switch(message.Action)
            {
                case "GET_CFG":
                    List<DeviceValueDevices> pws;
                    try
                    {
                        // Passageways are read first. On failure a SYS_MSG is sent and break skips
                        // the database step entirely.
                        pws = await OpenApi.ReadPassageways();
                    }
                    catch(Exception ex)
                    {
                        var msg = new Msg(CoreType, CoreId, "SYS_MSG");
                        msg.SetParam("param0", "Unable to read passageways");
                        msg.SetParam("ex", ex.Message);
                        TreeBase.SendMessage(msg);
                        break;
                    }
                    

                    // Uses a fixed OLE DB connection string with Windows integrated security,
                    // together with the passageways just read.
                    await downloadCfgFromDatabase(@"Provider=SQLOLEDB;Integrated Security=SSPI;Persist Security Info=False;Initial Catalog=Exos9300CH;Data Source=sqlhost.example", pws);
                    break;
                case "READ_USERS":
                    await readUsers();
                    break;
                default:
                    // Any other action is handed to SprParser along with MessageSender.
                    SprParser.Get().OnDynamic(message, MessageSender);
                    break;
            }
        }

        /// <summary>
        /// Pages through every person over OpenAPI. Persons whose guid is not in the lookup become
        /// new PERSON objects. Known persons get an update message when their plates or external id
        /// differ, and their photo file is synced. A summary is sent only when an empty page ends
        /// the loop.
        /// </summary>
        private async Task readUsers()
        {
            SendMessage("SYS_MSG", "Users downloading started");
            // Photos of existing users are kept as <root>\Bmp\Person\<user id>.bmp.
            string personPhotoFolder = ITV.AppSetting.IntellectRoot.Root + @"\Bmp\Person";
            
            try
            {
                int updated = 0;
                int added = 0;
                int skip = 0;
                var sprParser = SprParser.Get();
                // This lookup is keyed by the upper-cased guid and built once before paging. Users
                // without a guid are left out, and of users sharing a guid only the first is kept.
                // Persons added during this run are not in the lookup.
                var obvetixSync = sprParser.IntellectUsers.Values.Where(u => !string.IsNullOrEmpty(u.ExtendedParams["guid"])).GroupBy(u => u.ExtendedParams["guid"].ToUpper()).ToDictionary(g => g.Key, g => g.First());
                // Only asks for department 99701 to be created when it is missing. Persons are
                // created under 99701 whether or not that request has been handled yet.
                var depatment = sprParser.IntellectDepartments.Values.FirstOrDefault(d => d.Id == "99701");
                
                if(depatment == null)
                    TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage("DEPARTMENT", "99701", string.Empty, new Dictionary<string, object>() {
                        { "objname",  "SYMELOR import department" },
                        { "name", "SYMELOR import department" },
                        { "level_id", "-" }}));

                // Reads pages at offset skip until the first empty page. For example, pages of
                // 100, 100, 37 and 0 are read at offsets 0, 100, 200 and 237. An exception ends
                // the loop before the summary is sent.
                while (true)
                {
                    List<GetPersonOutput2> personsPack = await OpenApi.ReadPersonsPack(skip);

                    if (personsPack.Count == 0)
                    {
                        SendMessage("SYS_MSG", $"Users read. Added: {added}, Updated: {updated}");
                        return;
                    }

                    skip += personsPack.Count;

                    foreach(var person in personsPack)
                    {
                        // The MD5 of the image, or null when there is no image or it is empty.
                        // Null later selects the delete branch for an existing user's photo file.
                        byte[] hash = null;
                        if(person.PersonImageData != null && person.PersonImageData.Image != null && person.PersonImageData.Image.Length != 0)
                        {
                            
                            hash = System.Security.Cryptography.MD5.Create().ComputeHash(person.PersonImageData.Image);
                        }

                        // A first name equal to the literal ApiFirstName is stored as an empty
                        // string.
                        string firstName = person.PersonBaseData.FirstName == "ApiFirstName" ? string.Empty : person.PersonBaseData.FirstName;
                        // Joins the non-empty fields among Text11, Text12 and Text13 with spaces.
                        // For example, "A1", null and "B2" give "A1 B2", and all empty fields give
                        // "".
                        string licenseNumber = string.Join(" ", new List<string>() { person.PersonTenantFreeFields.Text11, 
                            person.PersonTenantFreeFields.Text12, person.PersonTenantFreeFields.Text13 }.Where(p => !string.IsNullOrEmpty(p)));

                        // The last name goes into both objname and name, and the first name goes
                        // into surname.
                        Dictionary<string, object> obvetixStyleProperties = new Dictionary<string, object>() {
                            { "objname",  person.PersonBaseData.LastName },
                            { "name", person.PersonBaseData.LastName },
                            { "surname", firstName },
                            {"auto_number", licenseNumber },
                            { "external_id", person.PersonBaseData.PersonalNumber }};

                        Guid personGuid;
                        // A person whose PersonId does not parse as a Guid is skipped without
                        // being counted.
                        if (Guid.TryParse(person.PersonBaseData.PersonId, out personGuid))
                        {
                            // The upper-cased "B" form matches the lookup keys, which are built
                            // from upper-cased stored guids.
                            string obvetixStylePersonGuidStr = personGuid.ToString("B").ToUpper();
                            obvetixStyleProperties["guid"] = obvetixStylePersonGuidStr;
                            User user;
                            if (!obvetixSync.TryGetValue(obvetixStylePersonGuidStr, out user))
                            {
                                // A new person's photo goes inline as Base64 in service_photo. No
                                // file is written for new persons.
                                if(hash != null)
                                    obvetixStyleProperties["service_photo"] = Convert.ToBase64String(person.PersonImageData.Image);
                                
                                TreeBase.SendMessage(CoreMessageHelper.GetCreateObjectMessage("PERSON", "99701", obvetixStyleProperties));
                                added++;
                            }
                            else
                            {
                                string obvetixAutoNumber = user.ExtendedParams["auto_number"];
                                string obvetixExternalId = user.ExtendedParams["external_id"];
                                // An update is sent only when auto_number or external_id differs.
                                // A changed name alone sends nothing, but a sent update carries
                                // the whole property map, names and guid included.
                                if (obvetixAutoNumber != licenseNumber || obvetixExternalId != person.PersonBaseData.PersonalNumber)
                                {
                                    Trace.WriteLine("symelor. Import. Plates or external ID of person "+ obvetixStylePersonGuidStr + " are changed.");
                                    TreeBase.SendMessage(CoreMessageHelper.GetUpdateObjectMessage("PERSON", user.Id, obvetixStyleProperties));
                                    updated++;
                                }

                                // The file is named by the host user id, not by the person guid.
                                string currentPersonPhotoPath = personPhotoFolder + @"\" + user.Id + ".bmp";
                                try
                                {
                                    // Three cases: no file, so the image is written; a file whose
                                    // MD5 differs, so it is overwritten; no image with an existing
                                    // file, so the file is deleted.
                                    if (hash != null)
                                    {
                                        if (!System.IO.File.Exists(currentPersonPhotoPath))
                                        {
                                            Trace.WriteLine("symelor. Import. Photo of person " + obvetixStylePersonGuidStr + " added.");
                                            System.IO.File.WriteAllBytes(currentPersonPhotoPath, person.PersonImageData.Image);
                                        }
                                        else
                                        {
                                            var obvetixHash = System.IO.File.ReadAllBytes(personPhotoFolder + @"\" + user.Id + ".bmp");
                                            var obvetixNewHash = System.Security.Cryptography.MD5.Create().ComputeHash(obvetixHash);
                                            if (!obvetixNewHash.SequenceEqual(hash))
                                            {
                                                Trace.WriteLine("symelor. Import. Photo of person " + obvetixStylePersonGuidStr + " changed.");
                                                System.IO.File.WriteAllBytes(currentPersonPhotoPath, person.PersonImageData.Image);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (System.IO.File.Exists(currentPersonPhotoPath))
                                        {
                                            System.IO.File.Delete(currentPersonPhotoPath);
                                            Trace.WriteLine("symelor. Import. Photo of person " + obvetixStylePersonGuidStr + " removed.");
                                        }
                                    }
                                }
                                catch (Exception exImage)
                                {
                                    Trace.WriteLine("symelor. Import. Photo of person " + obvetixStylePersonGuidStr + " error " + exImage.Message + ".");
                                }
                            }
                        }
                    }
                }
            }
            catch(TransportOpenApi.ApiExceptionEx ex)
            {
                var msg = new Msg(CoreType, CoreId, "SYS_MSG");
                msg.SetParam("param0", "Failed to read users");
                ex.InjectToMessage(msg);
                TreeBase.SendMessage(msg);
            }
            catch(Exception ex)
            {
                Trace.WriteLine("symelor: regunits failed with " + ex.Message);
            }
        }

        /// <summary>
        /// Runs SELECT * on the named table and lets Dapper map the columns onto T by name. The
        /// result is materialised as a list.
        /// </summary>
        private static async Task<List<T>> selectAsync<T>(OleDbConnection connection, string dbObjType) where T : class
        {
            var result = await connection.QueryAsync<T>(new CommandDefinition("SELECT * FROM " + dbObjType));
            return result.AsList();
        }

        /// <summary>
        /// Each object's device type comes from the first passageway component with the same
        /// DeviceAddress, or defDevType if none matches. The sequence is lazy, so it is only
        /// evaluated when AddRange consumes it.
        /// </summary>
        private IEnumerable<APIElement> extractAggregates(IEnumerable<DBObjects.DBObject> objList,
            IEnumerable<DBObjects.PassageWayComponent> components, string coreType, string defDevType)
        {
            foreach (var o in objList)
            {
                var r = components.FirstOrDefault(c => c.Address == o.DeviceAddress);
                yield return new APIElement(o, r == null ? defDevType : r.DeviceType, coreType);
            } 
        }

        private async Task downloadCfgFromDatabase(string connectionString, List<DeviceValueDevices> pws)
        {
            using (var cnnection = new OleDbConnection(connectionString))
            {
                try
                {
                    // All tables are read one after another on this single connection.
                    await cnnection.OpenAsync();

                    var frontservers = await selectAsync<DBObjects.Frontserver>(cnnection, "pFrontserver");
                    var ports = await selectAsync<DBObjects.Port>(cnnection, "pPort");
                    var binInputs = await selectAsync<DBObjects.BinInput>(cnnection, "pBinInput");
                    var binOutputs = await selectAsync<DBObjects.BinOutput>(cnnection, "pBinOutput");
                    var passageWays = await selectAsync<DBObjects.PassageWay>(cnnection, "pPassageway");
                    var passageWayComps = await selectAsync<DBObjects.PassageWayComponent>(cnnection, "pPassagewayComponent");
                    var subStats = await selectAsync<DBObjects.Substat>(cnnection, "pSubstat");
                    var subDevices = await selectAsync<DBObjects.SubDevice>(cnnection, "pSubDevice");
                    var subDevComps = await selectAsync<DBObjects.SubDeviceComponent>(cnnection, "pSubDeviceComponent");

                    var regUnits = await selectAsync<DBObjects.RegistrationUnit>(cnnection, "pRegistrationUnit");

                    // Copies the API passageway Id into PassagewayUID where the DeviceAddress
                    // matches. Passageways with no match keep whatever the query returned.
                    foreach(var pw in passageWays)
                    {
                        var p = pws.FirstOrDefault(apipw => apipw.DeviceAddress == pw.DeviceAddress);
                        if (p != null)
                            pw.PassagewayUID = p.Id;
                    }

                    // A flat list of elements, each tagged with its core type. SyncRoot, passed to
                    // TreeSync, supplies the type hierarchy.
                    var absObjList = new List<Element>();

                    // The second argument is the device type and the third the core type.
                    // Frontservers and passageways get fixed device types, while the other kinds
                    // take theirs from a column.
                    var frontListObjList = from fs in frontservers select new APIElement(fs, "Frontserver", "VELRENO_SERVER");
                    var portObjList = from pr in ports select new APIElement(pr, pr.Porttype, "VELRENO_PORT");
                    var substatListObjList = from ss in subStats select new APIElement(ss, ss.DeviceType, "VELRENO_SUBSTAT");
                    var passageWayListObjList = from pw in passageWays select new APIElement(pw, "PassageWay", "VELRENO_PASSAGEWAY");
                    var subDevListObjList = from sd in subDevices select new APIElement(sd, sd.DeviceType, "VELRENO_SUBDEVICE");

                    absObjList.AddRange(frontListObjList);
                    absObjList.AddRange(portObjList);
                    absObjList.AddRange(substatListObjList);
                    absObjList.AddRange(passageWayListObjList);
                    absObjList.AddRange(subDevListObjList);

                    absObjList.AddRange(extractAggregates(binInputs, passageWayComps, "VELRENO_BININPUT", "CommmonInput"));
                    absObjList.AddRange(extractAggregates(binOutputs, passageWayComps, "VELRENO_BINOUTPUT", "CommmonOutput"));
                    absObjList.AddRange(extractAggregates(regUnits, passageWayComps, "VELRENO_REGUNIT", "RU"));

                        
                    var absRoot = new SymelorSyncElement(new RootElement(), absObjList);
                    // A full sync against this object's current children returns the messages
                    // needed. An empty list means nothing is sent apart from the status text.
                    var res = TreeSync<SymelorTreeBase, Element>.Sync(SyncRoot, this, absRoot, SyncFlags.Full);
                    if(res.Count == 0)
                    {
                        SendMessage("SYS_MSG", "Objects structure is actual");
                        return;
                    }
                    // Every sync message is sent before the final status line.
                    res.ForEach(m =>{ TreeBase.SendMessage(m); });
                    SendMessage("SYS_MSG", "Objects structure updated");
                }
                catch(Exception ex)
                {
                    var msg = new Msg(CoreType, CoreId, "SYS_MSG");
                    msg.SetParam("param0", "Database connection failed");
                    msg.SetParam("ex", ex.Message);
                    TreeBase.SendMessage(msg);
                }
            }
        }

        private void downloadCfg()
        {
            SendMessage("SYS_MSG", "Not implemented. Please use Service routine to read from DataBase");
        }

        /// <summary>
        /// This describes the allowed nesting: server, then port, then substation, and every leaf
        /// type sits under a substation. VELRENO_BININPUT is listed twice under the substation.
        /// </summary>
        private static SharpUtils.Synchronization.TypeTreeElement SyncRoot =
            new SharpUtils.Synchronization.TypeTreeElement("VELRENO", new SharpUtils.Synchronization.TypeTreeElement[] {new SharpUtils.Synchronization.TypeTreeElement("VELRENO_SERVER", new SharpUtils.Synchronization.TypeTreeElement[] {
                new SharpUtils.Synchronization.TypeTreeElement("VELRENO_PORT", new SharpUtils.Synchronization.TypeTreeElement[] {
                    new SharpUtils.Synchronization.TypeTreeElement("VELRENO_SUBSTAT", new SharpUtils.Synchronization.TypeTreeElement[] {
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_BININPUT"),
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_SUBDEVICE"),
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_PASSAGEWAY"),
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_REGUNIT"),
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_BININPUT"),
                        new SharpUtils.Synchronization.TypeTreeElement("VELRENO_BINOUTPUT"),
                    })})}) });
        /// <summary>
        /// Shows a connection dialog preset to the SQL data source with the OLE DB provider. The
        /// dialog is disposed once Show returns.
        /// </summary>
        public async void DoServiceRoutine()
        {
            using (DataConnectionDialog diag = new DataConnectionDialog())
            {
                diag.DataSources.Add(DataSource.SqlDataSource);
                diag.SelectedDataSource = DataSource.SqlDataSource;
                diag.SelectedDataProvider = DataProvider.OleDBDataProvider;
                DataConnectionDialog.Show(diag);
            }
        }
    }   
}
