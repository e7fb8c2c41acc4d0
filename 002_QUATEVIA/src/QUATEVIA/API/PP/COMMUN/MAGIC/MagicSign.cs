/*
 * Turns the first four bytes from CRC32.Crc32 into an Int32, printed as uppercase hex zero-padded
 * to eight characters.
 */
using System;

namespace QUATEVIA.API.PP.COMMUN.MAGIC
{
	public class MagicSign
	{
		public static string ComputeChecksum(string DataToSign)
		{
			string result;
			try
			{
				CRC32.Init();
				result = BitConverter.ToInt32(CRC32.Crc32(DataToSign), 0).ToString("X").PadLeft(8, '0');
			}
			catch
			{
				throw;
			}
			return result;
		}
	}
	
}
