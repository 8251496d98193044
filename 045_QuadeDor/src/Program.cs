/*
 * Starts the process by setting up Windows Forms and localized resources and requiring the root
 * object id as the first argument. It configures SprParser with the extra parameter tables from
 * Settings and two reader types, then builds the Root tree over a WebAPIClient. The debug form
 * then runs on Settings.PORT, and the client is disposed once the form's message loop ends.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ITV.AppSetting;
using ITV.LocalizationForm;

using DebugForm;
using QuadeDor.WebAPI;
using QuadeDor.run.Properties;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
	/// <summary>
	/// Главный файл приложения
	/// </summary>
	internal static class Program
	{
		internal static string Name { get; private set; }
		internal static string PhotoFolder { get; private set; }

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Name = Assembly.GetExecutingAssembly().GetName().Name;
			PhotoFolder = Path.Combine(IntellectRoot.Root, "Bmp", "Person");

			UILocalizer.Get().LocalizeResource(typeof(Resources));

			// Without an id argument, the user sees an error box and the process exits before any
			// parser or API setup.
			if (args.GetLength(0) < 1)
			{
				MessageBox.Show(Resources.NoParametersError, Resources.ErrorCaption, MessageBoxButtons.OK);
				return;
			}

			SprParser.Init(Settings.UserExtParams, Settings.CommonExtParams, null);
			SprParser.InitTimeZoneExParams(Settings.CommonExtParams);
			SprParser.InitAccessLevelExParams(Settings.CommonExtParams);
			SprParser.InitReaderTypes(new[] { "TORTAVIK_DEVICE", "TORTAVIK_DOOR" });

			using (var api = new WebAPIClient())
			{
				var spr = SprParser.Get();

				var root = new Root(args[0], spr, api);
				Application.Run(new DebugForm.DebugForm(root, Settings.PORT, Settings.AppIcon, Name));
			}
		}
	}
}
