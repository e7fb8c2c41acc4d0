/*
 * Holds two public string fields, NumEntree and NoSeqSej, and no logic.
 */
namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	public class RSFANumEntNumSeqSej
	{
		public string NumEntree;
		public string NoSeqSej;
	}
}
