/*
 * Names four sync states, Applied, Add, Update and Remove, in a plain enum whose values count up
 * from zero.
 */
using ITV.Log;
using SharpHandlers;
using SharpUtils;
using ITV.Misc;
using System.Xml.Serialization;
using System.Data.SQLite;
using System.Data.Entity;
using SQLite.CodeFirst;

namespace QuadeDor.DBContext
{
    internal enum SyncStates
    {
        Applied,
        Add,
        Update,
        Remove,
    }
}
