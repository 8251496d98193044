// Stands in for the host UI's connection to the core (PersonExtentions.ICoreConnector). Events and reactions go
// out as Msg lines ("event TYPE|ID|ACTION|..", "react ..") from the reader the extension runs for; "msg" lines
// typed in come back as core messages; "obj" lines fill the core's object base that tree requests are answered from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ITV.Misc;
using PersonExtentions;

namespace PluginHost
{
    public class CoreConnector : ICoreConnector
    {
        private readonly TextWriter _out;
        private readonly List<string[]> _objects = new List<string[]>(); // type, guid, parent guid, name

        public CoreConnector(TextWriter output) { _out = output; }

        public event EventHandler<CoreMessageArgs> OnCoreMessage;
        public event EventHandler<ObjectsTreeArgs> OnObjectsTree;
        public string ReaderCoreType { get; set; }
        public string ReaderCoreId { get; set; }

        public void NotifyEvent(string action, string name = null, object value = null) { Send("event", action, name, value); }
        public void DoReact(string action, string name = null, object value = null) { Send("react", action, name, value); }

        private void Send(string kind, string action, string name, object value)
        {
            Msg msg = new Msg(ReaderCoreType ?? "", ReaderCoreId ?? "", action);
            if (name != null) msg.SetParam(name, value);
            _out.WriteLine(kind + " " + msg);
        }

        /// <summary>Answers from another thread, as the core does: the objects of the type with all below them.</summary>
        public bool TryMakeTreeRequestAsync(string objectType)
        {
            _out.WriteLine("tree " + objectType);
            Task.Run(() => OnObjectsTree?.Invoke(this,
                new ObjectsTreeArgs { Tree = new ObjectsTree { Success = true, RootLevel = Level(o => o[0] == objectType) } }));
            return true;
        }

        private TreeElement[] Level(Func<string[], bool> pick)
        {
            lock (_objects)
                return _objects.Where(pick).Select(o => new TreeElement
                {
                    ObjectType = o[0], ObjectGuid = Guid.Parse(o[1]), ObjectName = o[3], Children = Level(c => c[2] == o[1])
                }).ToArray();
        }

        /// <summary>"TYPE GUID PARENT_GUID NAME" (parent "-" for none).</summary>
        public void AddObject(string line)
        {
            string[] o = line.Split(new[] { ' ' }, 4);
            lock (_objects) _objects.Add(o);
        }

        public void CoreMessage(string text) { OnCoreMessage?.Invoke(this, new CoreMessageArgs { Event = new Msg(text) }); }
    }
}
