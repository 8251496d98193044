using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace QuadeDor.run.Properties
{
    [GeneratedCode( "System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0" )]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources() {}

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ( resourceMan == null )
                {
                    ResourceManager manager = new ResourceManager( "QuadeDor.run.Properties.Resources", typeof( Resources ).Assembly );
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable( EditorBrowsableState.Advanced )]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string AccessApprove
        {
            get { return ResourceManager.GetString( "AccessApprove", resourceCulture ); }
        }

        internal static string AccessAttempt
        {
            get { return ResourceManager.GetString( "AccessAttempt", resourceCulture ); }
        }

        internal static string Ack_4040_01
        {
            get { return ResourceManager.GetString( "Ack(4040)01", resourceCulture ); }
        }

        internal static string Ack_4040_03
        {
            get { return ResourceManager.GetString( "Ack(4040)03", resourceCulture ); }
        }

        internal static string Ack_4040_05
        {
            get { return ResourceManager.GetString( "Ack(4040)05", resourceCulture ); }
        }

        internal static string Ack_4040_11
        {
            get { return ResourceManager.GetString( "Ack(4040)11", resourceCulture ); }
        }

        internal static string Ack_5050_01
        {
            get { return ResourceManager.GetString( "Ack(5050)01", resourceCulture ); }
        }

        internal static string Ack_5050_03
        {
            get { return ResourceManager.GetString( "Ack(5050)03", resourceCulture ); }
        }

        internal static string ACK_FORMAT
        {
            get { return ResourceManager.GetString( "ACK_FORMAT", resourceCulture ); }
        }

        internal static string EmptyRequest
        {
            get { return ResourceManager.GetString( "EmptyRequest", resourceCulture ); }
        }

        internal static string Error_4040_1
        {
            get { return ResourceManager.GetString( "Error(4040)1", resourceCulture ); }
        }

        internal static string Error_4040_2
        {
            get { return ResourceManager.GetString( "Error(4040)2", resourceCulture ); }
        }

        internal static string Error_5050_1
        {
            get { return ResourceManager.GetString( "Error(5050)1", resourceCulture ); }
        }

        internal static string Error_5050_2
        {
            get { return ResourceManager.GetString( "Error(5050)2", resourceCulture ); }
        }

        internal static string ErrorCaption
        {
            get { return ResourceManager.GetString( "ErrorCaption", resourceCulture ); }
        }

        internal static string ErrorConnect
        {
            get { return ResourceManager.GetString( "ErrorConnect", resourceCulture ); }
        }

        internal static string ErrorDisconect
        {
            get { return ResourceManager.GetString( "ErrorDisconect", resourceCulture ); }
        }

        internal static string ErrorFormat
        {
            get { return ResourceManager.GetString( "ErrorFormat", resourceCulture ); }
        }

        internal static string InvalidIP
        {
            get { return ResourceManager.GetString( "InvalidIP", resourceCulture ); }
        }

        internal static string LoggerCaption
        {
            get { return ResourceManager.GetString( "LoggerCaption", resourceCulture ); }
        }

        internal static string NoParametersError
        {
            get { return ResourceManager.GetString( "NoParametersError", resourceCulture ); }
        }

        internal static Icon notifyIcon_Icon
        {
            get
            {
                object obj = ResourceManager.GetObject( "notifyIcon_Icon", resourceCulture );
                return (Icon)obj;
            }
        }

        internal static string NotResponse
        {
            get { return ResourceManager.GetString( "NotResponse", resourceCulture ); }
        }

        internal static string ProfileNotFound
        {
            get { return ResourceManager.GetString( "ProfileNotFound", resourceCulture ); }
        }

        internal static string UpdateUsersFinish
        {
            get { return ResourceManager.GetString( "UpdateUsersFinish", resourceCulture ); }
        }

        internal static string UpdateUsersStart
        {
            get { return ResourceManager.GetString( "UpdateUsersStart", resourceCulture ); }
        }

        internal static string UserAdd
        {
            get { return ResourceManager.GetString( "UserAdd", resourceCulture ); }
        }

        internal static string UserNotFound
        {
            get { return ResourceManager.GetString( "UserNotFound", resourceCulture ); }
        }

        internal static string UserRemove
        {
            get { return ResourceManager.GetString( "UserRemove", resourceCulture ); }
        }
    }
}
