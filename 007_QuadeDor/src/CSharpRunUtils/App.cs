/*
 * Receives core messages for this module, keeps the matching objects in a tree rooted at Tree, and
 * sends messages back to the core. Each incoming message is queued through Invoke, so handlers run
 * one after another in arrival order. An INIT for an unknown object asks the factory for an
 * instance and attaches it under its parent. Other actions are routed to an existing object, or,
 * for DISABLE_OBJ and DELETE, tear down its subtree. Init must be called before Inst is used: the
 * constructor is private, and Inst stays null until then.
 */
using System;
using System.Collections.Generic;
using SharpHandlers;
using Dic = System.Collections.Generic.Dictionary<string, object>;
using ITV.Misc;
using CSharpRunUtils.IntellectTree;
using SharpUtils;
using System.IO;
using System.Threading.Tasks;

namespace CSharpRunUtils
{
    class App : IntellectMessageHandler
    {
        public static void Init(IIntellectObjectFactory factory, string coreId)
        {
            // Each call replaces the singleton, and objects held by the previous instance are not
            // carried over.
            Inst = new App(factory, coreId);            
        }

        //singleton instance
        internal static App Inst { get; private set; }

        // core id
        internal String CoreId { get; private set; }

        // root tree object
        internal IntellectObject Tree { get; private set; }

        private IIntellectObjectFactory _factory;

        /// <summary>
        /// Maps each object type to the parent type given in its last INIT. Lookups need this to
        /// know where an object of that type sits in the tree, so a type never seen in an INIT
        /// cannot be found.
        /// </summary>
        private Dictionary<string, string> _parents;
        /// <summary>
        /// Tail of the chain of queued work; Invoke appends to it under _lock.
        /// </summary>
        private Task _task;
        private Object _lock;

        private App(IIntellectObjectFactory factory, string coreId)
            : base(coreId)
        {
            _factory = factory;
            _parents = new Dictionary<string, string>();
            // Seeded with an empty task so the first Invoke has something to continue from.
            _task = Task.Factory.StartNew(() => { });
            _lock = new Object();

            CoreId = coreId;
            Tree = new IntellectObject();
        }

        /// <summary>
        /// Обработка сообщения
        /// </summary>
        public override void OnMessage(ref Msg msg)
        {
            // A ref parameter cannot be captured by a lambda, so the message is copied before it
            // is queued.
            var localMsg = msg;

            Invoke(() =>
            {
                // Messages lacking a source id, source type or action are dropped without effect.
                if (String.IsNullOrEmpty(localMsg.SourceId) == true || string.IsNullOrEmpty(localMsg.SourceType) == true || String.IsNullOrEmpty(localMsg.Action) == true)
                {
                    return;
                }

                bool isCreate;
                // Returns null when the object is unknown and the action is not INIT, or when
                // creation fails, so such messages stop here.
                var obj = addObject(localMsg, out isCreate);
                if (obj == null)
                {
                    return;
                }

                switch (localMsg.Action)
                {
                    case "INIT":
                        {
                            // isCreate is true only when this INIT built the object; a repeated
                            // INIT reaches the existing object with false.
                            obj.OnInit(localMsg, isCreate);
                            return;
                        }
                    case "SET_PARAMS":
                        {
                            obj.OnSetParams(localMsg);
                            return;
                        }
                    case "DISABLE_OBJ":
                        {
                            // An object without a parent cannot be detached, so the message is
                            // ignored; break only leaves the switch, and the queued action ends.
                            if (obj.Parent == null)
                            {
                                break;
                            }

                            disableRecursive(obj);
                            return;
                        }
                    case "DELETE":
                        {
                            if (obj.Parent == null)
                            {
                                break;
                            }

                            deleteRecursive(obj);
                            return;
                        }
                    default:
                        {
                            // Every other action is passed to the object itself.
                            obj.OnMessage(localMsg);
                            break;
                        }
                }
            });
        }

        /// <summary>
        /// Post-order walk: descendants are disabled and detached before their parent, so a node's
        /// OnDisable runs after its subtree has left the tree.
        /// </summary>
        private void disableRecursive(IntellectObject obj)
        {
            var childrenList = obj.FindAllChildren<IntellectObject>(false);
            foreach (var child in childrenList)
            {
                disableRecursive(child);
            }
            obj.OnDisable();
            obj.Parent.RemoveChild(obj);
        }

