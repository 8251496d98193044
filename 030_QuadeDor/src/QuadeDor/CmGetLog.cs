/*
 * Polls the device transaction log and forwards each new entry as a message for the given source.
 * Send reads the log size and retrieves up to 1000 entries starting at the registry's
 * LastEventNum. sendMessages converts each entry, updates the shared DeviceState for door events
 * and advances LastEventNum by one, so each poll resumes after the entries already sent. When the
 * log holds 1000000 entries, it is cleared on the device, and any exception returns a message with
 * Action DISCONNECTED.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using QuadeDor.MorphoLite_run.Properties;
using QuadeDor.Interfaces;
using Thrift.Collections;
using Client = MA5G_generic_commands.Client;
using TreeBase = SharpUtils.TreeBase;

namespace QuadeDor
{
    internal class CmGetLog : ICommands
    {
        private Client _client;
        private Transaction_log_filter _filter;
        private THashSet<Transaction_log_DB_fields> _log;
        private Transaction_log_retrieve_stats _tlrs;
        private MorphoLiteRegistry _registry;
        private DeviceState _deviceState;
        private string _sourceType;
        private string _sourceId;
      
        internal CmGetLog(Client client, MorphoLiteRegistry registry, DeviceState deviceState, string sourceType, string sourceId)
        {
            _sourceType = sourceType;
            _sourceId = sourceId;
            _registry = registry;
            _client = client;
            _deviceState = deviceState;            
        }
        public Msg Send()
        {             
            _filter = new Transaction_log_filter();
            // The filter asks for every log type, and only the four fields in _log are requested
            // per entry.
            _filter.Filter_type = Transaction_log_filter_type.TLFT_ALL;
            _log = new THashSet<Transaction_log_DB_fields>()
            {
                Transaction_log_DB_fields.TLDB_ACTION,
                Transaction_log_DB_fields.TLDB_CSN,
                Transaction_log_DB_fields.TLDB_USERID,
                Transaction_log_DB_fields.TLDB_MERGE_DATE_TIME
            };
            _tlrs = new Transaction_log_retrieve_stats();
            // At most 1000 entries are fetched per call, starting at offset LastEventNum, which
            // counts the entries already forwarded.
            _tlrs.Num_tlogs = 1000;
            _tlrs.Offset = _registry.LastEventNum;
            _filter.Tlog_stats = _tlrs;

            try
            {
                Transaction_log_status status = _client.transaction_log_get_status(_filter);
                // Entries are retrieved only when the device holds more than have been forwarded.
                // For example, LastEventNum 500 and size 1200 retrieve from offset 500, and
                // forwarding those 700 entries moves LastEventNum to 1200.
                if (status.Log_status.Size > _registry.LastEventNum)
                {
                    List<Transaction_log_DB_record> transactionLogs = _client.transaction_log_retrieve(_filter, _log);
                    sendMessages(transactionLogs);
                }
                // A size below the cursor means the device log shrank, for example after a clear,
                // so the cursor restarts at 0. This check uses the size read before retrieval,
                // after sendMessages has advanced LastEventNum.
                if ( status.Log_status.Size < _registry.LastEventNum)
                {
                    _registry.LastEventNum = 0;
                }
                // At exactly 1000000 entries the whole log is cleared and LOGS_ALL_DELETE is
                // returned. LastEventNum is left as it is here and is reset by the size check on a
                // later call, once the device reports fewer entries.
                if (status.Log_status.Size == 1000000)
                {
                    _client.transaction_log_delete_all();
                    Msg mess = new Msg("");
                    mess.Action = "LOGS_ALL_DELETE";
                    return mess;
                }
            }
            catch (Exception)
            {
                var errorMess = new Msg("");
                errorMess.Action = "DISCONNECTED";
                return errorMess;
            }
         return null;
        }

        /// <summary>
        /// Turns each retrieved entry into one message in list order, advancing the cursor once per
        /// entry only after its message is sent. An exception midway therefore leaves LastEventNum
        /// counting just the entries already sent.
        /// </summary>
        private void sendMessages(List<Transaction_log_DB_record> transaction_Logs)
        {
            foreach (var transactionLog in transaction_Logs)
            {          
                var mess = new Msg("");
                mess.SourceId = _sourceId;
                mess.SourceType = _sourceType;               
                var parameters = new Dictionary<string, object>();
                // Access and rejection codes carry the user ID or CSN as param1. Door open and
                // door closed become SYSTEM_MESSAGE text and add or remove OPEN_DOOR, while
                // held-open and forced-open add HELD and CRACKED. Unlisted codes use the enum name
                // as the action.
                switch (transactionLog.Action)
                {
                    case Transaction_log_action_code.TLAC_ACCESS_GRANTED:
                    {
                        mess.Action = "ACCESS_IN";
                        mess.SetParam("param1", transactionLog.Userid_csn);
                        break;
                    }
                    case Transaction_log_action_code.TLAC_BIOMETRIC_MISMATCH:
                    {
                        mess.Action = "BIOMETRIC_MISMATCH";
                        break;
                    }
                    case Transaction_log_action_code.TLAC_REJECTED_BY_SCHEDULE:
                    {
                        mess.Action = "REJECTED_BY_SCHEDULE";
                        mess.SetParam("param1", transactionLog.Userid_csn);
                        break;
                    }
                    case Transaction_log_action_code.TLAC_DOOR_OPENED_FOR_TOO_LONG:
                    {
                        mess.Action = "DOOR_OPENED_FOR_TOO_LONG";
                        _deviceState.AddState("HELD");
                        break;
                    }
                    case Transaction_log_action_code.TLAC_DOOR_FORCED_OPEN_DURING_TOO_LONG:
                    {
                        mess.Action = "DOOR_FORCED_OPEN";
                        _deviceState.AddState("CRACKED");
                        break;
                    }
                    case Transaction_log_action_code.TLAC_DOOR_CLOSED_AFTER_ALARM:
                    {
                        mess.Action = "DOOR_CLOSED_AFTER_ALARM";
                        break;
                    }
                    case Transaction_log_action_code.TLAC_DOOR_OPENED :
                    {
                        mess.Action = "SYSTEM_MESSAGE";
                        mess.SetParam("param0", Resources.DoorOpen);
                        _deviceState.AddState("OPEN_DOOR");                        
                        break;
                    }
                    case Transaction_log_action_code.TLAC_DOOR_CLOSED:
                    {
                        mess.Action = "SYSTEM_MESSAGE";
                        mess.SetParam("param0", Resources.DoorClosed);
                        _deviceState.RemoveState("OPEN_DOOR");
                        break;
                    }
                    case Transaction_log_action_code.TLAC_USER_TIMED_ANTI_PASSBACK:
                    {
                        mess.Action = "USR_TIMED_ANTI_PASSBACK";
                        mess.SetParam("param1", transactionLog.Userid_csn);
                        break;
                    }
                    case Transaction_log_action_code.TLAC_USER_TEMPORARY_VALIDITY_EXPIRED:
                    {
                        mess.Action = "TEMP_VALIDITY_EXPIRED";
                        mess.SetParam("param1", transactionLog.Userid_csn);
                        break;
                    }
                    default:
                    {
                        mess.Action = transactionLog.Action.ToString();
                        break;
                    }
                }               
                // The timestamp is rebuilt from the entry's date and time fields. Invalid field
                // values make the DateTime constructor throw, which ends the loop and makes Send
                // return DISCONNECTED.
                DateTime mergedDateTime = new DateTime(transactionLog.Date_time.Year, transactionLog.Date_time.Month, transactionLog.Date_time.Day, transactionLog.Date_time.Hour, transactionLog.Date_time.Minute, transactionLog.Date_time.Second);
                mess.SetParam("date", mergedDateTime.ToString("dd-MM-yy"));
                mess.SetParam("time", mergedDateTime.ToString("HH:mm:ss"));
                TreeBase.SendMessage(mess);
                _registry.LastEventNum++;
            }                      
        }               
    }
}
