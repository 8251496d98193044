/*
 * Routes core messages through a driver's tree of objects. Only the root owns the _objects map
 * keyed by type|id, and every message enters there. Its own messages go to its handle. An INIT or
 * ENABLE_OBJ for an unknown object creates it through the creator and attaches it under the object
 * named by parent_type/parent_id. Later messages go to the registered object's handle, which calls
 * the virtual hooks a subclass overrides. Outgoing messages always leave through the root's
 * MessageSender, and a static reference to the last root built lets static helpers send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using SharpHandlers;

namespace SharpUtils
{
    /// <summary>Makes the object for a child's INIT; null leaves the message unhandled.</summary>
    public delegate TreeBase CreateChildDelegate(Msg msg);

    /// <summary>
    /// A driver's object tree. The root takes every message from the core: its own go to it, a child's INIT
    /// (with parent_type/parent_id) makes the child through the creator under its parent, and later messages
    /// for (type, id) reach that object's onSetParams / onDelete / onDisable / onMessage.
    /// </summary>
    public abstract class TreeBase : IntellectMessageHandler
    {
        public const string PARENT_TYPE = "parent_type";
        public const string PARENT_ID = "parent_id";

        /// <summary>
        /// Set by each root constructor, so with several roots the static SendMessage and
        /// CreateObject use the last one built.
        /// </summary>
        private static TreeBase _root;

        private readonly CreateChildDelegate _creator;
        /// <summary>
        /// Only the root's value is read: on DISABLE_OBJ, any object in the tree is unregistered
        /// when the root's flag is set.
        /// </summary>
        private readonly bool _deleteOnDisable;
        /// <summary>
        /// When true, every created object is attached directly under the root, and
        /// parent_type/parent_id are ignored.
        /// </summary>
        private readonly bool _flatIdTree;
        /// <summary>
        /// Only a root has this map, and its presence is how root and OnMessage tell a root from a
        /// child. It holds every registered descendant but not the root itself. Its lock also
        /// guards the child-list changes in adopt and remove.
        /// </summary>
        private readonly Dictionary<string, TreeBase> _objects;
        private readonly List<TreeBase> _children = new List<TreeBase>();
        private readonly List<Session> _sessions = new List<Session>();
        private TreeBase _parent;
        private bool _extentionManager;

        /// <summary>The root of a tree: the object the driver was started with.</summary>
        protected TreeBase(string id, CreateChildDelegate creator, bool deleteOnDisable = true, bool flatIdTree = false)
            : base(id)
        {
            CoreId = id;
            // ItvParams starts as an empty-typed message, so it is never null before the first
            // INIT.
            ItvParams = new Msg(string.Empty, id);
            _creator = creator;
            _deleteOnDisable = deleteOnDisable;
            _flatIdTree = flatIdTree;
            _objects = new Dictionary<string, TreeBase>();
            _root = this;
        }

        /// <summary>A child, made from its INIT.</summary>
        protected TreeBase(Msg message)
            : base(message.SourceId)
        {
            CoreType = message.SourceType;
            CoreId = message.SourceId;
            ItvParams = message;
        }

        public string CoreType { get; private set; }
        public string CoreId { get; private set; }

        /// <summary>The object's current parameters: its last INIT, ENABLE_OBJ or SET_PARAMS.</summary>
        public Msg ItvParams { get; private set; }

        /// <summary>
        /// Walks parent links up to the object that owns _objects; a detached child with no parent
        /// answers itself.
        /// </summary>
        private TreeBase root { get { return _objects != null ? this : (_parent != null ? _parent.root : this); } }

        /// <summary>
        /// Example: type DEV and id 1 give "DEV|1".
        /// </summary>
        private static string key(string type, string id) { return type + "|" + id; }

        public override void OnMessage(ref Msg msg)
        {
            // A child only runs its own handle; routing happens only at the root.
            if (_objects == null)
            {
                handle(msg);
                return;
            }
            // The root constructor leaves CoreType null, so the first message whose SourceId
            // equals the root's id fixes it from that message's SourceType.
            if (CoreType == null && msg.SourceId == CoreId)
                CoreType = msg.SourceType;
            if (msg.SourceType == CoreType && msg.SourceId == CoreId)
            {
                handle(msg);
                return;
            }
            TreeBase target;
            lock (_objects)
                _objects.TryGetValue(key(msg.SourceType, msg.SourceId), out target);
            // Only INIT or ENABLE_OBJ may create an object. Any other message for an unknown
            // (type, id) is dropped, and so is one for which the creator is null or returns null.
            if (target == null && (msg.Action == "INIT" || msg.Action == "ENABLE_OBJ"))
            {
                target = _creator != null ? _creator(msg) : null;
                if (target == null) return;
                TreeBase parent = null;
                // A parent missing from the map, or a flat tree, puts the new object directly
                // under the root.
                if (!_flatIdTree)
                    lock (_objects)
                        _objects.TryGetValue(key(msg.GetParam(PARENT_TYPE), msg.GetParam(PARENT_ID)), out parent);
                (parent ?? this).adopt(target);
            }
            // The creating INIT is then handled by the new object, so its onInit runs after it is
            // in the tree and able to send.
            if (target != null)
                target.handle(msg);
        }

        private void adopt(TreeBase child)
        {
            TreeBase r = root;
            child._parent = this;
            // Children hold the root's sender, though send itself always goes through the root.
            child.MessageSender = r.MessageSender;
            lock (r._objects)
            {
                _children.Add(child);
                // A second object with the same type and id replaces the first in the map, while
                // the first stays in its parent's children list.
                r._objects[key(child.CoreType, child.CoreId)] = child;
            }
        }

        private void remove()
        {
            TreeBase r = root;
            // The root and already detached objects are never removed.
            if (_parent == null || r == this) return;
            lock (r._objects)
            {
                _parent._children.Remove(this);
                // Unregisters the whole subtree from the map, but only this object is unlinked
                // from its parent; its descendants stay in its own children list.
                foreach (TreeBase o in FindAllChildren<TreeBase>(true).Concat(new[] { this }))
                    r._objects.Remove(key(o.CoreType, o.CoreId));
            }
            _parent = null;
        }

        private void handle(Msg msg)
        {
            switch (msg.Action)
            {
                case "INIT":
                case "ENABLE_OBJ":
                    ItvParams = msg;
                    onInit(msg);
                    break;
                case "SET_PARAMS":
                    // ItvParams is replaced before onSetParams runs, so an override compares the
                    // old parameters it is given with the new ItvParams.
                    Msg old = ItvParams;
                    ItvParams = msg;
                    onSetParams(old);
                    break;
                case "DELETE":
                    // onDelete runs while the object is still linked, so it can still reach its
                    // parent and children.
                    onDelete();
                    remove();
                    break;
                case "DISABLE_OBJ":
                    onDisable();
                    if (root._deleteOnDisable) remove();
                    break;
                default:
                    // With extension sessions on, PEXT_RUN_REACT messages are consumed there and
                    // never reach onMessage.
                    if (!_extentionManager || !handleExtention(msg))
                        onMessage(msg);
                    break;
            }
        }

        protected virtual void onInit(Msg message) { }
        protected virtual void onSetParams(Msg oldParams) { }
        protected virtual void onMessage(Msg message) { }
        protected virtual void onDelete() { }
        protected virtual void onDisable() { }
        protected virtual void onEnable(Msg message) { }

        /// <summary>Releases every child, then this object.</summary>
        public override void Release()
        {
            TreeBase[] children;
            // Children are copied under the lock and released outside it, so a child's Release
            // never runs while this list is locked.
            lock (_children) children = _children.ToArray();
            foreach (TreeBase child in children) child.Release();
        }

        public T GetParent<T>() where T : class
        {
            // Starts at the direct parent, so an object never finds itself; returns the nearest
            // ancestor of type T, or null.
            for (TreeBase p = _parent; p != null; p = p._parent)
                if (p is T) return p as T;
            return null;
        }

        public List<T> FindAllChildren<T>(bool recurse = false) where T : class
        {
            return FindAllChildren<T>(x => true, recurse);
        }

        public List<T> FindAllChildren<T>(Predicate<T> match, bool recurse = false) where T : class
        {
            List<T> found = new List<T>();
            TreeBase[] children;
            lock (_children) children = _children.ToArray();
            // Results come depth first, each child before its own descendants. Recursion also
            // passes through children that are not T or fail match.
            foreach (TreeBase child in children)
            {
                T t = child as T;
                if (t != null && match(t)) found.Add(t);
                if (recurse) found.AddRange(child.FindAllChildren(match, true));
            }
            return found;
        }

        public T FindFirstChild<T>(Predicate<T> match, bool recurse = false) where T : class
        {
            // The whole list is built before the first element is taken.
            return FindAllChildren(match, recurse).FirstOrDefault();
        }

        public void SendMessage(string action, string param0 = null)
        {
            // Addressed as this object; param0 is added only when it is not null.
            Msg msg = new Msg(CoreType, CoreId, action);
            if (param0 != null) msg.SetParam("param0", param0);
            send(msg);
        }

        public void SendMessage(string action, Dictionary<string, object> parameters)
        {
            send(CoreMessageHelper.CreateMessage(CoreType, CoreId, action, parameters));
        }

        /// <summary>An event stamped with date (dd-MM-yy) and time (HH:mm:ss).</summary>
        public void SendMessage(string action, DateTime time, Dictionary<string, object> parameters)
        {
            Msg msg = CoreMessageHelper.CreateMessage(CoreType, CoreId, action, parameters);
            // The date is day-month-two-digit-year and the time is 24-hour with seconds, both
            // taken from the value as given with no time-zone change.
            msg.SetParam("date", time.ToString("dd-MM-yy"));
            msg.SetParam("time", time.ToString("HH:mm:ss"));
            send(msg);
        }

        public void SendMessage(string action, DateTime time, string param0)
        {
            // A null param0 sends the event with only date and time.
            SendMessage(action, time, param0 == null ? null : new Dictionary<string, object> { { "param0", param0 } });
        }

        /// <summary>Sends through the root of the running driver.</summary>
        public static void SendMessage(Msg msg)
        {
            // Dropped silently when no root has been built.
            if (_root != null) _root.send(msg);
        }

        private void send(Msg msg)
        {
            TreeBase r = root;
            // Without a sender, the message is dropped.
            if (r.MessageSender != null) r.MessageSender.SendMsg(ref msg);
        }

        /// <summary>Asks the core for a new object under parentId.</summary>
        public static void CreateObject(string type, string parentId, Dictionary<string, object> parameters)
        {
            // Goes through the static root, so it needs no object instance.
            SendMessage(CoreMessageHelper.GetCreateObjectMessage(type, parentId, parameters));
        }

        public void UpdateObject(Dictionary<string, object> parameters)
        {
            send(CoreMessageHelper.GetUpdateObjectMessage(CoreType, CoreId, parameters));
        }

        public void DeleteObject()
        {
            send(CoreMessageHelper.GetDeleteObjectMessage(CoreType, CoreId));
        }

        #region Extention sessions

        /// <summary>
        /// From now on, reacts PEXT_RUN_REACT carrying pext_action / pext_session_guid / pext_src_type /
        /// pext_src_id are the messages of person-editor sessions.
        /// </summary>
        protected void initExtentionManager()
        {
            _extentionManager = true;
        }

        private class Session : ISession
        {
            /// <summary>
            /// Guid is the key matched against pext_session_guid. SourceType and SourceId are
            /// refreshed from every message of the session and echoed on replies.
            /// </summary>
            public string Guid, SourceType, SourceId;
            public bool IsValid { get; set; }
        }

        private bool handleExtention(Msg msg)
        {
            // Returns false only for other actions, which then go to onMessage.
            if (msg.Action != ExtentionConsts.PEXT_RUN_REACT) return false;
            string action = msg.GetParam(ExtentionConsts.PEXT_ACTION);
            string guid = msg.GetParam(ExtentionConsts.PEXT_SESSION_GUID);
            Session session;
            lock (_sessions)
            {
                // An unknown guid with SESSION_STARTED opens a session, and a known guid with
                // SESSION_ENDED is removed from the list here, yet that session is still passed to
                // the end hook below.
                session = _sessions.FirstOrDefault(s => s.Guid == guid);
                if (session == null && action == ExtentionConsts.PEXT_SESSION_STARTED)
                    _sessions.Add(session = new Session { Guid = guid, IsValid = true });
                else if (session != null && action == ExtentionConsts.PEXT_SESSION_ENDED)
                    _sessions.Remove(session);
            }
            if (session != null)
            {
                session.SourceType = msg.GetParam(ExtentionConsts.PEXT_SRC_TYPE);
                session.SourceId = msg.GetParam(ExtentionConsts.PEXT_SRC_ID);
            }
            // The clone takes the inner pext_action as its Action, so the hooks see the session
            // action rather than PEXT_RUN_REACT.
            Msg message = (Msg)msg.Clone();
            message.Action = action;
            if (session == null)
            {
                Msg response;
                // For an unknown guid the subclass may answer. Its reply goes back through a
                // temporary session built from this message's guid and source, with the reply
                // message's own parameters as the event parameters.
                if (onExtentionInvalidSessionMessage(action, out response) && response != null)
                {
                    Session orphan = new Session { Guid = guid, SourceType = msg.GetParam(ExtentionConsts.PEXT_SRC_TYPE), SourceId = msg.GetParam(ExtentionConsts.PEXT_SRC_ID) };
                    sendExtentionMessage(orphan, response.Action, response.ToDictionary(p => p.Key, p => (object)p.Value));
                }
            }
            else if (action == ExtentionConsts.PEXT_SESSION_STARTED)
                onExtentionSessionStarted(session, message);
            else if (action == ExtentionConsts.PEXT_SESSION_ENDED)
            {
                // IsValid turns false before the hook, so code still holding the session can see
                // that it has ended.
                session.IsValid = false;
                onExtentionSessionEnded(session);
            }
            else
                onExtentionSessionMessage(session, message);
            // Every PEXT_RUN_REACT counts as handled, whether or not a session matched.
            return true;
        }

        protected virtual void onExtentionSessionStarted(ISession session, Msg message) { }
        protected virtual void onExtentionSessionMessage(ISession session, Msg message) { }
        protected virtual void onExtentionSessionEnded(ISession session) { }

        /// <summary>A message for a session this object does not hold; true sends responseMessage back.</summary>
        protected virtual bool onExtentionInvalidSessionMessage(string action, out Msg responseMessage)
        {
            responseMessage = null;
            return false;
        }

        protected void sendExtentionMessage(ISession session, string action)
        {
            sendExtentionMessage(session, action, (IDictionary<string, object>)null);
        }

        protected void sendExtentionMessage(ISession session, string action, string name, string value)
        {
            sendExtentionMessage(session, action, new Dictionary<string, object> { { name, value } });
        }

        /// <summary>An event PEXT_RUN_EVENT to the session's editor, carrying action and the params.</summary>
        protected void sendExtentionMessage(ISession session, string action, IDictionary<string, object> parameters)
        {
            Session s = session as Session;
            // Only sessions made by this class can be answered; other ISession values are ignored.
            if (s == null) return;
            // The event is addressed as this object and echoes the session's guid and source, so
            // it pairs with the messages of that session.
            Msg msg = CoreMessageHelper.CreateMessage(CoreType, CoreId, ExtentionConsts.PEXT_RUN_EVENT, parameters);
            msg.SetParam(ExtentionConsts.PEXT_ACTION, action);
            msg.SetParam(ExtentionConsts.PEXT_SESSION_GUID, s.Guid);
            msg.SetParam(ExtentionConsts.PEXT_SRC_TYPE, s.SourceType ?? string.Empty);
            msg.SetParam(ExtentionConsts.PEXT_SRC_ID, s.SourceId ?? string.Empty);
            send(msg);
        }

        #endregion
    }
}
