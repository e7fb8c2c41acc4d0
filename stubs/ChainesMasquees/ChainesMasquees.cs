// Stand-in du runtime qui masque les chaînes et les ressources du code (appels du type
// StringResources.ResourceStrings.AWp9yypC4(n), StringDecoder.ac("…"), TextLookup.Lookup(n),
// Resources.StringTable.GetString(n), moMth4IVflwS6IeqER.g.CMHU869m3(n),
// Initializer.Instance.EnsureInitialized()). Il ne décode rien et ne rend aucun texte en clair :
// chaque appel rend une chaîne vide ; un travail qui a besoin de ces chaînes ne fonctionne pas.
namespace StringResources
{
	internal static class ResourceStrings
	{
		internal static string AWp9yypC4(int n)
		{
			return string.Empty;
		}
	}
}

namespace App.Placeholders
{
	internal static class Placeholder
	{
		internal static void Prime()
		{
		}
	}
}

internal static class StringDecoder
{
	internal static string ac(string s)
	{
		return string.Empty;
	}
}

internal static class TextLookup
{
	internal static string Lookup(int n)
	{
		return string.Empty;
	}
}

internal sealed class Initializer
{
	internal static readonly Initializer Instance = new Initializer();

	internal void EnsureInitialized()
	{
	}
}

namespace Resources
{
	internal static class StringTable
	{
		internal static string GetString(int n)
		{
			return string.Empty;
		}
	}
}

namespace moMth4IVflwS6IeqER
{
	internal static class g
	{
		internal static string CMHU869m3(int n)
		{
			return string.Empty;
		}
	}
}
