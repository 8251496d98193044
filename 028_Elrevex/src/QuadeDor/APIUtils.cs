/*
 * Wraps IElrevexSession calls for config types. Each generic method reads the server type name
 * from T's LNLTypeNameAttribute, queries the session with it, and turns the returned property maps
 * into T with Json.NET. The list readers page through GetInstancesAsync: they start with no page
 * number and follow the returned Page_number until the reported page total is reached, collecting
 * results along the way. A null reply at any session step makes a method return null (false for
 * delete) rather than throw. Several methods rethrow ElrevexOnGuard<Error> as
 * InvalidProgramException carrying the server's message. Methods that work by key also require
 * exactly one public property marked LNLKeyAttribute.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using ITV.Extensions;

using Elrevex;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using CfgObjects;

namespace QuadeDor
{
    internal static class APIUtils
    {
        internal static readonly string API_VERSION = "1.0";
        internal static readonly string APPLICATION_ID = "YOUR_APPLICATION_ID";

        /// <summary>
        /// Matches a message that starts with a source-file location such as "x.cpp(42): ", and
        /// captures the text after it as "descr".
        /// </summary>
        private static readonly Regex _apiInfoRegex = new Regex(@"^.+\.cpp\(\d+\): (?<descr>.+)$");

        /// <summary>
        /// Strips the location prefix, so "x.cpp(42): Access denied" becomes "Access denied". Text
        /// that doesn't match, and null or blank input, are returned unchanged.
        /// </summary>
        internal static string PrepareElrevexMessage(string source)
        { 
            if (string.IsNullOrWhiteSpace(source))
            {
                return source;
            }

            var match = _apiInfoRegex.Match(source);
            return match.Success ? match.Groups["descr"].Value : source;
        }
        
        /// <summary>
        /// Returns the type name together with the server's description of that type, or null when
        /// the session returns nothing.
        /// </summary>
        internal static async Task<Tuple<string, Elrevex.Type>> ReadTypeInfo<T>(IElrevexSession session)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Cfg objects without Elrevex Type Name!");
            }

            var typeInfoResponce = await session.GetTypeInfoAsync(typeNameAttr.ElrevexTypeName);
            if (typeInfoResponce == null)
            {
                return null;
            }

            return Tuple.Create(typeNameAttr.ElrevexTypeName, typeInfoResponce);
        }

        /// <summary>
        /// Fetches one instance by filtering on T's single key property. It returns null when the
        /// session replies null or finds no match, and throws when more than one instance matches.
        /// </summary>
        internal static async Task<T> ReadElementByID<T>(IElrevexSession session, int id)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Cfg object without Elrevex Type Name!");
            }

            // Only public instance properties are searched, so the key attribute has no effect on
            // a non-public property.
            List<PropertyInfo> keyProps = typeof(T)
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetCustomAttribute<LNLKeyAttribute>() != null)
                .ToList();
            if (keyProps.Count != 1)
            {
                throw new InvalidOperationException("Delete object without (or multiple) primary key");
            }

            try
            {
                // The filter is built from the key property's name and the id, for example a key
                // property named ID with id 5 gives "ID = 5".
                var instancesResponce = await session.GetInstancesAsync(typeNameAttr.ElrevexTypeName, $"{keyProps.First().Name} = {id}");
                if (instancesResponce == null)
                {
                    return null;
                }

                if (instancesResponce.Item_list.Count > 1)
                {
                    // This InvalidOperationException is not an ElrevexOnGuard<Error>, so it passes
                    // the catch below unchanged.
                    throw new InvalidOperationException($"ReadElementByID: of {typeNameAttr.ElrevexTypeName} has more than 1 instances with ID {id}");
                }
                if (instancesResponce.Item_list.Count == 0)
                {
                    return null;
                }

                var obj = instancesResponce.Item_list.First().Property_value_map as JObject;
                // The item's property map is converted into T through its JSON property bindings.
                return obj.ToObject(typeof(T)) as T;
            }
            catch (ElrevexOnGuard<Error> ex)
            {
                throw new InvalidProgramException($"{typeNameAttr.ElrevexTypeName} reading error: {ex.Result.Error1.Message}");
            }
        }

        internal static async Task<int?> ReadElementsCount(IElrevexSession session, string typeName)
        {
            var countResponce = await session.GetInstancesCountAsync(typeName);

            // A null reply yields null. Otherwise Total_items is passed through, and it may itself
            // be null.
            return countResponce == null ? default(int?) : countResponce.Total_items;
        }

        /// <summary>
        /// Collects the raw property maps of every instance of a type, untyped. The count call only
        /// acts as a precondition: a null count or a missing total returns null before any page is
        /// read.
        /// </summary>
        internal static async Task<List<JObject>> DebugElements(IElrevexSession session, string typeName)
        {
            var countResponce = await session.GetInstancesCountAsync(typeName);
            if ((countResponce == null) || (!countResponce.Total_items.HasValue))
            {
                return null;
            }

            try
            {
                var sw = new Stopwatch();
                var result = new List<JObject>();
                // Starts with a null page number, so the first request lets the server choose the
                // starting page. Each later request asks for the returned page number plus one.
                int? pageNumber = null;
                while (true)
                {
                    sw.Start();
                    var instancesResponce = await session.GetInstancesAsync(typeName, null, pageNumber);
                    if (instancesResponce == null)
                    {
                        return null;
                    }

                    result.AddRange(instancesResponce.Item_list.Select(l => l.Property_value_map).Cast<JObject>());

                    var totalPages = instancesResponce.Total_pages;
                    var pageNum = instancesResponce.Page_number.Value;
                    // Paging stops when the server gives no page total, a single page, or the last
                    // page. With 3 pages, it requests null, then 2, then 3, and 3 >= 3 ends the
                    // loop.
                    if ((totalPages == null) || (totalPages == 1) || (pageNum >= totalPages))
                    {
                        return result;
                    }

                    pageNumber = pageNum + 1;
                }
            }
            catch (ElrevexOnGuard<Error> ex)
            {
                throw new InvalidProgramException($"{typeName} reading error: {ex.Result.Error1.Message}");
            }
        }

        /// <summary>
        /// Typed counterpart of DebugElements. The optional filter is sent with every page request,
        /// and echo, when given, receives a start line and periodic progress messages.
        /// </summary>
        internal static async Task<List<T>> ReadElements<T>(IElrevexSession session, Action<string> echo, string filter = null)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Cfg objects without Elrevex Type Name!");
            }

            // This count call sits outside the try, so an ElrevexOnGuard<Error> raised here
            // reaches the caller untranslated.
            var countResponce = await session.GetInstancesCountAsync(typeNameAttr.ElrevexTypeName);
            if ((countResponce == null) || !countResponce.Total_items.HasValue)
            {
                return null;
            }

            echo?.Invoke($"Reading of '{typeNameAttr.ElrevexTypeName}'. Total: {countResponce.Total_items.Value}");

            try
            {
                var sw = new Stopwatch();

                int? pageNumber = null;
                var instances = new List<T>();
                while (true)
                {
                    // Start has no effect on a stopwatch that is already running, so the elapsed
                    // time keeps growing across pages until the progress message restarts it.
                    sw.Start();
                    var instancesResponce = await session.GetInstancesAsync(typeNameAttr.ElrevexTypeName, filter, pageNumber);
                    if (instancesResponce == null)
                    {
                        return null;
                    }

                    // Progress is reported at most once per roughly five seconds of paging, not
                    // once per page.
                    if ((echo != null) && (sw.ElapsedMilliseconds >= 5000))
                    {
                        echo($"Reading of '{typeNameAttr.ElrevexTypeName}'. Items left: {countResponce.Total_items.Value - instances.Count}");
                        sw.Restart();
                    }

                    // Each property map is converted to T. A map that cannot be converted to T
                    // adds a null entry, because of the as cast.
                    instances.AddRange(instancesResponce.Item_list
                        .Select(l => l.Property_value_map)
                        .Cast<JObject>()
                        .Select(jo => jo.ToObject(typeof(T)) as T));

                    var totalPages = instancesResponce.Total_pages;
                    var pageNum = instancesResponce.Page_number.Value;
                    if ((totalPages == null) || (totalPages == 1) || (pageNum >= totalPages))
                    {
                        // Before returning, every collected instance is traced with its name, ID
                        // and parent ID.
                        foreach (var instance in instances)
                        {
                            Trace.WriteLine($"lnl config: {typeNameAttr}: {instance.ElrevexName}[{instance.ElrevexID}/{instance.ElrevexParentID}]");
                        }

                        return instances;
                    }

                    pageNumber = pageNum + 1;
                }
            }
            catch (ElrevexOnGuard<Error> ex)
            {
                throw new InvalidProgramException($"{typeNameAttr.ElrevexTypeName} reading error: {ex.Result.Error1.Message}");
            }
        }

        /// <summary>
        /// Creates an instance from the given property map and returns the server's copy of the new
        /// instance as T, or null if the session replies null.
        /// </summary>
        internal static async Task<T> AddInstanceAsync<T>(IElrevexSession session, JObject propValueMap)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Add object without Elrevex Type Name!");
            }

            try
            {
                var instanceResponce = await session.AddInstanceAsync(typeNameAttr.ElrevexTypeName, propValueMap);
                if (instanceResponce == null)
                {
                    return null;
                }

                var obj = instanceResponce.Property_value_map as JObject;
                return obj.ToObject(typeof(T)) as T;
            }
            catch (ElrevexOnGuard<Error> ex)
            {
                throw new InvalidProgramException($"{typeNameAttr.ElrevexTypeName} adding error: {ex.Result.Error1.Message}");
            }
        }

        /// <summary>
        /// Sends changed properties and returns the server's resulting instance as T. There is no
        /// try here, so ElrevexOnGuard&lt;Error&gt; reaches the caller as it is.
        /// </summary>
        internal static async Task<T> ModifyInstanceAsync<T>(IElrevexSession session, JObject propValueMap)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Add object without Elrevex Type Name!");
            }

            var instanceResponce = await session.ModifyInstanceAsync(typeNameAttr.ElrevexTypeName, propValueMap);
            if (instanceResponce == null)
            {
                return null;
            }

            var result = instanceResponce.Property_value_map as JObject;
            return result.ToObject(typeof(T)) as T;
        }

        /// <summary>
        /// Deletes by the name of T's single key property and the id. The result is true for any
        /// non-null reply and false for a null one.
        /// </summary>
        internal static async Task<bool> DeleteInstanceAsync<T>(IElrevexSession session, int id)
            where T : LNLBaseCfg
        {
            var typeNameAttr = typeof(T).GetCustomAttribute<LNLTypeNameAttribute>();
            if (typeNameAttr == null)
            {
                throw new InvalidOperationException("Delete object without Elrevex Type Name!");
            }

            List<PropertyInfo> keyProps = typeof(T)
                .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetCustomAttribute<LNLKeyAttribute>() != null)
                .ToList();
            if (keyProps.Count != 1)
            {
                throw new InvalidOperationException("Delete object without (or multiple) primary key");
            }

            var deleteResponce = await session.DeleteInstanceAsync(typeNameAttr.ElrevexTypeName, keyProps.First().Name, id);
            return deleteResponce != null;
        }
    }
}
