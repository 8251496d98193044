/*
 * Builds device lists by combining the controller's socket text protocol with the web-service
 * client, turning each found item into a string-keyed dictionary, paired with its owning
 * Controller where the search returns one. GetControllers sends getDevices() and keeps entries
 * whose model code is in the supported list. GetPoints sends getServices() and matches each access
 * point's name to a service line to find its controller by device key. GetEntrances and
 * GetEntranceGroups find the controller through the parents of Door and Entrance objects passed
 * in, so those objects must already be built from earlier results. Each method catches and logs
 * its errors and returns what it collected so far, possibly an empty list.
 */
using JalmeMex.run.Devices;
using JalmeMex.run.Transport;
using JalmeMex.run.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace JalmeMex.run.DeviceFinder
{
    internal class Finder
    {
        /// <summary>
        /// Model codes accepted by GetControllers, which compares exactly the six characters after
        /// an entry's first ':' with these, e.g. "7:AP7803 Hall" yields "AP7803" and is kept.
        /// </summary>
        private List<string> supportedModelCodes = new List<string>
        {
            "AP7803",
            "AP7003",
            "AP7031"
        };

        /// <summary>
        /// Ассинхронный метод получения списка контроллеров в системе
        /// </summary>
        /// <returns>Список контроллеров в формате {ctrl_name(имя контроллера), родительской ctrl_key(идентификатор контроллера)}</returns>
        internal async Task<List<Dictionary<string, object>>> GetControllers(SocketConnection socketConnection)
        {
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();

            try
            {
                // The reply is split by SocketResponseParser into one string per controller entry;
                // a null result is treated as a failed request.
                string response = await socketConnection.SendRequest("getDevices();\n", "Get controllers", 3000);
                IEnumerable<string> ctrlList = SocketResponseParser.Parse(response);
                if (ctrlList == null)
                {
                    Logging.Error("getDevices() failed");
                    return result;
                }

                foreach (string s in ctrlList)
                {
                    Logging.Error("-------------------------------------- CTRL --------------------------------------------------");
                    Logging.Error(s);
                    // An entry is read as "key:name", with the key before the first ':' and the
                    // name after it.
                    int seperatorPosition = s.IndexOf(':');
                    try 
                    {
                        // Substring throws when fewer than six characters follow the colon; the
                        // catch below logs that and skips only this entry, so the rest of the list
                        // is still scanned.
                        if (!supportedModelCodes.Contains(s.Substring(seperatorPosition + 1, 6)))
                            continue;
                    }
                    catch (Exception e)
                    {
                        Logging.Error(e.Message);
                        continue;
                    }
                    
                    // ctrl_name keeps the whole text after the colon, model code included, so
                    // "7:AP7803 Hall" gives ctrl_name "AP7803 Hall" and ctrl_key "7".
                    Dictionary<string, object> ctrlDescription = new Dictionary<string, object>
                    {
                        {"ctrl_name", s.Substring(seperatorPosition + 1)},
                        {"ctrl_key", s.Substring(0, seperatorPosition)}
                    };
                    result.Add(ctrlDescription);
                }
            }
            catch (Exception e)
            {
                // Any failure in the request or the loop ends the search, but controllers added
                // before it are still returned.
                Logging.Error(string.Format("Controllers search error: {0}", e.Message));
           
            }

            return result;
        }

        /// <summary>
        /// Ассинхронный метод получения списка групп входов в системе
        /// </summary>
        /// <param name="client">AeosWebServiceTypeClient - объект клиента системы Аэос</param>
        /// <param name="entrances">Список точек входа в формате Device</param>
        /// <returns>Список групп входов в формате (ctrl_key(идентификатор контроллера), id группы входов, name группы входов, type группы входов </returns>
        internal async Task<List<Tuple<Controller, Dictionary<string, object>>>> GetEntranceGroups(AeosWebServiceTypeClient client, List<Entrance> entrances)
        {
            var result = new List<Tuple<Controller, Dictionary<string, object>>>();
            try
            {
                EntranceGroupSearchInfo entranceInfo = new EntranceGroupSearchInfo();
                EntranceGroupInfo entSearch = new EntranceGroupInfo();

                // Only groups whose unit-of-authorisation type is the OnLine value are requested.
                entSearch.UnitOfAuthType = UnitOfAuthType.OnLine.ToString();
                entranceInfo.EntranceGroupInfo = entSearch;

                var foundEGResponse = await client.findEntranceGroupAsync(entranceInfo);
                // A missing response or an empty group list gives an empty result without logging.
                if (foundEGResponse == null || foundEGResponse.EntranceGroupList == null || foundEGResponse.EntranceGroupList.Count() == 0)
                {
                    return result;
                }

                foreach(var incomingEG in foundEGResponse.EntranceGroupList)
                {
                    Devices.Controller sourceController = null;
                    // The group's controller is the parent Controller of the first Entrance, in
                    // the given order, whose id equals one of the group's entrance ids compared as
                    // strings; later matches are ignored because sourceController is no longer
                    // null.
                    foreach (Entrance ent in entrances)
                    { 
                        foreach (var incomingEntId in incomingEG.EntranceIdList)
                        {
                            Logging.Error(string.Format("Entrance groups search. Etrance ID from list: {0}", incomingEntId.ToString()));
                            Logging.Error(string.Format("Entrance groups search. Intellect entrance ID: {0}", ent.GetId()));

                            if (sourceController == null && incomingEntId.ToString() == ent.GetId())
                            {
                                sourceController = ent.GetParent<Devices.Controller>();
                            }
                        }
                    }
                    
                    // Groups none of whose entrances match a known Entrance are logged and left
                    // out of the result.
                    if (sourceController != null)
                    {
                        // eg_type is filled from the group's Description, not from a separate type
                        // field.
                        Dictionary<string, object> deviceInfo = new Dictionary<string, object>{
                            {"eg_id", incomingEG.Id.ToString()},
                            {"eg_name", incomingEG.Name},
                            {"eg_type", incomingEG.Description}
                        };

                        result.Add(new Tuple<Devices.Controller, Dictionary<string, object>>(sourceController, deviceInfo));
                    }
                    else
                    {
                        Logging.Error(Properties.Resources.NoController);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(string.Format("Entrance groups search error: {0}", e.Message));
            }

            return result;
        }

        /// <summary>
        /// Ассинхронный метод получения списка входов в системе
        /// </summary>
        /// <param name="client">AeosWebServiceTypeClient - объект клиента системы Аэос</param>
        /// <param name="doors">Список точек входа в формате Device</param>
        /// <returns>Список входов в формате (ctrl_key(идентификатор контроллера), id входа, name входа, type входа </returns>
        internal async Task<List<Tuple<Controller, Dictionary<string, object>>>> GetEntrances(AeosWebServiceTypeClient client, List<Door> doors)
        {
            var result = new List<Tuple<Controller, Dictionary<string, object>>>();
            try
            {
                EntranceSearchInfo entranceInfo = new EntranceSearchInfo();
                // An empty EntranceInfo sets no search criteria in the request.
                entranceInfo.EntranceInfo = new EntranceInfo();

                var foundEntranceResponse = await client.findEntranceAsync(entranceInfo);
                if (foundEntranceResponse == null || foundEntranceResponse.EntranceList == null || foundEntranceResponse.EntranceList.Count() == 0)
                {
                    return result;
                }

                foreach(var incomingEntrance in foundEntranceResponse.EntranceList)
                {
                    Devices.Controller sourceController = null;
                    // The controller comes from the first Door whose entrance_id parameter equals
                    // this entrance's Id as a string; that parameter is the entrance_id value
                    // GetPoints stores for each access point.
                    foreach (Devices.Door dr in doors)
                    {
                        if (sourceController == null)
                        {
                            if (dr.GetEntrance() == incomingEntrance.Id.ToString())
                            {
                                sourceController = dr.GetParent<Devices.Controller>();
                            }
                        }
                    }

                    // Entrances with no matching door are logged and omitted.
                    if (sourceController != null)
                    {
                        Dictionary<string, object> deviceInfo = new Dictionary<string, object>{
                            {"e_id", incomingEntrance.Id.ToString()},
                            {"e_name", incomingEntrance.Name},
                            {"e_type", incomingEntrance.Description}
                        };
                        result.Add(new Tuple<Devices.Controller, Dictionary<string, object>>(sourceController, deviceInfo));
                    }
                    else
                    {
                        Logging.Error(Properties.Resources.NoController);
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Error(string.Format("Entrances search error: {0}", e.Message));

            }
            return result;
        }

        /// <summary>
        /// Ассинхронный метод получения списка точек входа в системе
        /// </summary>
        /// <param name="client">AeosWebServiceTypeClient - объект клиента системы Аэос</param>
        /// <param name="controllers">Список контроллеров в формате Controller</param>
        /// <returns>Список точек входа в формате ({ctrl_key(идентификатор точки входа), id точки входа, name точки входа, type точки входа)}</returns>
        internal async Task<List<Tuple<Controller, Dictionary<string, object>>>> GetPoints(SocketConnection socketConnection, AeosWebServiceTypeClient client, List<Controller> controllers)
        {
            List<Tuple<Controller, Dictionary<string, object>>> result = new List<Tuple<Controller, Dictionary<string, object>>>();
            try
            {
                // Each service line is later read as "ctrlKey:apName=...", e.g. "5:Door1=x" gives
                // controller key "5", name "Door1" and service key "5:Door1".
                string response = await socketConnection.SendRequest("getServices();\n", "Get config started", 3000);
                IEnumerable<string> servicesList = SocketResponseParser.Parse(response);

                AccessPointSearchInfo accessPointSearchInfo = new AccessPointSearchInfo
                {
                    AccessPointInfo = new AccessPointSearchInfoAccessPointInfo()
                };

                var foundAccessPointResponse = await client.findAccessPointAsync(accessPointSearchInfo);
                // With no access points the service list is not used and an empty result is
                // returned.
                if (foundAccessPointResponse == null || foundAccessPointResponse.AccessPointList == null || foundAccessPointResponse.AccessPointList.Count() == 0)
                {
                    return result;
                }

                foreach (var incomingAP in foundAccessPointResponse.AccessPointList)
                {
                    Controller sourceController = null;
                    string serviceKey = string.Empty;

                    foreach (string serviceString in servicesList)
                    {
                        char equalSymbol = '=';
                        
                        int equalSymbolPosition = serviceString.IndexOf(equalSymbol);
                        int ctrlKeySeparatorPosition = serviceString.IndexOf(':');
                        string serviceCtrlKey = serviceString.Substring(0, ctrlKeySeparatorPosition);

                        // The name is the text between the first ':' and the first '=', and it
                        // must equal the access point name exactly.
                        if (sourceController == null && incomingAP.Name == serviceString.Substring(ctrlKeySeparatorPosition + 1, equalSymbolPosition - (ctrlKeySeparatorPosition + 1)))
                        {
                            // FirstOrDefault gives null when no controller has this device key;
                            // sourceController then stays null, so a later service line with the
                            // same name can still match and replace serviceKey.
                            sourceController = controllers.FirstOrDefault(c => c.GetDeviceKey() == serviceCtrlKey);
                            serviceKey = serviceString.Substring(0, equalSymbolPosition);
                        }
                    }

                    // An access point is kept only if both a controller and a service key were
                    // found.
                    if (sourceController != null && !string.IsNullOrEmpty(serviceKey))
                    {
                        // service_key is the "ctrlKey:apName" prefix of the matched line, and
                        // entrance_id links the point to its entrance for the later entrance
                        // search.
                        Dictionary<string, object> deviceInfo = new Dictionary<string, object>{
                            {"door_id", incomingAP.Id.ToString()},
                            {"door_name", incomingAP.Name},
                            {"door_type", incomingAP.Type},
                            {"service_key", serviceKey},
                            {"entrance_id", incomingAP.EntranceId}
                        };

                        result.Add(new Tuple<Controller, Dictionary<string, object>>(sourceController, deviceInfo));
                    }
                    else
                    {
                        Logging.Error(Properties.Resources.NoController);
                    }
                }
            }
            catch (Exception e)
            {
                // As in the other searches, points collected before an exception are still
                // returned.
                Logging.Error(string.Format("Points search error: {0}", e.Message));

            }
            return result;
        }
    }
}
