/*
 * Mirrors configuration database rows into a tree of nodes and builds the matching database side
 * for synchronization. A SymelorAPITreeBase node deserializes its row from the api_info parameter
 * on init and again on every parameter change. SymelorSyncElement nests the database Elements by
 * dotted DeviceAddress prefix. For each element it gives the parameters its node should carry,
 * with the row re-serialized as JSON, a name, and a test that matches an existing node by api_id,
 * or by core type for the root. SymelorRegistry keeps one token string per root id under a
 * current-user registry key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;
using Microsoft.Win32;
using Newtonsoft.Json;
using SharpUtils;
using SharpUtils.Synchronization;

namespace QuadeDor.Objects
{
    /// <summary>A node of the VELRENO object tree.</summary>
    internal abstract class SymelorTreeBase : TreeBase
    {
        protected SymelorTreeBase(string id, CreateChildDelegate childFactory) : base(id, childFactory) { }
        protected SymelorTreeBase(Msg message) : base(message) { }
    }

    /// <summary>A node mirroring one configuration database row, carried as JSON in its api_info parameter.</summary>
    internal class SymelorAPITreeBase<T> : SymelorTreeBase where T : DBObjects.DBObject
    {
        internal T DBObject { get; private set; }

        internal SymelorAPITreeBase(Msg message) : base(message) { }

        protected override void onInit(Msg message) { readDBObject(); }
        protected override void onSetParams(Msg oldParams) { readDBObject(); }

        /// <summary>
        /// A missing or empty api_info leaves DBObject null instead of failing, while malformed
        /// JSON throws from the deserializer.
        /// </summary>
        private void readDBObject()
        {
            string info = ItvParams.GetParam(Notices.Params.API_INFO);
            DBObject = string.IsNullOrEmpty(info) ? null : JsonConvert.DeserializeObject<T>(info);
        }
    }

    internal class RegUnit : SymelorAPITreeBase<DBObjects.RegistrationUnit>
    {
        internal RegUnit(Msg message) : base(message) { }
        internal string ApiName => ItvParams.GetParam(Notices.Params.API_NAME);
    }

    /// <summary>A database-side element of the sync.</summary>
    internal abstract class Element
    {
        internal abstract string CoreType { get; }
    }

    internal sealed class RootElement : Element
    {
        internal override string CoreType => Notices.Objects.ROOT;
    }

    internal sealed class APIElement : Element
    {
        private readonly string _coreType;
        internal readonly DBObjects.DBObject DBObject;
        internal readonly string DevType;

        internal APIElement(DBObjects.DBObject dbObject, string devType, string coreType)
        {
            DBObject = dbObject;
            DevType = devType;
            _coreType = coreType;
        }

        internal override string CoreType => _coreType;
        /// <summary>
        /// A null DeviceAddress reads as empty, so parentOf never picks such an element as a parent
        /// and it nests under the root.
        /// </summary>
        internal string Address => DBObject.DeviceAddress ?? string.Empty;
    }

    /// <summary>
    /// The database elements as a tree: an element sits under the element whose DeviceAddress is the longest
    /// dotted prefix of its own ("1.2" under "1"); elements without one sit under the root.
    /// </summary>
    internal sealed class SymelorSyncElement : ISyncObject<SymelorTreeBase, Element>
    {
        private readonly List<SymelorSyncElement> _children;

        internal SymelorSyncElement(Element element, IEnumerable<Element> elements)
        {
            SyncElement = element;
            var all = elements.OfType<APIElement>().ToList();
            // The whole list is rescanned at every level, and an element becomes a child here when
            // its nearest parent is this element. For the root, element as APIElement is null, so
            // elements with no parent gather under it.
            _children = all.Where(e => parentOf(e, all) == element as APIElement).Select(e => new SymelorSyncElement(e, all)).ToList();
        }

        private static APIElement parentOf(APIElement e, List<APIElement> all)
        {
            // The added dot keeps "1" from parenting "10.2". Ordering by length picks the nearest
            // prefix: "1.2.3" has candidates "1" and "1.2" and gets "1.2". Two elements sharing
            // address "1" are siblings, since "1" does not start with "1.".
            return all.Where(p => p != e && p.Address.Length > 0 && e.Address.StartsWith(p.Address + "."))
                .OrderByDescending(p => p.Address.Length).FirstOrDefault();
        }

        public string CoreType => SyncElement.CoreType;
        public Element SyncElement { get; }
        public IEnumerable<ISyncObject<SymelorTreeBase, Element>> Children => _children;

        public IReadOnlyDictionary<string, object> GetProps(PropModes propMode)
        {
            var e = SyncElement as APIElement;
            // The root element carries no parameters.
            if (e == null) return new Dictionary<string, object>();
            return new Dictionary<string, object>
            {
                { Notices.Params.API_ID, e.DBObject.ID },
                { Notices.Params.API_ADDR, e.Address },
                { Notices.Params.API_NAME, e.DBObject.Name ?? string.Empty },
                { Notices.Params.API_FUNC, e.DevType ?? string.Empty },
                { Notices.Params.API_INFO, JsonConvert.SerializeObject(e.DBObject) }
            };
        }

        public bool LogicEquals(SymelorTreeBase obj)
        {
            var e = SyncElement as APIElement;
            // The root matches any node of the same core type, and every other element matches by
            // comparing the node's api_id text with DBObject.ID.ToString().
            return e == null ? obj.CoreType == CoreType : obj.ItvParams.GetParam(Notices.Params.API_ID) == e.DBObject.ID.ToString();
        }

        public string CreateName(string id)
        {
            var e = SyncElement as APIElement;
            // The root keeps the given id as its name, and other elements are named by their row's
            // ToString().
            return e == null ? id : e.DBObject.ToString();
        }

        public string GetMarker() { return null; }

        public IReadOnlyDictionary<string, object> GetDeferredProps(PropModes propMode, Func<Element, Tuple<string, string>> objToTypeIdFunc)
        {
            return new Dictionary<string, object>();
        }
    }
}

namespace velreno.Utils
{
    using Microsoft.Win32;

    /// <summary>The last Open API token of each root, kept between runs.</summary>
    internal static class SymelorRegistry
    {
        private const string KEY = @"Software\QuadeDor\velreno";

        /// <summary>
        /// Returns null when the key or the value is absent, or when the stored value is not a
        /// string.
        /// </summary>
        internal static string GetLastTokenIdentifier(string rootId)
        {
            using (var key = Registry.CurrentUser.OpenSubKey(KEY))
                return key?.GetValue("token_" + rootId) as string;
        }

        internal static void SetLastTokenIdentifier(string rootId, string token)
        {
            // CreateSubKey opens the key or creates it. A null token is stored as an empty string,
            // so a later read returns "" rather than null.
            using (var key = Registry.CurrentUser.CreateSubKey(KEY))
                key.SetValue("token_" + rootId, token ?? string.Empty);
        }
    }
}
