/*
 * Imports the device's UT_MATCH users into the core as persons under a newly created department.
 * Send fetches all user IDs and loads name, first name and PIN in pages of 100. It then sends one
 * department update followed by one person update per user, each pointing at the department's new
 * ID. Start and end system messages bracket the work. Any exception sends an error message and
 * returns a message with Action DISCONNECTED, though updates already sent stay sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using QuadeDor.MorphoLite_run.Properties;
using QuadeDor.Interfaces;
using SharpUtils;
using Thrift.Collections;
using Client = MA5G_generic_commands.Client;

namespace QuadeDor
{
    class CmGetUsersBd : ICommands
    {
        private Client _client;
        private string _sourceType;
        private string _sourceId;
        private SprParser _prParser;
        private ISendMsg _sendMsg;
        private string _name; 

        internal CmGetUsersBd(Client client, string name, string sourceType, string sourceId, SprParser spr, ISendMsg send)
        {
            _client = client;
            _sourceType = sourceType;
            _sourceId = sourceId;
            _prParser = spr;
            _sendMsg = send;
            _name = name;
        }
        public Msg Send()
        {
            try
            {
                _sendMsg.SendMessage("SYSTEM_MESSAGE", Resources.GetUsersStart);
                var userIds = _client.user_DB_get_user_IDs(User_type.UT_MATCH);
                var record = new Dictionary<string, User_DB_record>();
                var id = new THashSet<string>();
                
                var fields = new THashSet<User_DB_fields>
                {
                    User_DB_fields.UDB_NAME,
                    User_DB_fields.UDB_FIRST_NAME,
                    User_DB_fields.UDB_PIN,
                };
// ReSharper disable once ForCanBeConvertedToForeach
                for (int j = 0; j < userIds.Count; j += 100)
                {

                    // This uses the same paging as CmGetUsers: 250 IDs are fetched as 100, 100 and
                    // 50, and duplicate keys across pages make ToDictionary throw.
                    foreach (var name in userIds.Skip(j).Take(100))
                    {
                        id.Add(name);
                    }
                    var page = _client.user_DB_get_users(id, fields);
                    record = record.Concat(page).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
                    id.Clear();
                }                
                var mess = new Msg(CoreMessageProxyType.CORE.ToString(), "", "UPDATE_OBJECT");

                mess.SetParam("objtype", CoreMessageObjType.DEPARTMENT.ToString());               
                // The new department ID is one more than the largest existing key, or 1 when
                // no departments exist, and keys that are not numbers throw in Convert.ToInt32.
                int ids = _prParser.IntellectDepartments.Select(kvp => Convert.ToInt32(kvp.Key)).DefaultIfEmpty(0).Max()+1;
              
                mess.SetParam("objid", ids);
                // The department name appends the source ID in brackets, so name Lobby with source
                // 3 gives Lobby[3].
                mess.SetParam("name", _name+"["+_sourceId+"]");               
               
                TreeBase.SendMessage(mess);              
                foreach (var buf in record)
                {
                    Msg msg = new Msg(CoreMessageProxyType.CORE.ToString(), "", "UPDATE_OBJECT");
                    msg.SetParam("objtype", CoreMessageObjType.PERSON.ToString());
                    msg.SetParam("name", buf.Value.Name_UTF8);
                    msg.SetParam("surname", buf.Value.First_name_UTF8);  
                    // parent_id reuses the ID computed for the department, which is sent before
                    // any person.
                    msg.SetParam("parent_id", ids);
                    // Only records with a non-null Templates list get the fingerprint parameter;
                    // the fields requested above do not include the template field.
                    if (buf.Value.Templates != null)
                    {
                        var templates = MorphoUtils.createTemplates(buf.Value.Templates);                        

                        var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(templates);
                        // The templates are serialized to JSON, encoded as UTF-8 bytes and then as
                        // Base64. Reading the value back means Base64 decoding, then UTF-8
                        // decoding, then parsing the JSON.
                        msg.SetParam("morpholite_fingerprint",
                            Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jsonString)));
                    }                   
                    TreeBase.SendMessage(msg);
                }
                // The reported count is the number of merged records, which is also the number of
                // person updates sent.
                _sendMsg.SendMessage("SYSTEM_MESSAGE", string.Format(Resources.GetUsersEnd, record.Count));
                return null;
            }
            catch (System.Exception)
            {
                _sendMsg.SendMessage("SYSTEM_MESSAGE", Resources.GetUsersError);
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }            
        }
    }
}
