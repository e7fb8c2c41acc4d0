/*
 * Exposes the native any2csv function, called with the C calling convention, through a public
 * instance method that returns its integer result unchanged.
 */
using System.Runtime.InteropServices;


namespace any2cvs
{
	public class AnyToCsv
	{
		[DllImport("any2csv.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int any2csv(string p0, string p1, string p2, string p3);

		public int lance_any2csv(string sNomFicEnt, string sFicOut, string sNomRepOut, string sFic_Fmt)
		{
			return AnyToCsv.any2csv(sNomFicEnt, sFicOut, sNomRepOut, sFic_Fmt);
		}
	}
}
