namespace JalmeMex.run.Properties
{
	/// <summary>
	///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
	/// </summary>
	// Этот класс создан автоматически классом StronglyTypedResourceBuilder
	// с помощью такого средства, как ResGen или Visual Studio.
	// Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
	// с параметром /str или перестройте свой проект VS.
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class Resources
	{

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources()
		{
		}

		/// <summary>
		///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JalmeMex.run.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Перезаписывает свойство CurrentUICulture текущего потока для всех
		///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static string AccessPoint
		{
			get
			{
				return ResourceManager.GetString("AccessPoint", resourceCulture);
			}
		}

		internal static string AlarmText
		{
			get
			{
				return ResourceManager.GetString("AlarmText", resourceCulture);
			}
		}

		internal static string AuthCompleted
		{
			get
			{
				return ResourceManager.GetString("AuthCompleted", resourceCulture);
			}
		}

		internal static string AuthFailed
		{
			get
			{
				return ResourceManager.GetString("AuthFailed", resourceCulture);
			}
		}

		internal static string AuthNoReply
		{
			get
			{
				return ResourceManager.GetString("AuthNoReply", resourceCulture);
			}
		}

		internal static string AutorisationFormat
		{
			get
			{
				return ResourceManager.GetString("AutorisationFormat", resourceCulture);
			}
		}

		internal static string CannonFindTemplate
		{
			get
			{
				return ResourceManager.GetString("CannonFindTemplate", resourceCulture);
			}
		}

		internal static string CannotRecognize
		{
			get
			{
				return ResourceManager.GetString("CannotRecognize", resourceCulture);
			}
		}

		internal static string CardLinkFailed
		{
			get
			{
				return ResourceManager.GetString("CardLinkFailed", resourceCulture);
			}
		}

		internal static string CfgRead
		{
			get
			{
				return ResourceManager.GetString("CfgRead", resourceCulture);
			}
		}

		internal static string ConfirmAlarm
		{
			get
			{
				return ResourceManager.GetString("ConfirmAlarm", resourceCulture);
			}
		}

		internal static string Controller
		{
			get
			{
				return ResourceManager.GetString("Controller", resourceCulture);
			}
		}

		internal static string DeviceCreated
		{
			get
			{
				return ResourceManager.GetString("DeviceCreated", resourceCulture);
			}
		}

		internal static string DirectionIn
		{
			get
			{
				return ResourceManager.GetString("DirectionIn", resourceCulture);
			}
		}

		internal static string DirectionNo
		{
			get
			{
				return ResourceManager.GetString("DirectionNo", resourceCulture);
			}
		}

		internal static string DirectionOut
		{
			get
			{
				return ResourceManager.GetString("DirectionOut", resourceCulture);
			}
		}

		internal static string Disconnect
		{
			get
			{
				return ResourceManager.GetString("Disconnect", resourceCulture);
			}
		}

		internal static string DoorActivated
		{
			get
			{
				return ResourceManager.GetString("DoorActivated", resourceCulture);
			}
		}

		internal static string DoorLocked
		{
			get
			{
				return ResourceManager.GetString("DoorLocked", resourceCulture);
			}
		}

		internal static string DoorUnlocked
		{
			get
			{
				return ResourceManager.GetString("DoorUnlocked", resourceCulture);
			}
		}

		internal static string Entrance
		{
			get
			{
				return ResourceManager.GetString("Entrance", resourceCulture);
			}
		}

		internal static string EntranceGroup
		{
			get
			{
				return ResourceManager.GetString("EntranceGroup", resourceCulture);
			}
		}

		internal static string ErrorCaption
		{
			get
			{
				return ResourceManager.GetString("ErrorCaption", resourceCulture);
			}
		}

		internal static string EstablishingConnection
		{
			get
			{
				return ResourceManager.GetString("EstablishingConnection", resourceCulture);
			}
		}

		internal static string FailedApiConnection
		{
			get
			{
				return ResourceManager.GetString("FailedApiConnection", resourceCulture);
			}
		}

		internal static string FailedSocketConnection
		{
			get
			{
				return ResourceManager.GetString("FailedSocketConnection", resourceCulture);
			}
		}

		internal static string FindCtrlError
		{
			get
			{
				return ResourceManager.GetString("FindCtrlError", resourceCulture);
			}
		}

		internal static string GetEntranceError
		{
			get
			{
				return ResourceManager.GetString("GetEntranceError", resourceCulture);
			}
		}

		internal static string GetEntranceGroupError
		{
			get
			{
				return ResourceManager.GetString("GetEntranceGroupError", resourceCulture);
			}
		}

		internal static string GetPointsError
		{
			get
			{
				return ResourceManager.GetString("GetPointsError", resourceCulture);
			}
		}

		internal static string HaveNoClient
		{
			get
			{
				return ResourceManager.GetString("HaveNoClient", resourceCulture);
			}
		}

		internal static string HBError
		{
			get
			{
				return ResourceManager.GetString("HBError", resourceCulture);
			}
		}

		internal static string IdTypeSearchFailed
		{
			get
			{
				return ResourceManager.GetString("IdTypeSearchFailed", resourceCulture);
			}
		}

		internal static string ImgError
		{
			get
			{
				return ResourceManager.GetString("ImgError", resourceCulture);
			}
		}

		internal static string ImgTooLarge
		{
			get
			{
				return ResourceManager.GetString("ImgTooLarge", resourceCulture);
			}
		}

		internal static string LockCheck
		{
			get
			{
				return ResourceManager.GetString("LockCheck", resourceCulture);
			}
		}

		internal static string LoggerCaption
		{
			get
			{
				return ResourceManager.GetString("LoggerCaption", resourceCulture);
			}
		}

		internal static string Login
		{
			get
			{
				return ResourceManager.GetString("Login", resourceCulture);
			}
		}

		internal static string NoAlways
		{
			get
			{
				return ResourceManager.GetString("NoAlways", resourceCulture);
			}
		}

		internal static string NoController
		{
			get
			{
				return ResourceManager.GetString("NoController", resourceCulture);
			}
		}

		internal static string NoIdentifier
		{
			get
			{
				return ResourceManager.GetString("NoIdentifier", resourceCulture);
			}
		}

		internal static string NoLicence
		{
			get
			{
				return ResourceManager.GetString("NoLicence", resourceCulture);
			}
		}

		internal static string NoParametersError
		{
			get
			{
				return ResourceManager.GetString("NoParametersError", resourceCulture);
			}
		}

		internal static string NoPoint
		{
			get
			{
				return ResourceManager.GetString("NoPoint", resourceCulture);
			}
		}

		internal static global::System.Drawing.Icon notifyIcon
		{
			get
			{
				object obj = ResourceManager.GetObject("notifyIcon", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static global::System.Drawing.Icon notifyIcon1
		{
			get
			{
				object obj = ResourceManager.GetObject("notifyIcon1", resourceCulture);
				return ((global::System.Drawing.Icon)(obj));
			}
		}

		internal static string ProvideAccess
		{
			get
			{
				return ResourceManager.GetString("ProvideAccess", resourceCulture);
			}
		}

		internal static string ScheduleAdded
		{
			get
			{
				return ResourceManager.GetString("ScheduleAdded", resourceCulture);
			}
		}

		internal static string ScheduleChanged
		{
			get
			{
				return ResourceManager.GetString("ScheduleChanged", resourceCulture);
			}
		}

		internal static string ScheduleDeleted
		{
			get
			{
				return ResourceManager.GetString("ScheduleDeleted", resourceCulture);
			}
		}

		internal static string ScheduleWasNotAdded
		{
			get
			{
				return ResourceManager.GetString("ScheduleWasNotAdded", resourceCulture);
			}
		}

		internal static string ScheduleWasNotChanged
		{
			get
			{
				return ResourceManager.GetString("ScheduleWasNotChanged", resourceCulture);
			}
		}

		internal static string ScheduleWasNotDeleted
		{
			get
			{
				return ResourceManager.GetString("ScheduleWasNotDeleted", resourceCulture);
			}
		}

		internal static string SubscriptionFailed
		{
			get
			{
				return ResourceManager.GetString("SubscriptionFailed", resourceCulture);
			}
		}

		internal static string SubscriptionSuccessful
		{
			get
			{
				return ResourceManager.GetString("SubscriptionSuccessful", resourceCulture);
			}
		}

		internal static string TemplateAdded
		{
			get
			{
				return ResourceManager.GetString("TemplateAdded", resourceCulture);
			}
		}

		internal static string TemplateChanged
		{
			get
			{
				return ResourceManager.GetString("TemplateChanged", resourceCulture);
			}
		}

		internal static string TemplateDeleted
		{
			get
			{
				return ResourceManager.GetString("TemplateDeleted", resourceCulture);
			}
		}

		internal static string TemplateWasNotAdded
		{
			get
			{
				return ResourceManager.GetString("TemplateWasNotAdded", resourceCulture);
			}
		}

		internal static string TemplateWasNotChanged
		{
			get
			{
				return ResourceManager.GetString("TemplateWasNotChanged", resourceCulture);
			}
		}

		internal static string TemplateWasNotDeleted
		{
			get
			{
				return ResourceManager.GetString("TemplateWasNotDeleted", resourceCulture);
			}
		}

		internal static string Unknown
		{
			get
			{
				return ResourceManager.GetString("Unknown", resourceCulture);
			}
		}

		internal static string UnknownComponent
		{
			get
			{
				return ResourceManager.GetString("UnknownComponent", resourceCulture);
			}
		}

		internal static string UnknownEvent
		{
			get
			{
				return ResourceManager.GetString("UnknownEvent", resourceCulture);
			}
		}

		internal static string UserAdded
		{
			get
			{
				return ResourceManager.GetString("UserAdded", resourceCulture);
			}
		}

		internal static string UserAddError
		{
			get
			{
				return ResourceManager.GetString("UserAddError", resourceCulture);
			}
		}

		internal static string UserDeleted
		{
			get
			{
				return ResourceManager.GetString("UserDeleted", resourceCulture);
			}
		}

		internal static string UserDeleteError
		{
			get
			{
				return ResourceManager.GetString("UserDeleteError", resourceCulture);
			}
		}

		internal static string UserFindError
		{
			get
			{
				return ResourceManager.GetString("UserFindError", resourceCulture);
			}
		}

		internal static string UserRewrited
		{
			get
			{
				return ResourceManager.GetString("UserRewrited", resourceCulture);
			}
		}

		internal static string UserRewriteError
		{
			get
			{
				return ResourceManager.GetString("UserRewriteError", resourceCulture);
			}
		}
	}
}
