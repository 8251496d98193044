using System;
using System.Collections.Generic;

namespace TorlaRel
{
    /// <summary>
    /// Each dictionary maps a numeric IO event or output id to its display name.
    /// </summary>
    public interface IIOConfig
    {
        Dictionary<int, string> GetIOEventsDictionary();
        Dictionary<int, string> GetIOOutsDictionary();
        bool hasIODevice();
        bool hasIOLevel();
    }

    /// <summary>
    /// Diagnostics device for able in quadedor
    /// </summary>
    public interface IDiagnostics
    {
        /// <summary>
        /// Name of param with id
        /// </summary>
        string ParamName(UInt32 id);

        /// <summary>
        /// Get param value list for identify param id.
        /// Each entry is a pair of parameter type and parameter name.
        /// </summary>
        List<Tuple<int, string>> ParamValues(int id);
    }
}
