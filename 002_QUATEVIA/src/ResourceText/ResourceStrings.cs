/*
 * Holds one static string, filled by the static constructor from TextLookup after
 * Initializer.Instance.EnsureInitialized runs.
 */
using System.Runtime.CompilerServices;

namespace ResourceText
{
	internal class ResourceStrings
	{
		public static string LoadedText;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ResourceStrings()
		{
			Initializer.Instance.EnsureInitialized();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ResourceStrings()
		{
			Initializer.Instance.EnsureInitialized();
			ResourceStrings.LoadedText = TextLookup.Lookup(77604);
		}
	}
}
