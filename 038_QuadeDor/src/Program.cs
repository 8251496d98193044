/*
 * Starts the application: it localizes the resource strings, requires one command-line argument,
 * configures SprParser, and runs a DebugForm around a Root built from that argument. Root receives
 * createDelegate, which turns each incoming Msg into a Profile, HeadDevice or Reader node
 * according to its source type.
 */
using ITV.LocalizationForm;
using ITV.Misc;
using SharpUtils;
using QuadeDor.run.Devices;
using QuadeDor.run.Properties;
using SharpHandlers;
using DebugForm;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuadeDor
{
    static class Program
    {

        private static TreeBase createDelegate( Msg msg )
        {
            // Dispatches on the message's source type; any type other than these three gives null.
            switch ( msg.SourceType )
            {
                case "SCHINDLER_PROFILE":
                    return new Profile( msg );
                case "SCHINDLER_DEVICE":
                    return new HeadDevice( msg );
                case "SCHINDLER_READER":
                    return new Reader( msg );
            }
            return null;
        }

        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main( string[] args)
        {
            UILocalizer.Get().LocalizeResource( typeof(Resources) ) ;
            // args[0] is passed to Root below, so without an argument the program shows an error
            // box and exits.
            if ( args.GetLength( 0 ) < 1 )
            {
                MessageBox.Show(Resources.NoParametersError,Resources.ErrorCaption,MessageBoxButtons.OK);
                return ;
            }
            // Index 0 maps to "surname", the extended-parameter key that UserData.Create reads for
            // FirstName.
            SprParser.Init( new Dictionary<int, string>
                {
                    {0, "surname"},
                    {1, "access_levels"}
                }, null, null );
            SprParser.InitReaderTypes(new []{"SCHINDLER_PROFILE"});
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application
                .Run( new DebugForm.DebugForm(
                         new Root( args[0], createDelegate ), 2386, Resources.notifyIcon_Icon, Resources.LoggerCaption ) );
        }
    }
}
