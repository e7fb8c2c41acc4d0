/*
 * Splits a fixed-width text line into four string fields by character position.
 */
using System.Runtime.CompilerServices;

namespace FixedWidthRecords
{
	internal class FixedWidthRecord
	{
		public string FirstPart;
		
		public string SecondPart;
		
		public string ThirdPart;
		
		public string FourthPart;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FixedWidthRecord()
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static FixedWidthRecord Parse(string line)
		{
			FixedWidthRecord record = new FixedWidthRecord();
			// Fields take indices 2–10, 12–20, 22–26 and 28–32, skipping one character between
			// each, so a line shorter than 33 characters throws ArgumentOutOfRangeException.
			record.FirstPart = line.Substring(2, 9);
			record.SecondPart = line.Substring(12, 9);
			record.ThirdPart = line.Substring(22, 5);
			record.FourthPart = line.Substring(28, 5);
			return record;
		}
	}
	
}
