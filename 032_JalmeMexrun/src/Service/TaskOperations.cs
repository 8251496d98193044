// Mono's WCF client knows no task-based operations: it takes each XAsync method of AeosWebServiceType as an
// operation of its own (wrapped, data-contract formatted, a Task as the reply body). This endpoint behavior,
// named in App.config, gives such an operation the formatter of its synchronous twin X and hands the reply back
// as a finished Task. Under .NET, where XAsync and X are one operation, it finds nothing to change.
using System;
using System.Configuration;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace JalmeMex.run
{
    public class TaskOperationsElement : BehaviorExtensionElement
    {
        public override Type BehaviorType => typeof(TaskOperations);
        protected override object CreateBehavior() => new TaskOperations();
    }

    public class TaskOperations : IEndpointBehavior
    {
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime)
        {
            foreach (var op in runtime.Operations.Where(o => o.Name.EndsWith("Async")).ToList())
            {
                string name = op.Name.Substring(0, op.Name.Length - 5);
                var twin = endpoint.Contract.Operations.Find(name);
                if (twin != null && runtime.Operations.Contains(name))
                    op.Formatter = new TaskFormatter(runtime.Operations[name].Formatter, twin.Messages[1].MessageType);
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }

        private class TaskFormatter : IClientMessageFormatter
        {
            private readonly IClientMessageFormatter _inner;
            private readonly System.Reflection.MethodInfo _fromResult;

            public TaskFormatter(IClientMessageFormatter inner, Type replyType)
            {
                _inner = inner;
                _fromResult = typeof(Task).GetMethod("FromResult").MakeGenericMethod(replyType);
            }

            public Message SerializeRequest(MessageVersion version, object[] parameters) => _inner.SerializeRequest(version, parameters);

            public object DeserializeReply(Message message, object[] parameters) =>
                _fromResult.Invoke(null, new[] { _inner.DeserializeReply(message, parameters) });
        }
    }
}