        /// <summary>
        /// Same order as disableRecursive, but calls OnDelete.
        /// </summary>
        private void deleteRecursive(IntellectObject obj)
        {
            var childrenList = obj.FindAllChildren<IntellectObject>(false);
            foreach (var child in childrenList)
            {
                deleteRecursive(child);
            }
            obj.OnDelete();
            obj.Parent.RemoveChild(obj);
        }

        /// <summary>
        /// Finds the target object, creating it only for an INIT when it does not exist yet.
        /// Example: an INIT for type D with id "1.4", parent_type L and parent_id "1" has the
        /// factory build a D, records L as D's parent type, and adds the D under the L object with
        /// id "1".
        /// </summary>
        private IntellectObject addObject(Msg msg, out bool isCreate)
        {
            isCreate = false;
            var intellectObject = getIntellectObject(msg.SourceType, msg.SourceId);
            if (intellectObject == null && msg.Action == "INIT")
            {
                intellectObject = _factory.Create(msg.SourceType);
                if (intellectObject == null)
                {
                    return null;
                }
                isCreate = true;

                var parentType = msg.GetParam("parent_type");
                var parentId = msg.GetParam("parent_id");
                // Recorded before the parent is resolved, so the mapping stays even when creation
                // below does not complete.
                _parents[msg.SourceType] = parentType;

                // The parent type SLAVE marks a top-level type, which is attached directly under
                // Tree.
                if (parentType == "SLAVE")
                {
                    Tree.AddChild(intellectObject);
                }
                else
                {
                    var parent = getIntellectObject(parentType, parentId);
                    if (parent != null)
                    {
                        parent.AddChild(intellectObject);
                    }
                    else
                    {
                        // The object was never attached, so it is neither returned nor
                        // initialised.
                        Logging.Error("Object is not created(parent not found): {0}", intellectObject);
                        return null;
                    }
                }
                return intellectObject;
            }
            // Either the object already existed, or the action is not INIT and null comes back for
            // an unknown object.
            return getIntellectObject(msg.SourceType, msg.SourceId);
        }

        /// <summary>
        /// Resolves an object by walking up through its id. The part before the last '.' is taken
        /// as the parent's id and looked up under the parent's recorded type, until a type whose
        /// parent is SLAVE is reached at Tree. Example: type C with id "3.7.2", where C→B, B→A and
        /// A→SLAVE, looks for A "3" under Tree, then B "3.7" under it, then C "3.7.2". So an object
        /// below the top level is only found if its id starts with its parent's id and a dot.
        /// </summary>
        private IntellectObject getIntellectObject(string type, string id)
        {
            string parentType;
            if (_parents.TryGetValue(type, out parentType) == false)
            {
                return null;
            }

            IntellectObject instance = null;
            if (parentType == "SLAVE")
            {
                instance = Tree;
            }
            else
            {
                int index = id.LastIndexOf('.');
                // An id with no dot, or with the dot first, has no parent part, so the lookup
                // yields null.
                if (index > 0)
                {
                    var parentId = id.Substring(0, index);
                    instance = getIntellectObject(parentType, parentId);
                }
            }
            if (instance != null)
            {
                return instance.FindFirstChild(type, id, false);
            }

            return null;
        }

        /// <summary>
        /// Releases the whole tree directly on the calling thread, not through Invoke, so it is not
        /// ordered with queued message handlers.
        /// </summary>
        public override void Release()
        {
            releaseRecursive(Tree);
        }

        private void releaseRecursive(IntellectObject intellectObject)
        {
            // Sibling subtrees are released in parallel. Parallel.ForEach returns only after all
            // of them finish, so a node is always released after its children.
            Parallel.ForEach(intellectObject.FindAllChildren<IntellectObject>(false), x => 
            {
                releaseRecursive(x);
            });
            intellectObject.Release();
        }

        //----------- SEND MSG -----------

