/*
 * Holds a pattern that matches exactly nine digits and nothing else.
 */
namespace Quatevia.Pmsi.Paprica.Metier
{
	class CstFormatRSF
	{
		public static string numEnt = @"^[0-9]{9}$";
	}
}
