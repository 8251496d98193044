/*
 * Identifier, fixed after construction, that is encoded as a record of its qualifier number (1)
 * and content string (2); for example, PIN is sent as 4.
 */
using System;

namespace Valnotra.ValnotraRun.Objects.ProtocolDataTypes
{
	internal class identifier_t
	{
		internal readonly QualifType _qualif;
		internal readonly string _content;

		internal identifier_t(QualifType qualif, string content)
		{
			_qualif = qualif;
			_content = content;
		}

		internal UslRecord ToUslRecord()
		{
			UslRecord record = new UslRecord();
			record.AddUint(1, Convert.ToUInt32(_qualif));
			record.AddString(2, _content);
			return record;
		}

		internal enum QualifType
		{
			UNUM = 1,
			PIN = 4,
			KEYBENTRYCODE = 5
		}
	}
}
