/*
 * Starts the driver process: localizes resources, requires the first command-line argument as the
 * server id, initializes the shared config parser and runs the debug window around a
 * Stx1000Server. The server builds its children through createDelegate, which maps each message's
 * SourceType to a node class; any other type throws.
 */
using System;
using System.Windows.Forms;
using DebugForm;
using ITV.LocalizationForm;
using ITV.Misc;
using QuadeDor.Stx1000_run.Properties;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
	static class Program
	{
		private static TreeBase createDelegate(Msg msg)
		{
			switch (msg.SourceType)
			{
				case "STX1000_TRANSPORT":
					return new Stx1000Transport(msg);

				case "STX1000_CNTR":
					return new Stx1000Controller(msg);

				case "STX1000_INPUT":
					return new Stx1000Input(msg);

				case "STX1000_OUTPUT":
					return new Stx1000Output(msg);

				default:
					throw new InvalidOperationException("Bad tree structure");
			}
		}

		[STAThread]
		internal static void Main(string[] args)
		{
			UILocalizer.Get().LocalizeResource(typeof(Resources));
			// Without arguments the process shows an error and exits before anything is
			// initialized.
			if (args.GetLength(0) < 1)
			{
				MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
				return;
			}

			// ReSharper disable once RedundantArgumentName
			SprParser.Init(extUserParamsForFullCfg: null, extDepParams: null, extUserParamsForDynamic: null);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new DebugForm.DebugForm(
				new Stx1000Server(args[0], createDelegate), 
				2383, 
				Resources.notifyIcon_Icon, 
				Resources.LoggerCaption));
		}
	}
}
