/*
 * Declares the asynchronous calls a session offers against the remote system. Callers can count,
 * page, add, modify and delete instances of a named type, run a named method on a type, change an
 * access level by its id, and read type information and cardholder settings. Each call returns a
 * Task that callers await.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace QuadeDor
{
    interface IElrevexSession
    {
        Task<Elrevex.Response9> GetInstancesCountAsync(string typeName);
        Task<Elrevex.PagedInstances> GetInstancesAsync(string typeName, string filter, int? pageNumber = null);
        Task<Elrevex.ExecuteMethodResults> ExecuteMethodAsync(string typeName, string methodName, dynamic props, dynamic prms = null);
        Task<Elrevex.SharedResponseDefinition> ModifyLevelAsync(int levelId, Elrevex.AccessLevel levelData);
        Task<Elrevex.Instance> AddInstanceAsync(string typeName, JObject propValueMap);
        Task<Elrevex.Instance> ModifyInstanceAsync(string typeName, JObject propValueMap);
        Task<Elrevex.SharedResponseDefinition> DeleteInstanceAsync(string typeName, string keyName, dynamic keyValue);
        Task<Elrevex.Type> GetTypeInfoAsync(string typeName);
        Task<Elrevex.CardholderOptions> GetCardholderSettingsAsync();

    }
}