        /// <summary>
        /// Отправка сообщения
        /// </summary>
        public void SendMessage(Msg msg)
        {
            MessageSender.SendMsg(ref msg);
        }

        /// <summary>
        /// Messages are sent in enumeration order; a null msgList throws before anything is sent.
        /// </summary>
        public void SendMessage(IEnumerable<Msg> msgList)
        {
            if (msgList == null)
            {
                throw new ArgumentNullException("msgList");
            }

            foreach (Msg msg in msgList)
            {
                SendMessage(msg);
            }
        }

        public void SendMessage(IntellectObject obj, string action, Dic parameters)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            var msg = CoreMessageHelper.CreateMessage(obj.IntellectType, obj.IntellectId, action, parameters);
            SendMessage(msg);
        }

        /// <summary>
        /// DateTime.MinValue means no timestamp and an empty param0 means no param0, so those keys
        /// are left out. Otherwise date is written as day-month-two-digit-year and time in 24-hour
        /// form, for example 14:07:09.
        /// </summary>
        public void SendMessage(IntellectObject obj, string action, string param0, DateTime dateTime)
        {
            var parameters = new Dic();
            if (String.IsNullOrEmpty(param0) == false)
            {
                parameters["param0"] = param0;
            }
            if (dateTime != DateTime.MinValue)
            {
                parameters["date"] = dateTime.ToString("dd-MM-yy");
                parameters["time"] = dateTime.ToString("HH:mm:ss");
            }
            SendMessage(obj, action, parameters);
        }

        public void SendMessage(IntellectObject obj, string action, string param0)
        {
            SendMessage(obj, action, param0, DateTime.MinValue);
        }

        public void SendMessage(IntellectObject device, string action, DateTime dateTime)
        {
            SendMessage(device, action, String.Empty, dateTime);
        }

        public void SendMessage(IntellectObject device, string action)
        {
            SendMessage(device, action, String.Empty, DateTime.MinValue);
        }

        /// <summary>
        /// The state is flattened with ToArray into a set-state message for the device's type and
        /// id.
        /// </summary>
        public void SendSetState(IntellectObject device, ObjectState state)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (state == null)
            {
                throw new ArgumentNullException("state");
            }

            var msg = CoreMessageHelper.GetSetStateMessage(device.IntellectType, device.IntellectId, state.ToArray());
            SendMessage(msg);
        }

        /// <summary>
        /// Only sends a create request to the core; the local tree changes only when an INIT for
        /// the object is handled in OnMessage.
        /// </summary>
        public void CreateObject(string type, string id, Dic parameters)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            Msg msg = CoreMessageHelper.GetCreateObjectMessage(type, id, parameters);

            SendMessage(msg);
        }

        public void UpdateObject(IntellectObject device, Dic parameters)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }
            if (parameters == null)
            {
                throw new ArgumentNullException("parameters");
            }

            Msg msg = CoreMessageHelper.GetUpdateObjectMessage(device.IntellectType, device.IntellectId, parameters);

            SendMessage(msg);
        }

        /// <summary>
        /// Only sends the request; local removal happens when a DELETE for the device is handled in
        /// OnMessage.
        /// </summary>
        public void DeleteObject(IntellectObject device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            Msg msg = CoreMessageHelper.GetDeleteObjectMessage(device.IntellectType, device.IntellectId);

            SendMessage(msg);
        }

        /// <summary>
        /// Appends the action to the chain under _lock, so actions run one at a time in the order
        /// Invoke was called. ContinueWith without options also runs after a faulted task, so an
        /// exception in one action does not stop later ones; it only faults the returned task.
        /// </summary>
        public Task Invoke(Action action)
        {
            lock (_lock)
            {
                _task = _task.ContinueWith((task) => 
                {
                    action.Invoke();
                });
                return _task;
            }
        }

        /// <summary>
        /// Same queuing for a function. The continuation is a Task&lt;T&gt;, which is why the cast
        /// back from the Task-typed field succeeds.
        /// </summary>
        public Task<T> Invoke<T>(Func<T> func)
        {
            lock (_lock)
            {
                _task = _task.ContinueWith((task) =>
                {
                    return func.Invoke();
                });
                return _task as Task<T>;
            }
        }
    }
}
