/*
 * Carries one SHIP command: its name, its Params XML node and a receive timeout that starts at 0.
 */
using System;
using System.Xml;
using Salto.Run;

namespace Salto.Run.Types
{
	public class CommandArgs : EventArgs
	{
        private int _receiveTimeout = 0;
		

		/// <summary>
		/// Имя команды
		/// </summary>
        private string _cmdName;
		public string CmdName
		{
            get { return _cmdName; }
		}

		/// <summary>
		/// Параметры команды
		/// </summary>
		private XmlNode _cmdParam;
		public XmlNode CmdParam
		{
            get { return _cmdParam; }
		}

        public int ReceiveTimeout
        {
            get { return _receiveTimeout; }
            set { _receiveTimeout = value; }
        }

		public CommandArgs(string name, XmlNode param)
		{
			_cmdName = name;
			_cmdParam = param;
		}

		public CommandArgs()
		{
			// SHIP.ParseMessage returns this empty name with an empty Params element when the text
			// is not valid XML.
			_cmdName = string.Empty;
			_cmdParam = SHIP.CreateNewParamNode();
		}
	}
}
