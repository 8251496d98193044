/*
 * Wraps an OPC Alarms & Events COM server. The constructor subscribes to shutdown notifications,
 * creates an event subscription (trying the newer management interface first, then the older one)
 * and registers itself as the event sink on it. Native callbacks arrive through IOPCShutdown and
 * IOPCEventSink and are re-raised as OnShutdown and OnEvents, the latter on a thread-pool task.
 * ReadConfiguration browses areas and sources and queries categories, conditions and attributes
 * into an AeConfiguration. Dispose unadvises both connection points and releases the manager and
 * server, so it must be the last call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using FenbeRen.Misc;
using WellaTo.NativeAe;
using WellaTo.NativeComn;

namespace FenbeRen.Objects
{
	internal class ServerAe: IServerAe, IOPCEventSink, IOPCShutdown
	{
		// ReSharper disable InconsistentNaming
		private readonly string _implInfo;
		private readonly string _mgrImplInfo;
		private readonly ServerInfo _info;
		private readonly IOPCEventServer _server;
		private readonly IOPCEventSubscriptionMgt _manager;
		// Shutdown
		private readonly IConnectionPoint _shutdownIcp;
		/// <summary>
		/// Cookie returned by Advise; Dispose needs it to unadvise the shutdown connection point.
		/// </summary>
		private readonly int _shutdownCookie;
		// Events
		private readonly IConnectionPoint _sinkIcp;
		private Int32 _sinkCookie;
		// ReSharper restore InconsistentNaming

		public event EventHandler<String> OnShutdown;
		public event EventHandler<List<AeEvent>> OnEvents;
		public ServerStatus GetStatus()
		{
			try
			{
				IntPtr pStatus;
				// The server allocates the status in COM task memory. It is copied into a managed
				// struct, then the embedded strings are freed with DestroyStructure and the block
				// itself with FreeCoTaskMem, in that order because DestroyStructure reads the
				// block.
				_server.GetStatus(out pStatus);
				// ReSharper disable once UseObjectOrCollectionInitializer
				var status = (OPCEVENTSERVERSTATUS)Marshal.PtrToStructure(pStatus, typeof(OPCEVENTSERVERSTATUS));
				// Beware memory leak!
				Marshal.DestroyStructure(pStatus, typeof(OPCEVENTSERVERSTATUS));
				Marshal.FreeCoTaskMem(pStatus);
				// The implementation string combines the caller-supplied info with "SM2" or "SM1",
				// depending on which subscription interface the constructor obtained.
				return new ServerStatus(status, String.Format("{0} {1}", _implInfo, _mgrImplInfo));
			}
			catch (Exception ex)
			{
				Utils.Log(LogLevel.Error, "AE. Failed to get server status.", ex);
				// Any COM failure is logged and reported as null rather than thrown.
				return null;
			}
		}
		/// <summary>
		/// Builds one category. For each condition name it queries the sub-condition names, then it
		/// queries the attribute IDs, descriptions and VARIANT types as three parallel arrays of
		/// attrCount entries.
		/// </summary>
		private AeEventCategory readCategory(Int32 categoryId, String description)
		{
			var conds = new List<AeCondition>();
			{
				Int32 condCount;
				IntPtr ppszConditionNames;
				_server.QueryConditionNames(categoryId, out condCount, out ppszConditionNames);
				foreach (var cond in Utils.UnpackStrings(ppszConditionNames, condCount))
				{
					Int32 subCondCount;
					IntPtr ppszSubConditionNames;
					_server.QuerySubConditionNames(cond, out subCondCount, out ppszSubConditionNames);
					conds.Add(new AeCondition(cond, Utils.UnpackStrings(ppszSubConditionNames, subCondCount)));
				}
			}
			// Attributes
			Int32 attrCount;
			IntPtr ppdwAttributeIDs;
			IntPtr ppszAttributeDescriptions;
			IntPtr ppvtAttributeTypes;
			_server.QueryEventAttributes(categoryId, out attrCount, out ppdwAttributeIDs, out ppszAttributeDescriptions,
				out ppvtAttributeTypes);
			var attrs = new Dictionary<Int32, AeEventAttr>();
			// With zero attributes the empty dictionary is kept and the three native arrays are
			// not unpacked.
			if (attrCount > 0)
			{
				var ids = Utils.UnpackStructs<Int32>(ppdwAttributeIDs, attrCount);
				var descrs = Utils.UnpackStrings(ppszAttributeDescriptions, attrCount);
				var types = Utils.UnpackStructs<Int16>(ppvtAttributeTypes, attrCount).Select(s => Utils.GetType(s)).ToList();
				// Entry k pairs ids[k], descrs[k] and types[k]. ToDictionary throws if the server
				// reports the same attribute ID twice, and that exception reaches the
				// per-event-type catch in ReadConfiguration.
				attrs = Enumerable.Range(0, attrCount).ToDictionary(k => ids[k], v => new AeEventAttr(ids[v], descrs[v], types[v]));
			}
			return new AeEventCategory(categoryId, description, conds, attrs);
		}
		public AeConfiguration ReadConfiguration()
		{
			// Any exception during browsing is swallowed. These lists then keep whatever was added
			// before the failure, and reading continues with categories.
			var areas = new List<AeArea>();
			var sources = new List<AeSource>();
			// Areas and Sources
			try
			{
				Object obj;
				Guid ifId = typeof(IOPCEventAreaBrowser).GUID;
				// The server returns the browser as an object for the requested interface ID; a
				// null result skips area and source browsing entirely.
				_server.CreateAreaBrowser(ref ifId, out obj);
				if (obj != null)
				{
					var areaBrowser = (IOPCEventAreaBrowser)obj;
					// Areas
					{
						IEnumString enumerator;
						areaBrowser.BrowseOPCAreas(OPCAEBROWSETYPE.AREA, String.Empty, out enumerator);
						var areaNames = Utils.CollectStrings(enumerator, 10);
						// The enumerator is released right after its names are copied, before the
						// per-name queries run.
						Ole32.Marshal.ReleaseComObject(enumerator);
						foreach (var areaName in areaNames)
						{
							String qualName;
							areaBrowser.GetQualifiedAreaName(areaName, out qualName);
							areas.Add(new AeArea(areaName, qualName));
						}
					}
					// Sources
					{
						IEnumString enumerator;
						areaBrowser.BrowseOPCAreas(OPCAEBROWSETYPE.SOURCE, String.Empty, out enumerator);
						var sourceNames = Utils.CollectStrings(enumerator, 10);
						Ole32.Marshal.ReleaseComObject(enumerator);
						foreach (var sourceName in sourceNames)
						{
							String qualName;
							areaBrowser.GetQualifiedSourceName(sourceName, out qualName);
							Int32 evCondCount;
							IntPtr ppszEventConditionNames;
							// Each source's condition names come from the event server itself, not
							// from the area browser.
							_server.QuerySourceConditions(sourceName, out evCondCount, out ppszEventConditionNames);
							sources.Add(new AeSource(sourceName, qualName, Utils.UnpackStrings(ppszEventConditionNames, evCondCount)));
						}
					}
				}
			}
			catch (Exception) { }
			// Categories
			var cats = new Dictionary<AeEventType, IReadOnlyList<AeEventCategory>>();
			// The cast relies on AeEventType having Int32 as its underlying type; each enum value
			// is queried separately.
			var evTypes = (Int32[])Enum.GetValues(typeof(AeEventType));
			foreach (var evType in evTypes)
			{
				try
				{
					Int32 categoryCount;
					IntPtr ppdwEventCategories;
					IntPtr ppszEventCategoryDescriptions;
					_server.QueryEventCategories(evType, out categoryCount, out ppdwEventCategories, out ppszEventCategoryDescriptions);
					var catIds = Utils.UnpackStructs<Int32>(ppdwEventCategories, categoryCount);
					var descrs = Utils.UnpackStrings(ppszEventCategoryDescriptions, categoryCount);
					// Category i pairs catIds[i] with descrs[i]. If any readCategory call throws,
					// the whole event type falls back to an empty list.
					cats[(AeEventType)evType] = Enumerable.Range(0, categoryCount).Select(catId => readCategory(catIds[catId], descrs[catId])).ToList();
				}
				catch (Exception) { cats[(AeEventType)evType] = new List<AeEventCategory>(); }
			}
			return new AeConfiguration(areas, sources, cats);
		}
		public ServerInfo Info { get { return _info; } }
		// ReSharper disable once SuggestBaseTypeForParameter
		private static T createSubscription<T>(IOPCEventServer server)
			where T : class
		{
			// Bit masks for event types: ALL, SIMPLE, TRACKING, CONDITION
			var evenTypesBitMask = 1;
			{
				// The interface ID of T selects which subscription management interface the server
				// returns in manager.
				Int32 subscriptionHandle, revisedBufferTime;
				Object manager = null;
				try
				{
					var ifId = typeof(T).GUID;
					server.CreateEventSubscription(evenTypesBitMask, 0, 0, 1000, ref ifId, out manager, out subscriptionHandle, out revisedBufferTime);
					// A COM object that does not implement T makes this cast throw; the catch then
					// releases manager and returns null.
					var res = (T)manager;
					if (res == null) { Ole32.Marshal.FinalReleaseComObject(manager); return null; }
					return res;
				}
				catch (Exception ex)
				{
					Utils.Log(LogLevel.Warning, String.Format("AE. Failed to create Subscription ({0})", typeof(T).Name), ex);
					// Releases the wrapper so a rejected subscription object is not kept alive.
					if (manager != null) { Ole32.Marshal.FinalReleaseComObject(manager); }
					return default(T);
				}
			}
		}
		/// <summary>
		/// Order matters: shutdown advise first, then the subscription, then the sink advise on the
		/// subscription's own connection point. If both subscription interfaces fail, the
		/// constructor returns early with no sink and _manager null.
		/// </summary>
		internal ServerAe(IOPCEventServer server, ServerInfo info, String implInfo)
		{
			_server = server;
			_info = info;
			_implInfo = implInfo;
			// 'Shutdown' ICP
			{
				var ifId = typeof(IOPCShutdown).GUID;
				((IConnectionPointContainer)_server).FindConnectionPoint(ref ifId, out _shutdownIcp);
				// Advise failures here are not caught and propagate out of the constructor.
				_shutdownIcp.Advise(this, out _shutdownCookie);
			}
			// Create manager
			_mgrImplInfo = "SM2";
			{
				// SM2
				_manager = createSubscription<IOPCEventSubscriptionMgt2>(_server);
				// Falls back from IOPCEventSubscriptionMgt2 to IOPCEventSubscriptionMgt;
				// _mgrImplInfo records which one succeeded and is reported by GetStatus.
				if (_manager == null)
				{
					// SM1
					_mgrImplInfo = "SM1";
					_manager = createSubscription<IOPCEventSubscriptionMgt>(_server);
					if (_manager == null)
					{
						// All hopes so far. Worthless
						Utils.Log(LogLevel.Error, "AE. Failed to create Subscription");
						return;
					}
				}
			}
			// 'Event Sink' ICP
			{
				var ifId = typeof(IOPCEventSink).GUID;
				((IConnectionPointContainer)_manager).FindConnectionPoint(ref ifId, out _sinkIcp);
				// Registers this instance to receive OnEvent calls for the subscription.
				_sinkIcp.Advise(this, out _sinkCookie);
			}
		}
		/// <summary>
		/// Releases resources in reverse order of acquisition: each connection point is unadvised
		/// before its own release, then the subscription is released, then the server.
		/// </summary>
		public void Dispose()
		{
			// Shutdown
			if (_shutdownCookie != -1 && _shutdownIcp != null)
			{
				_shutdownIcp.Unadvise(_shutdownCookie);
				Ole32.Marshal.FinalReleaseComObject(_shutdownIcp);
			}
			// Sink
			if (_sinkCookie != -1 && _sinkIcp != null)
			{
				_sinkIcp.Unadvise(_sinkCookie);
				Ole32.Marshal.FinalReleaseComObject(_sinkIcp);
			}
			// Manager
			if (_manager != null) { Ole32.Marshal.FinalReleaseComObject(_manager); }
			// Server
			if (_server != null) { Ole32.Marshal.FinalReleaseComObject(_server); }
		}

		/// <summary>
		/// Raises OnShutdown synchronously on the COM callback thread. The delegate is copied first
		/// so a concurrent unsubscribe cannot empty it between the check and the call.
		/// </summary>
		void IOPCShutdown.ShutdownRequest(String szReason)
		{
			Utils.Log(LogLevel.Info, String.Format("AE. On server shutdown. Reason: '{0}'", szReason));
			var handler = OnShutdown;
			if (handler != null)
				handler(this, szReason);
		}

		void IOPCEventSink.OnEvent(
			Int32 hClientSubscription,
			Int32 bRefresh,
			Int32 bLastRefresh,
			Int32 dwCount,
			ONEVENTSTRUCT[] pEvents)
		{
			Utils.Log(LogLevel.Info, String.Format("AE. OnOPCEvents. Count: {0}", dwCount));
			// Handlers run on a thread-pool task, so the COM callback returns without waiting.
			// bRefresh and bLastRefresh are not passed on, so subscribers cannot tell refresh
			// batches from live notifications.
			Task.Run(() =>
			{
				var handler = OnEvents;
				if (handler != null)
					handler(this, pEvents.Select(e => new AeEvent(ref e)).ToList());
			});
		}
	}
}
