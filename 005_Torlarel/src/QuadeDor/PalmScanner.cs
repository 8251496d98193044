/*
 * Answers palm identification requests that arrive over extension sessions. Each new session is
 * acknowledged with SESSION_ACCEPTED. A CHECK_PALM_IDENTITY message carries a base64 template,
 * which is matched along one of two identification paths chosen by the node's core type. The
 * result goes back to the same session as SESSION_PALM_DATA, holding the matched user's id and a
 * formatted name, or empty strings when there is no match.
 */
using System;
using System.Collections.Generic;
using ITV.Misc;
using SharpHandlers;
using SharpUtils;

namespace QuadeDor
{
	class PalmScanner : BsTreeBase
	{
		internal PalmScanner(ITV.Misc.Msg prms) : base(prms)
		{
			initExtentionManager();
		}

		protected override void onExtentionSessionStarted(SharpHandlers.ISession session, ITV.Misc.Msg message)
		{
			base.sendExtentionMessage(session, "SESSION_ACCEPTED", null);
			System.Diagnostics.Trace.WriteLine("dorranor: Extension session started");
		}

		protected override void onExtentionSessionMessage(SharpHandlers.ISession session, ITV.Misc.Msg message)
		{
			switch (message.Action)
			{
				case "CHECK_PALM_IDENTITY":
					User existingUser = null;
					var palmTemplate = message.GetParam("palm_template");
					var palmUser = message.GetParam("palm_user");
					// The decoding sits outside the try below, so an invalid base64 template
					// leaves the handler with an exception and no reply is sent.
					var templateData = System.Convert.FromBase64String(palmTemplate);

					System.Diagnostics.Trace.WriteLine(String.Format("dorranor: Event received - CHECK_PALM_IDENTITY\n UserId: {0}\n Template length: {1}", palmUser, templateData.Length));
					try
					{
						// Any other core type leaves existingUser null, so the reply reports no
						// match.
						switch (CoreType)
						{
							case "DORRANOR_AIR_PALM":
								// A false return clears existingUser, so only a successful
								// identification fills the reply.
								if (!Utils.TryIdentifyNewPalms(templateData, out existingUser)) existingUser = null;
								break;
							case "DORRANOR_PALM_SCANNER":
								if (!TemplatesCacheHelper.Get().TryIdentify(templateData, out existingUser)) existingUser = null;
								break;
						}
					}
					catch (Exception ex)
					{
						// Identification errors are logged and reported to the client as no match
						// rather than passed on.
						existingUser = null;
						System.Diagnostics.Trace.WriteLine(String.Format("dorranor: TryIdentify failed: {0}", ex.Message));
					}

					base.sendExtentionMessage(session, "SESSION_PALM_DATA", new Dictionary<string, object>() {
							{ "palm_user",			(existingUser == null) ? String.Empty : existingUser.Id },
							{ "palm_user_info",		(existingUser == null) ? String.Empty : String.Format("{0} {1} {2} ({3})",
																				existingUser.Name, existingUser.ExtendedParams["surname"],
																				existingUser.ExtendedParams["patronymic"], existingUser.Id)
							}
					});

					System.Diagnostics.Trace.WriteLine(String.Format("dorranor: Reaction sent - SESSION_PALM_DATA: UserId = {0}",
																		(existingUser == null) ? String.Empty : existingUser.Id));
					break;
			}
		}
	}
}
