/*
 * Converts a binary table file into a text file with one line per record, each line holding a
 * built code and two numbers. GetCounter reads a fixed header and returns how many block
 * descriptors follow. ReadMoreHeaders reads those descriptors into shared fields, each one
 * overwriting the last. DecodTableCCAM uses the last descriptor's block count and position to find
 * an inner offset, reads a second header set there, then an index and the records. Every
 * multi-byte number is read big-endian, one byte at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Security.AccessControl;
using System.Security.Principal;

namespace QUATEVIA.API.PP.LGC
{
	public class CcamBin2Txt
	{
		private char[] mNomBloc;
		private char[] mChamp1;
		private char[] mChamp2;
		private char[] mChamp3;
		private char[] mChamp4;
		private char[] mChamp5;
		private char[] mEntete;
		private int mNbBlocs;
		private double mPosTable;
		private double mTailleTable;

		public void DecodTableCCAM(string TabName, string OutName)
		{
			string Proc;
			int i, j, k, SeqNbr, Ptr, BegOfsGlb, BegOfsTmp, NbBlocs;
			long PosTmp, Val1, Val2;

			FileStream FIP = null;
			BinaryReader BIN = null;
			StreamWriter FOU = null;

			try
			{
				FIP = new FileStream(TabName, FileMode.Open);
				BIN = new BinaryReader(FIP, Encoding.Default);

				ReadMoreHeaders(BIN, GetCounter(BIN));
				NbBlocs = mNbBlocs;
				FIP.Seek((long)mPosTable, SeekOrigin.Begin);
				// Skips NbBlocs - 1 ten-byte entries and 6 bytes of the last entry, so the next 4
				// bytes are the offset of the inner header set.
				for (i = 0; i < NbBlocs - 1; ++ i)
				{
					BIN.ReadBytes(10);
				}
				BIN.ReadBytes(6);
				FIP.Seek((long)(BIN.ReadByte() * Math.Pow(256, 3) + BIN.ReadByte() * Math.Pow(256, 2) + BIN.ReadByte() * 256 + BIN.ReadByte()), SeekOrigin.Begin);

				ArrayList ArrSeq = new ArrayList();
				ArrayList ArrNb = new ArrayList();
				Ptr = 0;
				BegOfsGlb = 0;
				BegOfsTmp = 0;

				ReadMoreHeaders(BIN, GetCounter(BIN));

				FOU = new StreamWriter(OutName, false, Encoding.Default);

				// On lit la position des blocs
				for (k = 0; k < 26; ++ k) 
				{
					for (j = 0; j < 26; ++ j) 
					{
						for (i = 0; i < 26; ++ i) 
						{
							// Each prefix AAA to ZZZ has a cumulative 2-byte pointer, and its
							// difference from the previous pointer is that prefix's record count.
							// For example, pointers 0, 3, 3, 7 give AAA none, AAB 3, AAC none and
							// AAD 4.
							Ptr = BIN.ReadByte() * 256 + BIN.ReadByte();
							BegOfsTmp = Ptr - BegOfsGlb;
							if (BegOfsTmp > 0)
							{
								ArrSeq.Add(((char) (k + 65)).ToString() + ((char) (j + 65)).ToString() + ((char) (i + 65)).ToString());
								ArrNb.Add(BegOfsTmp);
							}
							BegOfsGlb = Ptr; // Pour la position de début du bloc suivant
						} // For i
					} // For j
				} // For k

				Proc = "";
				PosTmp = FIP.Position;
				Val1 = 0;
				Val2 = 0;
				for (SeqNbr = 0; SeqNbr < ArrSeq.Count; ++ SeqNbr)
				{
					for (k = 0; k < Convert.ToInt32(ArrNb[SeqNbr]); ++ k)
					{
						// For example, prefix ABC, byte 3 and bytes 0x00 0x2A give "ABCD0042",
						// since 3 + 65 is 'D' and 0x2A is 42.
						Proc = (string)ArrSeq[SeqNbr] + ((char) (BIN.ReadByte() + 65)).ToString() + Convert.ToString(BIN.ReadByte() * 256 + BIN.ReadByte()).PadLeft(4, '0');
						PosTmp = FIP.Position;
						Val1 = BIN.ReadByte() * 256 + BIN.ReadByte();
						Val2 = BIN.ReadByte() * 256 + BIN.ReadByte();
						FIP.Position = PosTmp + 4L;
						FOU.WriteLine(StringDecoder.ac("ewAwAH0AOwB7ADEAfQA7AHsAMgB9AA=="), Proc, Val1, Val2);
					} // K
				} // Seq
			}
			finally
			{
				// Closes in reverse order of opening, and skips any stream whose opening failed.
				if (FOU != null)
				{
					FOU.Close();
				}
				if (BIN != null)
				{
					BIN.Close();
				}
				if (FIP != null)
				{
					FIP.Close();
				}
			}
		}
		
		#region Méthodes techniques
		
		/// <summary>
		/// Reads 18 chars to discard, then 8 chars stored as the header, then the count from a
		/// single byte, so the count is between 0 and 255.
		/// </summary>
		private int GetCounter(BinaryReader BIN)
		{
			int Cpt;

			Cpt = 0;
			BIN.ReadChars(18);
			mEntete = BIN.ReadChars(8);
			BIN.ReadByte();
			Cpt = Convert.ToInt16(BIN.ReadByte());
			BIN.ReadBytes(4);
			return Cpt;
		}

		private void ReadMoreHeaders(BinaryReader BIN, int Cpt)
		{
			// With a count of zero, no fields change, so the caller keeps the previous
			// descriptor's values.
			for (int i = 1; i <= Cpt; ++i) 
			{
				mNomBloc = BIN.ReadChars(8);
				mChamp1 = BIN.ReadChars(2);
				mChamp2 = BIN.ReadChars(2);
				mChamp3 = BIN.ReadChars(2);
				mChamp4 = BIN.ReadChars(2);
				mChamp5 = BIN.ReadChars(2);
				mNbBlocs = BIN.ReadByte() * 256 + BIN.ReadByte();
				BIN.ReadBytes(2);
				mTailleTable = BIN.ReadByte() * Math.Pow(256, 3) + BIN.ReadByte() * Math.Pow(256, 2) + BIN.ReadByte() * 256 + BIN.ReadByte();
				mPosTable = BIN.ReadByte() * Math.Pow(256, 3) + BIN.ReadByte() * Math.Pow(256, 2) + BIN.ReadByte() * 256 + BIN.ReadByte();
				BIN.ReadBytes(3);
			}
		}
		#endregion
	}
} // Namespace
