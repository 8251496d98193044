/*
 * Keeps one named value under the Sphinx subkey of the Intellect registry key, creating the key,
 * and a default of -1 for the value, when either is missing. Only the instance named LastID also
 * caches the last processed event number, which UpdateLastEventNum raises and writes through.
 */
using System;
using System.Diagnostics;
using ITV.Misc;
using Microsoft.Win32;

namespace QuadeDor
{
    class SphinxRegistry
    {
        internal const string LastID = "LastID";
        internal const string GUEST_DEPARTMENT = "GuestDepartment";
        internal const string ACCESS_IN_ON_OPEN_IN = "AccessOpenIn";

        private string _id;
        private RegistryKey _sphinxKey;
        private int _lastEventNum;

        internal string Value
        {
            get
            {
                return _sphinxKey.GetValue(_id).ToString();
            }
            set
            {
                _sphinxKey.SetValue(_id, value);
            }
        }

        internal int LastEventNum { get { return _lastEventNum; } }
        
        internal SphinxRegistry(string id)
        {
            _id = id;
            Refresh(); 
        }

        internal void UpdateLastEventNum(int value)
        {
            // Instances with any other name ignore updates.
            if (_id != LastID)
                return;

            lock(this)
                if (value == -1 || value > _lastEventNum)
                {
                    _lastEventNum = value;
                    _sphinxKey.SetValue(_id, value);
                }
        }

        internal void Refresh()
        {
            const string registryKeyPath = @"Sphinx";
            try
            {
                _sphinxKey = Registry.LocalMachine.CreateSubKey(ITVRegInfo.ITVRegKey + "\\" + registryKeyPath);

                if (_sphinxKey.GetValue(_id) == null)
                    _sphinxKey.SetValue(_id, -1);
                // Instances other than LastID keep -1 as their cached number.
                _lastEventNum = (_id == LastID) ? (int)_sphinxKey.GetValue(_id, -1) : -1;
            }
            catch (Exception)
            {
                // Registry errors are only traced, and the fields keep their previous values.
                Trace.WriteLine("sphinx dbg: access to the registry denied");
            }
        }
    }
}
