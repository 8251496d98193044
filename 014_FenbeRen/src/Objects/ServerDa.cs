/*
 * Wraps an OPC Data Access COM server: it subscribes to shutdown notifications, creates and
 * removes groups, reads server status and browses the address space one level at a time. Browse
 * moves the server's browse cursor, lists the branches and leaves there, and for each leaf
 * resolves an item ID and reads its properties through getItemProperties. The server keeps the
 * cursor between calls, so a Browse with an empty name lists wherever the previous call left it.
 * Dispose unadvises the shutdown connection point before releasing the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using FenbeRen.Misc;
using WellaTo.NativeComn;
using WellaTo.NativeDa;

namespace FenbeRen.Objects
{
	internal class ServerDa : IServerDa, IOPCShutdown
	{
		private readonly ServerInfo _info;
		private readonly IOPCServer _server;
		// Shutdown
		private readonly IConnectionPoint _shutdownIcp;
		/// <summary>
		/// -1 marks a failed Advise, so Dispose skips Unadvise.
		/// </summary>
		private readonly Int32 _shutdownCookie;

		public event EventHandler<String> OnShutdown;

		public ServerInfo Info
		{
			get { return _info; }
		}

		internal ServerDa(IOPCServer server, ServerInfo info)
		{
			_server = server;
			_info = info;
			{
				var ifId = typeof(IOPCShutdown).GUID;
				((IConnectionPointContainer)_server).FindConnectionPoint(ref ifId, out _shutdownIcp);
				try
				{
					// A failed Advise is logged and tolerated; the server stays usable without
					// shutdown notifications.
					_shutdownIcp.Advise(this, out _shutdownCookie);
				}
				catch (Exception ex)
				{
					Utils.Log(LogLevel.Warning, "DA. Failed subscribe to 'Shutdown ICP'", ex);
					_shutdownCookie = -1;
				}
			}
		}
		/// <summary>
		/// Adds a group that exposes IOPCItemMgt, using the server's locale, expectedUpdateRate and
		/// a pinned zero deadband. On failure it logs, sets the handle to -1 and returns null.
		/// </summary>
		private Object createNativeGroup(String name, Int32 expectedUpdateRate, out Int32 phServerGroup)
		{
			Int32 revisedUpdateRate;
			var ifId = typeof(IOPCItemMgt).GUID;
			try
			{
				Object group;
				// If GetLocaleID throws, the catch below handles it and no group is created.
				var localeId = 0; ((IOPCCommon)_server).GetLocaleID(out localeId);
				// The deadband is passed by address, so the boxed zero float stays pinned until
				// AddGroup returns. A null or empty name is replaced by the current local time
				// formatted as text.
				using (var defDeadband = new GCDisposedPinned(default(Single)))
					_server.AddGroup(
						(String.IsNullOrEmpty(name) ? DateTime.Now.ToString() : name),
						0, expectedUpdateRate, 0,	// Do not respect active/inactive state
						IntPtr.Zero, defDeadband.Address, localeId,
						out phServerGroup, out revisedUpdateRate, ref ifId, out group
						);
				return group;
			}
			catch (Exception ex)
			{
				Utils.Log(LogLevel.Error, String.Format("DA. Failed to add Group '{0}'", name), ex);
				phServerGroup = -1;
				return null;
			}
		}
		public IGroupDa CreateGroup(String name, Int32 expectedUpdateRate)
		{
			Int32 hGroupServer;
			// hGroupServer is the server's handle for the group and is handed to GroupDa;
			// RemoveGroup later passes the group's HServer back to the server.
			var group = createNativeGroup(name, expectedUpdateRate, out hGroupServer);
			if (group != null)
				return new GroupDa(_server, hGroupServer, group);
			// Null signals failure; the reason appears only in the log.
			return null;
		}

		public ServerStatus GetStatus()
		{
			try
			{
				IntPtr pStatus;
				_server.GetStatus(out pStatus);
				// ReSharper disable once UseObjectOrCollectionInitializer
				var status = (OPCSERVERSTATUS)Marshal.PtrToStructure(pStatus, typeof(OPCSERVERSTATUS));
				// Beware memory leak!
				Marshal.DestroyStructure(pStatus, typeof(OPCSERVERSTATUS));
				Marshal.FreeCoTaskMem(pStatus);
				// Unlike the AE wrapper, the implementation string here is a fixed constant.
				return new ServerStatus(status, "IM1 GS2 IO2");
			}
			catch (Exception ex)
			{
				Utils.Log(LogLevel.Error, "DA. Failed to get server status.", ex);
				return null;
			}
		}

		public void RemoveGroup(IGroupDa group)
		{
			try
			{
				// Passed with the force flag set; failures are only logged, so callers cannot tell
				// whether the group was removed.
				_server.RemoveGroup(group.HServer, 1);
			}
			catch (Exception ex)
			{
				Utils.Log(LogLevel.Error, "DA. Failed to remove Group.", ex);
			}
		}

		public List<IBrowseElementDa> Browse(String itemName)
		{
			var bsas = _server as IOPCBrowseServerAddressSpace;
			if (bsas == null)
			{
				Utils.Log(LogLevel.Error, "DA Browse. Unable cast to IOPCBrowseServerAddressSpace!");
				return null;
			}
			// First try to navigate browse cursor to the designated position
			if (!String.IsNullOrEmpty(itemName))
			{
				// Three moves are tried in turn: TO with the full name, DOWN from the current
				// position, then UP one level followed by DOWN.
				var position = String.IsNullOrEmpty(itemName) ? String.Empty : itemName;
				try
				{
					// OPC Core specification states that if itemName is valid ID - server should do implicit 'browse up' named branch
					// and expose all leafs (if any)
					bsas.ChangeBrowsePosition(OPCBROWSEDIRECTION.TO, position);
					Utils.Log(LogLevel.Info, "DA Browse. Success 'browse to'");
				}
				catch
				{
					try
					{
						// In this case server already must exposes leafs on our "root_branch/itemName" so we just switching (out) to it
						bsas.ChangeBrowsePosition(OPCBROWSEDIRECTION.DOWN, position);
						Utils.Log(LogLevel.Info, "DA Browse. Success 'browse down'");
					}
					catch
					{
						try
						{
							// For example, with the cursor in branch "A" and itemName a sibling
							// "B", DOWN fails from "A", but UP then DOWN reaches "B".
							bsas.ChangeBrowsePosition(OPCBROWSEDIRECTION.UP, String.Empty);
							bsas.ChangeBrowsePosition(OPCBROWSEDIRECTION.DOWN, position);
							Utils.Log(LogLevel.Info, "DA Browse. Success 'browse up + down'");
						}
						catch
						{
							// If every move fails, the caller gets an empty list, which differs
							// from the null returned when browsing is unsupported.
							Utils.Log(LogLevel.Warning, "DA Browse. Failed to browse at all directions.");
							// return empty (unexpanded) list
							return new List<IBrowseElementDa>();
						}
					}
				}
			}
			// Branches and leaves are listed wherever the cursor now stands, with an empty filter;
			// the cursor is not moved back afterwards.
			IEnumString enumerator;
			// Now browsing for branches/leaves at the current context
			bsas.BrowseOPCItemIDs(OPCBROWSETYPE.OPC_BRANCH, String.Empty, 0, 0, out enumerator);
			var branches = Utils.CollectStrings(enumerator, 10);
			// The first enumerator is released before the variable is reused for leaves.
			Ole32.Marshal.ReleaseComObject(enumerator);
			bsas.BrowseOPCItemIDs(OPCBROWSETYPE.OPC_LEAF, String.Empty, 0, 0, out enumerator);
			var leaves = Utils.CollectStrings(enumerator, 10);
			Ole32.Marshal.ReleaseComObject(enumerator);
			// Merge
			var result = new List<IBrowseElementDa>();
			// Branches come first in the result and carry only their names.
			result.AddRange(branches.Select(branchId => new BrowseElementDa(branchId)));
			foreach (var leafId in leaves)
			{
				try
				{
					// Due to performance issues it's better to postpone query for 'properties' and defer them to 'element fold outing' event
					// NOTE, that we have to convert 'F2-like' (quasi f-q) item ID to more or less a programmatic ID
					String itemId;
					// ReSharper disable once SuspiciousTypeConversion.Global
					((IOPCBrowseServerAddressSpace)_server).GetItemID(leafId, out itemId);
					// A leaf whose ID resolves to null is left out; a failure for one leaf is
					// logged and the remaining leaves are still processed.
					if (itemId != null)
						result.Add(new BrowseElementDa(itemId, getItemProperties(itemId)));
				}
				catch (Exception ex)
				{
					Utils.Log(LogLevel.Error, String.Format("DA Browse. GetItemId failed for '{0}'", leafId), ex);
				}
			}
			return result;
		}

		/// <summary>
		/// Releases the shutdown connection point only when Advise succeeded, then releases the
		/// server.
		/// </summary>
		public void Dispose()
		{
			// Unsubscribe
			if (_shutdownCookie != -1 && _shutdownIcp != null)
			{
				_shutdownIcp.Unadvise(_shutdownCookie);
				Ole32.Marshal.FinalReleaseComObject(_shutdownIcp);
			}
			// Release server
			if (_server != null) { Ole32.Marshal.FinalReleaseComObject(_server); }
		}

		/// <summary>
		/// Asks which properties the item has, then reads all their values in one call, pairing ID,
		/// description, value, error and data type by index. Returns null when the item reports no
		/// properties or the first query fails. When reading the values fails, it returns whatever
		/// was built, possibly an empty list.
		/// </summary>
		private List<ItemProperty> getItemProperties(String itemID)
		{
			// Available properties
			var propCount = 0;
			IntPtr propIDs = IntPtr.Zero, descriptions = IntPtr.Zero, dataTypes = IntPtr.Zero;
			// On failure propCount stays 0, which leads to the null return below.
			try { ((IOPCItemProperties)_server).QueryAvailableProperties(itemID, out propCount, out propIDs, out descriptions, out dataTypes); }
			catch (Exception ex) { Utils.Log(LogLevel.Warning, String.Format("DA. Failed to query item properties for '{0}'", itemID), ex); }
			var ppPropertyIDs = Utils.UnpackStructs<Int32>(propIDs, propCount);
			var ppDataTypes = Utils.UnpackStructs<Int16>(dataTypes, propCount);
			var ppDescriptions = Utils.UnpackStrings(descriptions, propCount);
			if (propCount == 0)
				return null;
			var props = new List<ItemProperty>();
			try
			{
				var ids = ppPropertyIDs.ToArray();
				IntPtr values, errors;
				((IOPCItemProperties)_server).GetItemProperties(itemID, ids.Length, ids, out values, out errors);
				var ppValues = Utils.GetVARIANTs(values, ids.Length);
				// Each property has its own error code, which ItemProperty turns into an Error
				// alongside the value.
				var propErrors = Utils.UnpackStructs<Int32>(errors, ids.Length);
				for (var k = 0; k < ids.Length; k++)
					props.Add(new ItemProperty(ppPropertyIDs[k], itemID, ppDescriptions[k], ppValues[k], propErrors[k], ppDataTypes[k]));
			}
			catch (Exception ex)
			{ Utils.Log(LogLevel.Warning, String.Format("DA. Failed to get item properties for '{0}'", itemID), ex); }
			return props;

		}

		/// <summary>
		/// Copies the delegate before invoking it, so a concurrent unsubscribe cannot empty it
		/// between the check and the call.
		/// </summary>
		void IOPCShutdown.ShutdownRequest(String szReason)
		{
			Utils.Log(LogLevel.Info, String.Format("AE. On server shutdown. Reason: '{0}'", szReason));
			var handler = OnShutdown;
			if (handler != null)
				handler(this, szReason);
		}
	}
}
