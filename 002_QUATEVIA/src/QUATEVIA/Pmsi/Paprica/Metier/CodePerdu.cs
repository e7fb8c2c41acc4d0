/*
 * Declares an internal class that has only an empty public constructor.
 */
using Quatevia.Pmsi.Paprica.Metier.Prive;
namespace  Quatevia.Pmsi.Paprica.Metier
{
	
	internal class CodePerdu
	{
		
		public  CodePerdu()
		{
		}

		
		
	}
}
