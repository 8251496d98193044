/*
 * Loads, once per process, a table from velocity_system_events.xml in the startup folder mapping
 * each Text element's Guid to the Number codes under it, and answers which Guid an event code
 * belongs to.
 */
namespace Velocity.Run;

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Windows.Forms;

internal class SystemTransactions
{
    private static SystemTransactions _instance;

    private readonly Dictionary<string, List<int>> _events = new Dictionary<string, List<int>>();

    private SystemTransactions()
    {
        try
        {
            var file = XDocument.Load(Path.Combine(Application.StartupPath, "velocity_system_events.xml"));
            var root = file.Element("SystemEvents");
            // A duplicate Guid makes Add throw; the catch logs it and keeps entries already read,
            // and a missing file leaves the table empty so every lookup returns null.
            foreach (var subelement in root.Elements("Text"))
            {
                var name = subelement.Attribute("Guid").Value.ToString();
                this._events.Add(name, new List<int>());
                foreach (var element in subelement.Elements("Number"))
                {
                    this._events[name].Add(int.Parse(element.Value.ToString()));
                }
            }
        }
        catch (Exception ex)
        {
            Program.Log.FatalFormat("Can't load SystemTransactions. Exception: {0}", ex.ToString());
        }
    }

    internal static SystemTransactions Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SystemTransactions();
            }

            return _instance;
        }
    }

    internal string GetEventNameByCode(int code)
    {
        // Returns the first Guid the enumeration reaches whose list holds the code, or null.
        foreach (KeyValuePair<string, List<int>> pair in _events)
        {
            if (pair.Value.Contains(code))
            {
                return pair.Key;
            }
        }

        return null;
    }
}
