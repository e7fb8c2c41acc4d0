// Stand-in du runtime qui masque les chaînes et les ressources du code (appels du type
// StringResources.ResourceStrings.AWp9yypC4(n)). Il ne décode rien et ne rend aucun texte en clair :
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
