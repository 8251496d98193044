/*
 * Keeps a cache of palm templates per user in unmanaged memory and matches scanned templates
 * against it through PVSWrapper. The single instance from Get owns the SDK handle. When library
 * init fails the handle stays zero, setup calls do nothing and identification returns false. Each
 * cached array owns HGlobal blocks holding the decoded template bytes. UpdateUser frees those
 * blocks under the write lock, while both TryIdentify overloads match under the read lock, so
 * freeing waits for running matches to finish.
 */
using ExtentionLib;
using SharpUtils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace QuadeDor
{
	internal class TemplatesCacheHelper
	{
		private static TemplatesCacheHelper _instance;
		private IntPtr _sdkHandle;
		/// <summary>
		/// Maps each user to its templates; the data pointers in each array refer to unmanaged
		/// memory allocated in unpackUserPalmStructs.
		/// </summary>
		private ConcurrentDictionary<User, PVSWrapper.TemplateDataPrivate[]> _sync;
		private static readonly ReaderWriterLockSlim _templatesLock = new ReaderWriterLockSlim();

		private TemplatesCacheHelper()
		{
			_sdkHandle = IntPtr.Zero;
			_sync = new ConcurrentDictionary<User,PVSWrapper.TemplateDataPrivate[]>();
			if (PVSWrapper.pbpvssdk5_init_library(out _sdkHandle) != PVSWrapper.Errors.OK)
			{
				_sdkHandle = IntPtr.Zero;
			}
		}

		internal void SetupParameters(PVSWrapper.MatchLevel matchLevel, bool antifake)
		{
			if (_sdkHandle != IntPtr.Zero)
			{
				PVSWrapper.SetParameter(_sdkHandle, PVSWrapper.Parameters.MATCHING_LEVEL, (int)matchLevel);
				PVSWrapper.SetParameter(_sdkHandle, PVSWrapper.Parameters.USE_ANTIFAKE, antifake ? 1 : 0);
			}
		}

		internal void Shutdown()
		{
			if (_sdkHandle != IntPtr.Zero)
			{
				PVSWrapper.pbpvssdk5_uninit(out _sdkHandle);
				_sdkHandle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Creates the instance on the first call, without locking.
		/// </summary>
		internal static TemplatesCacheHelper Get()
		{
			if (_instance == null)
			{
				_instance = new TemplatesCacheHelper();
			}
			return _instance;
		}

		/// <summary>
		/// Returns an empty array when the user's Id isn't a uint. Otherwise each space-separated
		/// Base64 entry becomes one template tagged with the numeric Id; "QUJD RA==" gives two
		/// templates, with sizes 3 and 1.
		/// </summary>
		private PVSWrapper.TemplateDataPrivate[] unpackUserPalmStructs(User user, string palmsData)
		{
			uint uid;
			if (!uint.TryParse(user.Id, out uid))
			{
				return new PVSWrapper.TemplateDataPrivate[0]; 
			}
			var palms = palmsData.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

			var templatesForUser = new PVSWrapper.TemplateDataPrivate[palms.Length];
			for (int i = 0; i < palms.Length; i++)
			{
				var b_array = Convert.FromBase64String(palms[i]);
				templatesForUser[i] = new PVSWrapper.TemplateDataPrivate() { size = b_array.Length, user_id = uid };
				// The bytes are copied into HGlobal memory owned by the cache until
				// freePalmsHGlobals releases it.
				templatesForUser[i].data = Marshal.AllocHGlobal(b_array.Length);
				Marshal.Copy(b_array, 0, templatesForUser[i].data, b_array.Length);
			}
			return templatesForUser;
		}

		internal void SetupUser(User user, string palmsData)
		{
			if (user != null && _sdkHandle != IntPtr.Zero)
			{
				_sync[user] = unpackUserPalmStructs(user, palmsData);
			}
		}

		private static void freePalmsHGlobals(PVSWrapper.TemplateDataPrivate[] templates)
		{
			_templatesLock.EnterWriteLock();
			try
			{
				foreach (var template in templates)
				{
					Marshal.FreeHGlobal(template.data);
				}
			}
			finally
			{
				_templatesLock.ExitWriteLock();
			}
		}


		/// <summary>
		/// A cached userOld is removed and its memory freed, and then userNew, if given, is rebuilt
		/// from its "palm_veins" parameter. An uncached userOld just adds userNew. Throws if
		/// another thread removed userOld between the ContainsKey check and TryRemove.
		/// </summary>
		internal void UpdateUser(User userOld, User userNew)
		{
			if (_sdkHandle != IntPtr.Zero && userOld != null && _sync.ContainsKey(userOld))
			{
				PVSWrapper.TemplateDataPrivate[] templates;
				if(!_sync.TryRemove(userOld, out templates))
				{
					throw new InvalidOperationException("Cann`t remove palm");
				}
				if (userNew != null)
				{
					freePalmsHGlobals(templates);
					_sync[userNew] = unpackUserPalmStructs(userNew, userNew.ExtendedParams["palm_veins"]);
				}
				else
				{
					freePalmsHGlobals(templates);
				}
			}
			else if(userNew != null)
			{
				_sync[userNew] = unpackUserPalmStructs(userNew, userNew.ExtendedParams["palm_veins"]);
			}
		}

		internal bool TryIdentify(byte[] templateData, User expectedUser)
		{
			if(_sdkHandle == IntPtr.Zero)
			{
				Trace.WriteLine("dorranor: identification server failed because SDK not inited!");
				return false;
			}
			else if(!_sync.ContainsKey(expectedUser))
			{
				Trace.WriteLine("dorranor: identification failed. User absent!");
				return false;
			}

			// The probe template is copied to unmanaged memory only for this call and freed after
			// matching.
			var testedTemplate = new PVSWrapper.TemplateDataPrivate() { size = templateData.Length };
			testedTemplate.data = Marshal.AllocHGlobal(templateData.Length);
			Marshal.Copy(templateData, 0, testedTemplate.data, templateData.Length);

			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();

			bool retVal;
			_templatesLock.EnterReadLock();
			try
			{
				retVal = PVSWrapper.Identify(_sdkHandle, ref testedTemplate, _sync[expectedUser]);
			}
			finally
			{
				_templatesLock.ExitReadLock();
			}

			stopWatch.Stop();
			Trace.WriteLine(string.Format("dorranor: palm identification stopwatch ({0})", stopWatch.ElapsedMilliseconds));

			Marshal.FreeHGlobal(testedTemplate.data);

			return retVal;
		}

		internal bool TryIdentify(byte[] templateData, out User user)
		{
			if (_sdkHandle == IntPtr.Zero)
			{
				Trace.WriteLine("dorranor: identification server failed because SDK not inited!");
				user = null;
				return false;
			}

			var testedTemplate = new PVSWrapper.TemplateDataPrivate() { size = templateData.Length };
			testedTemplate.data = Marshal.AllocHGlobal(templateData.Length);
			Marshal.Copy(templateData, 0, testedTemplate.data, templateData.Length);

			Stopwatch stopWatch = new Stopwatch();
			stopWatch.Start();

			KeyValuePair<User, PVSWrapper.TemplateDataPrivate[]> match;
			_templatesLock.EnterReadLock();
			try
			{
				// Tests users in parallel and keeps a matching entry. If several users match,
				// which one is returned is not fixed; no match yields a default pair whose Key is
				// null.
				match = _sync.AsParallel().FirstOrDefault(p => PVSWrapper.Identify(_sdkHandle, ref testedTemplate, p.Value));
			}
			finally
			{
				_templatesLock.ExitReadLock();
			}

			stopWatch.Stop();
			Trace.WriteLine(string.Format("dorranor: palm identification stopwatch ({0})", stopWatch.ElapsedMilliseconds));

			Marshal.FreeHGlobal(testedTemplate.data);

			user = match.Key;
			return user != null;
		}

		/// <summary>
		/// Returns the live dictionary itself, not a copy, so changes made through it affect the
		/// cache.
		/// </summary>
		internal ConcurrentDictionary<User, PVSWrapper.TemplateDataPrivate[]> GetUsersBiometrics()
		{
			return this._sync;
		}

		/// <summary>
		/// Unknown users give an empty array rather than null.
		/// </summary>
		internal PVSWrapper.TemplateDataPrivate[] GetPalmTemplates(User user)
		{
			return this._sync.ContainsKey(user) ? this._sync[user] : new PVSWrapper.TemplateDataPrivate[0];
		}
		internal int GetUsersCount()
		{
			return this._sync.Count;
		}
	}
}
