// Stands in for the serialization the Thrift compiler generates for the MA5G generic commands IDL (not in the tree):
// each struct's fields are its properties in declaration order, field ids from 1; a field with an __isset flag is
// written only when the flag is set. Encoding is done by the real Thrift runtime's protocol (sync over its async API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Thrift.Protocol;
using Thrift.Protocol.Entities;
using Thrift.Protocol.Utilities;

namespace MorphoLiteInterfaces
{
    public static class Wire
    {
        static readonly CancellationToken N = CancellationToken.None;
        public static T R<T>(ValueTask<T> t) { return t.GetAwaiter().GetResult(); }
        public static void R(Task t) { t.GetAwaiter().GetResult(); }

        public static TType TypeOf(Type t)
        {
            if (t == typeof(bool)) return TType.Bool;
            if (t == typeof(sbyte)) return TType.Byte;
            if (t == typeof(short)) return TType.I16;
            if (t == typeof(int) || t.IsEnum) return TType.I32;
            if (t == typeof(long)) return TType.I64;
            if (t == typeof(string) || t == typeof(byte[])) return TType.String;
            // A double, or any other non-generic type not named above, falls through to Struct in
            // this stub, whereas Thrift encodes doubles as TType.Double.
            if (!t.IsGenericType) return TType.Struct;
            var g = t.GetGenericTypeDefinition();
            return g == typeof(List<>) ? TType.List : g == typeof(Dictionary<,>) ? TType.Map : TType.Set;
        }

        static PropertyInfo[] props(Type t) { return t.GetProperties().OrderBy(p => p.MetadataToken).ToArray(); }

        static bool isset(object o, string name)
        {
            var f = o.GetType().GetField("__isset");
            var flag = f == null ? null : f.FieldType.GetField(name.ToLowerInvariant());
            return flag == null || (bool)flag.GetValue(f.GetValue(o));
        }

        public static void WriteFields(TProtocol p, string name, IEnumerable<Tuple<short, Type, object>> fields)
        {
            R(p.WriteStructBeginAsync(new TStruct(name), N));
            foreach (var f in fields.Where(f => f.Item3 != null))
            {
                R(p.WriteFieldBeginAsync(new TField(null, TypeOf(f.Item2), f.Item1), N));
                Write(p, f.Item2, f.Item3);
                R(p.WriteFieldEndAsync(N));
            }
            R(p.WriteFieldStopAsync(N));
            R(p.WriteStructEndAsync(N));
        }

        public static void Write(TProtocol p, Type t, object v)
        {
            var a = t.GetGenericArguments();
            switch (TypeOf(t))
            {
                case TType.Bool: R(p.WriteBoolAsync((bool)v, N)); break;
                case TType.Byte: R(p.WriteByteAsync((sbyte)v, N)); break;
                case TType.I16: R(p.WriteI16Async((short)v, N)); break;
                case TType.I32: R(p.WriteI32Async(Convert.ToInt32(v), N)); break;
                case TType.I64: R(p.WriteI64Async((long)v, N)); break;
                case TType.String:
                    if (v is byte[]) R(p.WriteBinaryAsync((byte[])v, N)); else R(p.WriteStringAsync((string)v, N));
                    break;
                case TType.List:
                case TType.Set:
                    var items = ((IEnumerable)v).Cast<object>().ToList();
                    if (TypeOf(t) == TType.List) R(p.WriteListBeginAsync(new TList(TypeOf(a[0]), items.Count), N));
                    else R(p.WriteSetBeginAsync(new TSet(TypeOf(a[0]), items.Count), N));
                    items.ForEach(x => Write(p, a[0], x));
                    R(TypeOf(t) == TType.List ? p.WriteListEndAsync(N) : p.WriteSetEndAsync(N));
                    break;
                case TType.Map:
                    var d = (IDictionary)v;
                    R(p.WriteMapBeginAsync(new TMap(TypeOf(a[0]), TypeOf(a[1]), d.Count), N));
                    foreach (DictionaryEntry e in d) { Write(p, a[0], e.Key); Write(p, a[1], e.Value); }
                    R(p.WriteMapEndAsync(N));
                    break;
                default:
                    WriteFields(p, t.Name, props(t).Select((f, i) => Tuple.Create((short)(i + 1), f.PropertyType, isset(v, f.Name) ? f.GetValue(v) : null)));
                    break;
            }
        }

        /// <summary>Reads a struct; typeOf gives each known field id's type, set takes its value.</summary>
        public static void ReadFields(TProtocol p, Func<short, Type> typeOf, Action<short, object> set)
        {
            R(p.ReadStructBeginAsync(N));
            for (var f = R(p.ReadFieldBeginAsync(N)); f.Type != TType.Stop; f = R(p.ReadFieldBeginAsync(N)))
            {
                var t = typeOf(f.ID);
                if (t != null && TypeOf(t) == f.Type) set(f.ID, Read(p, t));
                else R(TProtocolUtil.SkipAsync(p, f.Type, N));
                R(p.ReadFieldEndAsync(N));
            }
            R(p.ReadStructEndAsync(N));
        }

        public static object Read(TProtocol p, Type t)
        {
            var a = t.GetGenericArguments();
            switch (TypeOf(t))
            {
                case TType.Bool: return R(p.ReadBoolAsync(N));
                case TType.Byte: return R(p.ReadByteAsync(N));
                case TType.I16: return R(p.ReadI16Async(N));
                case TType.I32: var i = R(p.ReadI32Async(N)); return t.IsEnum ? Enum.ToObject(t, i) : i;
                case TType.I64: return R(p.ReadI64Async(N));
                case TType.String: return t == typeof(string) ? (object)R(p.ReadStringAsync(N)) : R(p.ReadBinaryAsync(N));
                case TType.List:
                case TType.Set:
                    var c = Activator.CreateInstance(t);
                    var add = t.GetMethod("Add");
                    var n = TypeOf(t) == TType.List ? R(p.ReadListBeginAsync(N)).Count : R(p.ReadSetBeginAsync(N)).Count;
                    for (var k = 0; k < n; k++) add.Invoke(c, new[] { Read(p, a[0]) });
                    R(TypeOf(t) == TType.List ? p.ReadListEndAsync(N) : p.ReadSetEndAsync(N));
                    return c;
                case TType.Map:
                    var d = (IDictionary)Activator.CreateInstance(t);
                    var m = R(p.ReadMapBeginAsync(N));
                    for (var k = 0; k < m.Count; k++) d[Read(p, a[0])] = Read(p, a[1]);
                    R(p.ReadMapEndAsync(N));
                    return d;
                default:
                    var o = Activator.CreateInstance(t);
                    var ps = props(t);
                    ReadFields(p, id => id > 0 && id <= ps.Length ? ps[id - 1].PropertyType : null, (id, v) => ps[id - 1].SetValue(o, v));
                    return o;
            }
        }
    }
}
