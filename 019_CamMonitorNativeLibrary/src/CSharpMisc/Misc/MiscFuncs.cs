using System;
using System.Runtime.InteropServices;

namespace CSharpMisc.Misc
{
	/// <summary>
	/// Marks a field of the SDK object that receives the DllManager when the SDK is loaded.
	/// </summary>
	public class DllHolder : Attribute
	{
	}

	/// <summary>
	/// Goes on the SDK type: LoadSdk takes NameX86 when IntPtr.Size is 4, otherwise NameX64.
	/// </summary>
	public class ArchDependentDll : Attribute
	{
		public string NameX86 { get; set; }
		public string NameX64 { get; set; }
	}

	/// <summary>
	/// Name is looked up first; UnmanagedName is tried only if Name resolves to zero and
	/// UnmanagedName is not empty.
	/// </summary>
	public class DllProc : Attribute
	{
		public string Name { get; set; }
		public string UnmanagedName { get; set; }
	}

	public class DllManager : IDisposable
	{
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr LoadLibrary(string dllPath);
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool FreeLibrary(IntPtr hModule);
		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);
		IntPtr m_dllHandle;
		/// <summary>
		/// Only a library this instance loaded itself is freed on Dispose.
		/// </summary>
		bool m_isNeedFree = true;

		public DllManager(string dllFilePath)
		{
			m_dllHandle = LoadLibrary(dllFilePath);
		}

		/// <summary>
		/// Wraps a handle loaded elsewhere without taking ownership, so Dispose never frees it.
		/// </summary>
		public DllManager(IntPtr dllHandle)
		{
			m_dllHandle = dllHandle;
			m_isNeedFree = false;
		}

		public void Dispose()
		{
			// Clearing the handle and flag makes a second Dispose a no-op.
			if (IsValid() && m_isNeedFree)
			{
				FreeLibrary(m_dllHandle);
				m_dllHandle = IntPtr.Zero;
				m_isNeedFree = false;
			}
		}

		public bool IsValid()
		{
			return m_dllHandle != IntPtr.Zero;
		}

		public IntPtr GetProcAddress(string procName)
		{
			if (IsValid())
			{
				return GetProcAddress(m_dllHandle, procName);
			}
			return IntPtr.Zero;
		}

		/// <summary>
		/// With an external manager the attribute lookup is skipped. Only the first
		/// ArchDependentDll found is used, and without one the result is default(T) with no library
		/// loaded.
		/// </summary>
		public static T LoadSdk<T>(T sdk, DllManager externalManager = null)
		{
			if (externalManager != null)
			{
				return loadFromDllHandler<T>(sdk, externalManager);
			}

			foreach (var attribute in typeof(T).GetCustomAttributes(false))
			{
				var dllAttribute = attribute as ArchDependentDll;
				if (dllAttribute != null) 
				{
					if (IntPtr.Size == 4)
					{
						return loadFromDll<T>(sdk, dllAttribute.NameX86);
					}
					else
					{
						return loadFromDll<T>(sdk, dllAttribute.NameX64);
					}
				}
			}
			return default(T);
		}

		private static T loadFromDll<T>(T sdk, string dllPath)
		{
			// A failed LoadLibrary leaves a zero handle, so every lookup through this manager
			// returns zero.
			return loadFromDllHandler<T>(sdk, new DllManager(dllPath));
		}


		private static T loadFromDllHandler<T>(T sdk, DllManager dllManager)
		{
			//Now, we read all members of sdk object:
			//1) we prepared all fields of T object are DllManager and functions
			foreach (var field in typeof(T).GetFields())
			{
				foreach (var attribute in field.GetCustomAttributes(true))
				{
					if (attribute is DllHolder) //2) if member is DllManager we set our dll manager to this member
					{
						field.SetValue(sdk, dllManager);
					}

					var dllProcAttribute = attribute as DllProc;
					//3) if member contains DllProc attribute we try to load proc by names in it
					if (dllProcAttribute != null)
					{
						var managedProcAddress = dllManager.GetProcAddress(dllProcAttribute.Name);
						if (managedProcAddress == IntPtr.Zero)
						{
							var forManagedName = dllProcAttribute.UnmanagedName;
							if (!string.IsNullOrEmpty(forManagedName))
							{
								managedProcAddress = dllManager.GetProcAddress(forManagedName);
							}
						}
						// If neither name resolves, the field is left null (what
						// NativeCamMonitorVersionedLoader.IsAvailable checks). FieldType
						// must be a delegate type.
						field.SetValue(sdk, managedProcAddress == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(managedProcAddress, field.FieldType));
					}
				}
			}
			return sdk;
		}

	}
}
