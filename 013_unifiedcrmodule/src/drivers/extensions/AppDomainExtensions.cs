/*
 * Adds a handler to the current domain that loads the assembly at the given path when a requested
 * assembly's simple name equals that file's name.
 */
using System.Reflection;

namespace unifiedcr.module.drivers.extensions;

internal static class AppDomainExtensions
{
	public static void ResolveAssembly(this AppDomain appDomain, string path)
	{
		ResolveEventHandler eventHandler = (sender, args) =>
		{
			var asmName = new AssemblyName(args.Name);
			var name = Path.GetFileNameWithoutExtension(path);
			if (asmName.Name != name)
			{
				return null;
			}

			return Assembly.LoadFrom(path);
		};
		AppDomain.CurrentDomain.AssemblyResolve += eventHandler;
	}
}
