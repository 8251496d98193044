/*
 * List view row for one QuadeDor register operation. The first column shows the operation's Index,
 * and the second shows a localized description that getDescription builds from the operation's
 * concrete type and settings. The item keeps the operation it shows, and Update replaces it and
 * refreshes both columns.
 */
using System;
using System.Windows.Forms;
using static PropWrapper.WrapperUtils;

namespace PropWrapper
{
	sealed class OperationListItem : ListViewItem
	{
		internal QuadeDor.RegisterSettingsBase.Operation Operation { get; private set; }

		private static string getDescription(QuadeDor.RegisterSettingsBase.Operation operation)
		{
			// Type checks pick the format; a bit-mask mode other than Or, And or Xor shows "***",
			// and any other operation type throws InvalidOperationException.
			if (operation is QuadeDor.RegisterSettingsBase.ShiftOperation)
			{
				var op = operation as QuadeDor.RegisterSettingsBase.ShiftOperation;
				// The shift direction text is lower-cased to fit inside the format string and is
				// followed by the shift count.
				return String.Format(Properties.Resources.CWC_SHIFT_INFO_FMT, WrapperUtils.GetShiftDirDescription(op.Direction).ToLower(), op.Count);
			}
			else if (operation is QuadeDor.RegisterSettingsBase.ReverseOperation)
			{
				var op = operation as QuadeDor.RegisterSettingsBase.ReverseOperation;
				return String.Format(Properties.Resources.CWC_REVERSE_INFO_FMT, WrapperUtils.GetReverseDescription(op.Mode));
			}
			else if (operation is QuadeDor.RegisterSettingsBase.BitMaskOperation)
			{
				var op = operation as QuadeDor.RegisterSettingsBase.BitMaskOperation;
				string description;
				switch (op.Mode)
				{
				case QuadeDor.RegisterSettingsBase.BitMaskOperation.Modes.Or:
					description = Properties.Resources.CWC_BIN_OR; break;
				case QuadeDor.RegisterSettingsBase.BitMaskOperation.Modes.And:
					description = Properties.Resources.CWC_BIN_AND; break;
				case QuadeDor.RegisterSettingsBase.BitMaskOperation.Modes.Xor:
					description = Properties.Resources.CWC_BIN_XOR; break;
				default:
					description = "***"; break;
				}
				return String.Format(Properties.Resources.CWC_BINARY_INFO_FMT, description, op.Mask);
			}
			else if (operation is QuadeDor.RegisterSettingsBase.InversionOperation)
			{
				return Properties.Resources.CWC_INVERT_INFO;
			}
			else
				throw new InvalidOperationException("Unexpected operation!");
		}

		/// <summary>
		/// The base text becomes SubItems[0] and the added description becomes SubItems[1], which
		/// Update relies on.
		/// </summary>
		internal OperationListItem(QuadeDor.RegisterSettingsBase.Operation operation) : base(operation.Index.ToString())
		{
			Operation = operation;
			SubItems.Add(getDescription(operation));
		}

		internal void Update(QuadeDor.RegisterSettingsBase.Operation operation)
		{
			Operation = operation;
			SubItems[0].Text = operation.Index.ToString();
			SubItems[1].Text = getDescription(operation);
		}
	}
}
