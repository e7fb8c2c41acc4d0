/*
 * Wraps the native any2csv function from any2csv.dll, called with the cdecl convention.
 */
using System.Runtime.InteropServices;

namespace any2cvs
{
	/// <summary>
	/// Description résumée de AnyToCsv.
	/// </summary>
	public class AnyToCsv
	{

		
		[DllImport("any2csv.dll", CallingConvention = CallingConvention.Cdecl)]
		private static extern int any2csv(string sNomFicEnt, string sFicOut, string sNomRepOut, string sFic_Fmt);

		/// <summary>
		/// Passes the four strings through unchanged and returns the native int as is.
		/// </summary>
		public int lance_any2csv(string sNomFicEnt, string sFicOut, string sNomRepOut, string sFic_Fmt)
		{
			return any2csv(sNomFicEnt, sFicOut, sNomRepOut, sFic_Fmt);
		}

	}
}
