/*
 * Starts the driver. It requires a first argument and uses it both as the log prefix and as the
 * Root node id. It then initialises parsing and runs a debug form around a Root tree.
 * createDelegate builds each child node, choosing the node class by the message's SourceType; any
 * other source type throws.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using JalmeMex.run.Devices;
using JalmeMex.run.Properties;
using JalmeMex.run.Utils;
using SharpHandlers;
using SharpUtils;

namespace JalmeMex.run
{
	static class Program
	{
		#region Internal Methods

		private static TreeBase createDelegate(ITV.Misc.Msg msg)
		{
			switch (msg.SourceType)
			{
				case "JALMEMEX_CONTROLLER":
					return new Controller(msg);
				case "JALMEMEX_ENTRANCE_GROUPE":
					return new EntranceGroup(msg);
				case "JALMEMEX_ENTRANCE":
					return new Entrance(msg);
				case "JALMEMEX_DOOR":
					return new Door(msg);

				default:
					throw new InvalidOperationException("Bad tree structure");
			}
		}

		/// <summary>
		/// Главная точка входа для приложения.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// With no arguments an error box is shown and the process exits before logging or the
			// tree is set up.
			if (args.GetLength(0) < 1)
			{
				MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
				return;
			}

			Logging.Init($"AEOS {args[0]} | ", typeof (Program));

			SprParser.Init(null, null, null);
			SprParser.InitReaderTypes(new[] { "JALMEMEX_DOOR" });

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new DebugForm.DebugForm(new Root(args[0], createDelegate), 2317, Resources.notifyIcon, Resources.LoggerCaption));
		}

		#endregion
	}
}
