using System;
using System.Linq;

namespace DorderixSDKWrapper
{
	// Lib extensions (status polls compare their arrays with it)
	internal static class ArrayExtension
	{
		/// <summary>Same length and equal elements in order; two null arrays are equal.</summary>
		internal static Boolean Compare<T>(this T[] a, T[] b)
		{
			return a == null ? b == null : b != null && a.SequenceEqual(b);
		}
	}
}
