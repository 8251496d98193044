// Stand-in for the AEOS SOAP web service (AeosWebServiceType at /aeosws): a WCF service host that takes every
// message through one operation, finds the called operation by the body element, and answers the operations the
// driver calls from a small in-memory store.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using JalmeMex.run;

namespace AeosServer
{
    [ServiceContract(Namespace = "http://www.obrovan.com/aeosws")]
    public interface IAnyMessage
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Process(Message request);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class Soap : IAnyMessage
    {
        private readonly Store _store;
        // body element name -> (request type, response type)
        private readonly Dictionary<string, Tuple<Type, Type>> _ops = new Dictionary<string, Tuple<Type, Type>>();

        public Soap(Store store)
        {
            _store = store;
            foreach (var m in typeof(AeosWebServiceType).GetMethods().Where(m => !m.Name.EndsWith("Async")))
            {
                var req = m.GetParameters()[0].ParameterType;
                _ops[req.GetFields()[0].Name] = Tuple.Create(req, m.ReturnType);
            }
        }

        public Message Process(Message request)
        {
            var buffer = request.CreateBufferedCopy(int.MaxValue);
            string element;
            using (var r = buffer.CreateMessage().GetReaderAtBodyContents()) { r.MoveToContent(); element = r.LocalName; }
            if (!_ops.TryGetValue(element, out var op))
                throw new FaultException("Unknown request " + element);
            var fmt = new XmlSerializerFormatAttribute();
            var inMsg = TypedMessageConverter.Create(op.Item1, "", fmt).FromMessage(buffer.CreateMessage());
            object result = _store.Handle(op.Item1.Name, op.Item1.GetFields()[0].GetValue(inMsg));
            var outMsg = Activator.CreateInstance(op.Item2);
            var field = op.Item2.GetFields()[0];
            if (field.FieldType.IsArray && result is System.Collections.IList list)
            {
                var typed = Array.CreateInstance(field.FieldType.GetElementType(), list.Count);
                list.CopyTo(typed, 0);
                result = typed;
            }
            field.SetValue(outMsg, result);
            return TypedMessageConverter.Create(op.Item2, "*", fmt).ToMessage(outMsg, request.Version);
        }
    }
}
