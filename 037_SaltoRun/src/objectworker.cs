/*
 * Holds one kind of Salto object in two collections that share one lock. Objects holds the objects
 * known to Intellect, keyed by Intellect id. NewObjects holds objects parsed from Salto XML that
 * have no Intellect counterpart yet. Intellect messages and Salto XML both feed Objects. Unmatched
 * Salto objects wait in NewObjects until GetIntellectCreateMessages gives them Intellect ids and
 * moves them over. Salto create and delete payloads are built from both collections, but stored
 * objects are removed only when a successful "Delete" response arrives in ProcessResponse.
 */
namespace Salto.Run
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using ITV.Misc;
    using ITV.Salto;

    using global::Salto.Run.Types;

    internal abstract class ObjectWorker<T> : ICommandSender where T : SaltoObject, new()
    {
        protected Dictionary<string, T> Objects;    // {intellectId, saltoObj}
        /// <summary>
        /// Salto objects found by CreateNewObjects whose Salto id matched nothing in Objects.
        /// </summary>
        protected List<T> NewObjects;
        /// <summary>
        /// Guards Objects and NewObjects in every locked method.
        /// </summary>
        protected object Lock;
        protected string _saltoElementName;
        internal event EventHandler<SaltoCommandExceptionArgs> ServerException;

        internal ObjectWorker()
        {
            Lock = new object();
            Objects = new Dictionary<string, T>();
            NewObjects = new List<T>();
            _saltoElementName = new T().SaltoElementName;
        }

        internal string GetSaltoElementName()
        {
            return this._saltoElementName;
        }

        /// <summary>
        /// On "INIT", "ENABLE_OBJ" or "SET_PARAMS", a freshly parsed object replaces the stored
        /// one. A failed parse leaves the stored entry untouched. "DELETE" and "DISABLE_OBJ" remove
        /// by SourceId; an unknown id changes nothing. Other actions are ignored.
        /// </summary>
        internal virtual void ProcessIntellectMessage(Msg msg)
        {
            switch (msg.Action)
            {
                case "INIT":
                case "ENABLE_OBJ":
                case "SET_PARAMS":
                    lock (Lock)
                    {
                        var obj = new T();
                        if (obj.TryParse(msg))
                        {
                            Objects[obj.IntellectId] = obj;
                        }
                    }
                    break;

                case "DELETE":
                case "DISABLE_OBJ":
                    lock (Lock)
                    {
                        Objects.Remove(msg.SourceId);
                    }
                    break;
            }
        }

        /// <summary>
        /// Produces one update message per stored object, using the object's Intellect id as the
        /// message id.
        /// </summary>
        internal List<Msg> GetIntellectUpdateMessages(string rootId)
        {
            var result = new List<Msg>();
            lock (Lock)
            {
                foreach (var kvp in Objects)
                {
                    result.Add(Utils.CreateUpdateMessage(rootId, kvp.Value.IntellectType, kvp.Key, kvp.Value.GetIntellectParameters(false)));
                }
            }
            return result;
        }

        /// <summary>
        /// Always empties NewObjects. When createIntellectId is false, the messages are still
        /// built, but the objects are not kept in Objects.
        /// </summary>
        internal List<Msg> GetIntellectCreateMessages(string rootId, string sourceId, bool createIntellectId)
        {
            var messages = new List<Msg>();
            lock (Lock)
            {
                if (createIntellectId)
                {
                    // Skips child ids already in Objects and advances past each id it assigns. For
                    // example, with children 1 and 2 taken, the first new object gets 3, and the
                    // next one gets 4 if it is free.
                    int index = 1;
                    foreach (var obj in NewObjects)
                    {
                        string intellectId;
                        while (Objects.ContainsKey(intellectId = Utils.CreateIntellectChildId(sourceId, index)))
                        {
                            index++;
                        }
                        obj.IntellectId = intellectId;
                        index++;
                    }
                }
                foreach (var obj in NewObjects)
                {
                    messages.Add(Utils.CreateCreateMessage(rootId, obj.IntellectType, sourceId, obj.GetIntellectParameters(createIntellectId)));
                    // Objects are stored only once they have a generated Intellect id to key them.
                    if (createIntellectId)
                    {
                        Objects[obj.IntellectId] = obj;
                    }
                }
                NewObjects.Clear();
            }
            return messages;
        }

        /// <summary>
        /// An empty id list selects every stored object. Each payload is a one-key dictionary from
        /// the element name to the Salto parameters.
        /// </summary>
        internal List<Dictionary<string, object>> GetSaltoCreateMessages(params string[] intellectIds)
        {
            var result = new List<Dictionary<string, object>>();
            lock (Lock)
            {
                foreach (var obj in Objects.Values)
                {
                    if (intellectIds.Length == 0 || intellectIds.Contains(obj.IntellectId))
                    {
                        // The generated Salto id is written onto the stored object, so later calls
                        // send the same id.
                        if (string.IsNullOrEmpty(obj.SaltoId))
                        {
                            obj.SaltoId = Guid.NewGuid().ToString("N");
                        }
                        result.Add(new Dictionary<string, object>() { { obj.SaltoElementName, obj.GetSaltoParameters() } });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every entry in NewObjects is always included, whatever the filter. Stored objects are
        /// included only when deleteIntellectObjects is set and the filter matches, and are skipped
        /// when they have no Salto id. Nothing is removed here; removal waits for
        /// ProcessValidResponse.
        /// </summary>
        internal List<Dictionary<string, object>> GetSaltoDeleteMessages(bool deleteIntellectObjects, params string[] intellectIds)
        {
            var result = new List<Dictionary<string, object>>();
            lock (Lock)
            {
                foreach (var obj in NewObjects)
                {
                    result.Add(new Dictionary<string, object>() { { obj.SaltoIdParamName, obj.SaltoId } });
                }

                if (deleteIntellectObjects)
                {
                    foreach (var obj in Objects.Values)
                    {
                        if (intellectIds.Length == 0 || intellectIds.Contains(obj.IntellectId))
                        {
                            if (!string.IsNullOrEmpty(obj.SaltoId))
                            {
                                result.Add(new Dictionary<string, object>() { { obj.SaltoIdParamName, obj.SaltoId } });
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Matches each parsed node to a stored object by Salto id. A match is replaced only when
        /// updateExisting is set, and the replacement keeps the stored Intellect id. A node with no
        /// match goes to NewObjects. Nodes that fail to parse are skipped.
        /// </summary>
        internal void CreateNewObjects(XmlNodeList objectNodes, bool updateExisting = true)
        {
            lock (Lock)
            {
                foreach (XmlNode objectNode in objectNodes)
                {
                    var obj = new T();
                    if (obj.TryParse(objectNode))
                    {
                        var existingObj = Objects.Values.FirstOrDefault(z => z.SaltoId == obj.SaltoId);
                        if (existingObj != null)
                        {
                            if (updateExisting)
                            {
                                obj.IntellectId = existingObj.IntellectId;
                                Objects[obj.IntellectId] = obj;
                            }
                        }
                        else
                        {
                            NewObjects.Add(obj);
                        }
                    }
                }
            }
        }

        internal string GetLastNewObjectSaltoId()
        {
            lock (Lock)
            {
                // Returns an empty string when there are no new objects.
                return NewObjects.Count > 0 ? NewObjects.Last().SaltoId : string.Empty;
            }
        }

        /// <summary>
        /// For an error response, the log entry and the ServerException event carry the command
        /// name. The event message is formatted as "code - message" and is raised only if a handler
        /// is attached.
        /// </summary>
        public void ProcessResponse(CommandArgs cmdArgs)
        {
            if (SaltoException.IsException(cmdArgs))
            {
                var e = new SaltoException(cmdArgs.CmdParam);
                Salto.Log.ErrorFormat("Error while executing {0}: {1}", cmdArgs.CmdName, e.ToString());
                if (this.ServerException != null)
                {
                    this.ServerException(this, new SaltoCommandExceptionArgs(cmdArgs.CmdName, String.Format("{0} - {1}", e.Code, e.Message)));
                }
            }
            else
            {
                this.ProcessValidResponse(cmdArgs);
            }
        }

        /// <summary>
        /// Looks for a child node named by the type's Salto id parameter. Only commands whose name
        /// ends in "Delete" and carry a non-empty id change state.
        /// </summary>
        protected virtual void ProcessValidResponse(CommandArgs cmdArgs)
        {
            var saltoIdNode = cmdArgs.CmdParam.SelectSingleNode(new T().SaltoIdParamName);
            if (saltoIdNode == null)
            {
                return;
            }
            string objId = saltoIdNode.InnerText;
            if (!string.IsNullOrEmpty(objId) && cmdArgs.CmdName.EndsWith("Delete"))
            {
                lock (Lock)
                {
                    // Keys are collected into a list first, because removing entries while
                    // enumerating the dictionary would throw.
                    var keys = Objects.Values.Where(o => o.SaltoId == objId).Select(v => v.IntellectId).ToList();
                    foreach (var key in keys)
                    {
                        Objects.Remove(key);
                    }
                    NewObjects.RemoveAll(o => o.SaltoId == objId);
                }
            }
        }

        /// <summary>
        /// Returns a new list of the stored values, taken without the lock.
        /// </summary>
        internal List<T> GetItems()
        {
            return Objects.Values.ToList();
        }
    }
}
