/*
 * Holds one audit trail event read from an XML node whose child elements carry the event id, time,
 * operation, exit flag, door and subject. Values enter only through Parse, which the node
 * constructor calls. The parameterless constructor leaves every field at its default.
 */
using System;
using System.Xml;

namespace Salto.Run.Types
{
	public class SaltoDBAuditTrail
	{
		public const string TAG_EVENT_ID = "EventID";
		public const string TAG_EVENT_DATE = "EventDateTime";
		public const string TAG_OPERATION = "Operation";
		public const string TAG_IS_EXIT = "IsExit";
		public const string TAG_DOOR_ID = "DoorID";
		public const string TAG_SUBJECT_TYPE = "SubjectType";
		public const string TAG_SUBJECT_ID = "SubjectID";

		private int _eventID;
		public int EventID
		{
			get { return _eventID; }
		}

		private DateTime _eventDateTime;
		public DateTime EventDateTime
		{
			get { return _eventDateTime; }
		}

		private int _operation;
		public int OperationCode
		{
			get { return _operation; }
		}
		/// <summary>
		/// Casts the raw code to EventType without checking, so a code with no matching member
		/// still comes back as that number.
		/// </summary>
		public EventType Operation
		{
			get { return (EventType)_operation; }
		}

		private IsExitDesc _isExit;
		public IsExitDesc IsExit
		{
			get { return _isExit; }
		}

		private string _doorID;
		public string DoorID
		{
			get { return _doorID; }
		}

		private AuditSubjectType _subjectType;
		public AuditSubjectType SubjectType
		{
			get { return _subjectType; }
		}

		private string _subjectID;
		public string SubjectID
		{
			get { return _subjectID; }
		}

		public SaltoDBAuditTrail()
		{
		}

		public SaltoDBAuditTrail(System.Xml.XmlNode node)
		{
			Parse(node);
		}

		public void Parse(System.Xml.XmlNode node)
		{
			// Child elements are matched by exact name. Unknown names are skipped, and absent ones
			// leave their field unchanged. Numeric tags go through int.Parse, so non-numeric text
			// throws a FormatException and stops parsing partway.
			foreach (XmlNode n in node.ChildNodes)
			{
				switch (n.Name)
				{
					case TAG_EVENT_ID:
						_eventID = int.Parse(n.InnerText);
						break;
					case TAG_EVENT_DATE:
						_eventDateTime = new SaltoDateTime(n.InnerText).DateTime;
						break;
					case TAG_DOOR_ID:
						_doorID = n.InnerText;
						break;
					case TAG_IS_EXIT:
						_isExit = (IsExitDesc)(int.Parse(n.InnerText));
						break;
					case TAG_OPERATION:
						_operation = int.Parse(n.InnerText);
						break;
					case TAG_SUBJECT_ID:
						_subjectID = n.InnerText;
						break;
					case TAG_SUBJECT_TYPE:
						_subjectType = (AuditSubjectType)int.Parse(n.InnerText);
						break;
				}
			}
		}
	}
}
