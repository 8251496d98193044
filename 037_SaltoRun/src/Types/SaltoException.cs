/*
 * Represents an error reply as an Exception element with a numeric code and a message. Parse reads
 * it from XML, and GetXmlNode writes it back. IsException tells whether an answer's parameter node
 * is such an element.
 */
using System;
using System.Security;
using System.Xml;

namespace Salto.Run.Types
{
	public class SaltoException : ISALTOType
	{
		#region Consts

		public const string NODE_NAME = "Exception";

		private const string TAG_CODE = "Code";
		private const string TAG_MSG = "Message";

		#endregion

		#region Init

		public SaltoException()
		{
		}

		public SaltoException(XmlNode node)
		{
			Parse(node);
		}

		#endregion

		public XmlNode GetXmlNode(XmlDocument xmlDoc)
		{
			XmlNode node = xmlDoc.CreateElement(NODE_NAME);
			// The message is escaped before it is set as InnerXml, so characters such as < or & do
			// not break the markup. The code is an integer and needs no escaping.
			node.InnerXml = string.Format("<{0}>{1}</{0}><{2}>{3}</{2}>", TAG_CODE, Code, TAG_MSG, SecurityElement.Escape(Message));
			return node;
		}

		#region Fields

		private int _code;
		public int Code
		{
			get { return _code; }
			set { _code = value; }
		}

		/// <summary>
		/// Casts between the integer code and ExceptionDescriptor without any range check.
		/// </summary>
		public ExceptionDescriptor CodeDesc
		{
			get { return (ExceptionDescriptor)_code; }
			set { _code = (int)value; }
		}

		private string _message;
		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		#endregion

		#region ISALTOType Members
		public void Parse(System.Xml.XmlNode node)
		{
			foreach (XmlNode n in node.ChildNodes)
			{
				if (n.Name == TAG_CODE)
				{
					// A code that does not parse leaves _code at 0, because TryParse sets its out
					// argument to zero on failure.
					int.TryParse(n.InnerText, out _code);
				}
				else if (n.Name == TAG_MSG)
				{
					_message = n.InnerText;
				}
			}
		}

		#endregion

		#region Static

		public static bool IsException(CommandArgs answer)
		{
			return answer.CmdParam.Name == NODE_NAME;
		}

		#endregion

		public override string ToString()
		{
			return string.Format("Code: {0} Desc: {1} Message:{2}", _code, CodeDesc.ToString(), _message);
		}
	}
}
