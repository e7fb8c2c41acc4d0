/*
 * Splits a fixed-width line into entry and invoice numbers of 9 characters each and two
 * 5-character sequence numbers.
 */
namespace Quatevia.Pmsi.Paprica.Metier
{
	class FicTra
	{
		public string NoEntree;
		public string NoFacture;
		public string NoSeqSej;
		public string NoSeqFac;
		public static FicTra parse(string l)
		{
			return new FicTra { NoEntree = l.Substring(0, 9), NoFacture = l.Substring(9, 9), NoSeqSej = l.Substring(18, 5), NoSeqFac = l.Substring(23, 5) };
		}
	}
}
