/*
 * Builds the ANO file from the final RSF file. CreerANO first mounts the virtual FOIN drive and
 * loads the TRA file. GenererRSFFinalEnrATrie then copies the type "A" records to a workspace file
 * and sorts it with an external sort routine. CreerANO reads the sorted records and, for each new
 * identifier at offset 20, builds a fixed-width input for Magic through AnonymiserVID, which
 * leaves its result in the shared static lAnoH. It then writes one ANO line that combines that
 * result, two TRA database lookups and the CalcIdSej value. Errors are shown in message boxes and
 * become a false return.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QUATEVIA.API.PP.COMMUN.MAGIC;
using QUATEVIA.API.PP.UTILS.BD;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	internal class CreationFicANO
	{
		
		public static bool CreerANO()
		{

			string sRSFIn, sRSFOut, vidh, codeRPSS, idsej;
			string sErrAno = string.Empty;
			string sEnr, sMess;

			try
			{
				Quatevia.Pmsi.Commun.VirtualFoin.MonteDisquetteFOIN();


				// A failure here returns false without any message from this method.
				if( !TraiterRPSS.ChargerFicTra()  ) 
				{
					return false;
				}

			
				if (GenererRSFFinalEnrATrie() == false)
				{
					sMess= "Une erreur s'est produite lors de la récupération des enregistrements de type A du fichier RSF. ";
					sMess+="Le traitement ne peut pas continuer.";
					MessageBox.Show(sMess, "PAPRICA - Récupération du fichier ANO", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Suivi.Renseigne("Problème lors de la création du fichier ANO", Cursors.Default);				
					return false;
				}

				QUATEVIA.API.PP.UTILS.BD.AccesBD objBDGen = new AccesBD(Moteur.ChaineProviderBddPaprica);

				// The sentinel matches no real 9-character identifier, so the first record is
				// always processed. Because the input is sorted on offset 20, records sharing an
				// identifier are adjacent, and only the first one of each run yields an ANO line.
				string pidentpred = "$$$$$$$$$";

				string strCmde = string.Empty;

				string dateFeeNum = string.Empty;

				using (StreamReader monStreamReader = new StreamReader(MoteurPrive.FicRSFFinalEnrATrie,Encoding.Default))
				{		
					using(StreamWriter monStreamWriter = new StreamWriter(Moteur.FichierAno, false, Encoding.Default))
					{			
						while ((sRSFIn = monStreamReader.ReadLine()) != null)
						{
                            if (sRSFIn.Substring(0, 1).ToUpper() == "A" && pidentpred != sRSFIn.Substring(20, 9))
                            {
                                int iPosVidMAGIC = 19, iPosModDepMAGIC = 20, iPosProvMAGIC = 21, iPosModAdmMAGIC = 22, iPosIPPMAGIC = 23;

                                // The Magic input is 153 characters long: 26 characters taken from
                                // the record (13+2+2+8+1), then 20 zeros, "V008" and 103 spaces.
                                vidh = sRSFIn.Substring(30, 13) + sRSFIn.Substring(43, 2) + sRSFIn.Substring(64, 2) + sRSFIn.Substring(66, 8) + sRSFIn.Substring(19, 1) + "".PadLeft(20, '0') + "V008" + "".PadLeft(103, ' ');

                                AnonymiserVID(vidh);

                                // An empty result writes no line for this identifier, yet the
                                // identifier still counts as seen for the records that follow.
                                if (!string.IsNullOrEmpty(lAnoH))
                                {
                                    // Code 222 at offset 16 of the anonymised result means
                                    // failure, unless the number at offset 23 is that specific
                                    // value. A failure aborts the whole file.
                                    if (lAnoH.Substring(16, 3) == "222" && lAnoH.Substring(23, 17) != "TPWB9RGYNYAZGYYQC")
                                    {
                                        sErrAno = "Impossible de calculer le numéro anonyme.";
                                        throw (new Exception(sErrAno));
                                    }
                                    else
                                    {
                                        // The output line starts with 9+9 characters from offsets
                                        // 1 and 10, then "003" padded to 6 characters.
                                        sEnr = sRSFIn.Substring(1, 9);
                                        sEnr += sRSFIn.Substring(10, 9);
                                        sEnr += "003   ";
                                        // The query returns DATEENT followed by DATESOR, or 8
                                        // spaces when DATESOR is null, for the TRA row with the
                                        // highest numeric NUMSEQFACT for this identifier. Single
                                        // quotes in the identifier are doubled for the SQL
                                        // literal. Its first 8 characters are later passed to
                                        // CalcIdSej as the reference date.
                                        dateFeeNum = objBDGen.doREQ_SEL(string.Format("select DATEENT+ iif(datesor is null,'        ',datesor) from tra where nument = '{0}' and (cdbl(numseqfact) = (SELECT  MAX(CDBL(NUMSEQFACT)) FROM TRA WHERE NUMENT ='{0}'))", sRSFIn.Substring(20, 9).Replace("'", "''"))).ToString();
                                        sEnr += dateFeeNum.Substring(2, 6);
                                        sEnr += lAnoH.Substring(iPosVidMAGIC, 1);
                                        sEnr += lAnoH.Substring(iPosModDepMAGIC, 1);
                                        sEnr += lAnoH.Substring(iPosProvMAGIC, 1);
                                        sEnr += lAnoH.Substring(iPosModAdmMAGIC, 1);
                                        sEnr += "00";
                                        // The 6-character stay value is split around the
                                        // 17-character anonymous number: its last character goes
                                        // before it and its first five after it.
                                        idsej = CalcIdSej(lAnoH.Substring(iPosIPPMAGIC, 17), dateFeeNum.Substring(0, 8));
                                        sEnr += idsej.Substring(5, 1);
                                        sEnr += lAnoH.Substring(iPosIPPMAGIC, 17);
                                        sEnr += idsej.Substring(0, 5);
                                        // Takes NUMSEQENT from the first TRA row that matches the
                                        // identifier.
                                        sEnr += objBDGen.doREQ_SEL("SELECT FIRST(NUMSEQENT) FROM TRA WHERE NUMENT ='" + sRSFIn.Substring(20, 9).Replace("'", "''") + "'").ToString();
                                        sEnr += dateFeeNum;
                                        sEnr += "".PadLeft(138, ' ');
                                        monStreamWriter.WriteLine(sEnr);
                                    }
                                }
                            }

                            // The identifier is updated for every record, whether processed or
                            // skipped, so the comparison always uses the line just read.
                            pidentpred = sRSFIn.Substring(20, 9);
						}
					}
				}

				return true;
			}
			
			catch (Exception erExc)
			{
				string MessageErr = "Problème lors de la création du fichier ANO " + sErrAno;
				MessageErr += "Le traitement ne peut pas continuer. L'erreur est la suivante : ";
				MessageErr = MessageErr + "\r\n" + "\r\n" + erExc.Message;
				MessageBox.Show(MessageErr, "PAPRICA - Création du fichier ANO", MessageBoxButtons.OK, MessageBoxIcon.Error);	
				
				return false;
			}
		}
		
		/// <summary>
		/// The order matters: the sort reads FicRSFFinalEnrA, which is set and filled by the
		/// filtering step.
		/// </summary>
		public static bool GenererRSFFinalEnrATrie()
		{
			
			if (! CreerFichierRSFFinalEnrA())
			{
				return false;
			}
			
			if (! TrierFichierRSFFinalEnrATrie())
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// The method sets the workspace path, then copies only the lines whose first character is
		/// "a" or "A". It returns true whenever it completes; an I/O error or an empty line
		/// (through Substring(0,1)) throws to the caller.
		/// </summary>
		private static bool CreerFichierRSFFinalEnrA()
		{

			string sRSFIn = string.Empty;
			string sCaract1 = string.Empty;

			
			MoteurPrive.FicRSFFinalEnrA = RepAppli.Wks + "RsfTypeA.txt";
			
			using(StreamReader monStreamReader = new StreamReader(MoteurPrive.FicRSFFinal,Encoding.Default))
			{		
				using(StreamWriter monStreamWriter = new StreamWriter(MoteurPrive.FicRSFFinalEnrA, false, Encoding.Default))
				{			
					while ((sRSFIn = monStreamReader.ReadLine()) != null)
					{
						sCaract1 =  sRSFIn.Substring(0,1).ToUpper();
						
						if (sCaract1 == "A")
						{
							monStreamWriter.WriteLine(sRSFIn);
						}
					}
				}
			}

			return true;
		}
		
		/// <summary>
		/// The method writes a command file for goTrific naming the input and output files, CR LF
		/// delimited lines, and two ascending 9-character string keys at offsets 20 and 48. An
		/// existing output file is deleted first. A nonzero return code from goTrific gives false,
		/// and an exception shows a warning and gives false.
		/// </summary>
		public static bool TrierFichierRSFFinalEnrATrie()
		{
			
			String MessageErr, ficCmdTri;
			ulong nbLCmd, nbLSor;
            
            System.IO.FileStream stFicTriATri = null;
            System.IO.StreamWriter fmtFicTriATri = null;
            {
				try
				{
		
					MoteurPrive.FicRSFFinalEnrATrie = RepAppli.Wks + "FichierTypeATrie.txt";
		
					ficCmdTri = RepAppli.Wks + "triTypeA.ssp";
                    stFicTriATri = new FileStream(ficCmdTri, FileMode.Create, FileAccess.ReadWrite);
                    fmtFicTriATri = new StreamWriter(stFicTriATri, Encoding.Default);
					
					if (System.IO.File.Exists(MoteurPrive.FicRSFFinalEnrATrie))
					{
						System.IO.File.Delete(MoteurPrive.FicRSFFinalEnrATrie);
					}
					
					fmtFicTriATri.WriteLine("INPUTFILE(" + MoteurPrive.FicRSFFinalEnrA + ")");
					fmtFicTriATri.WriteLine("OUTPUTFILE(" + MoteurPrive.FicRSFFinalEnrATrie + ")");
					fmtFicTriATri.WriteLine("FILETYPE(DELIMITED," + '\u0022' + "0x00" + '\u0022' + " ," + '\u0022' + "0x0D,0x0A" + '\u0022' + ")");
					fmtFicTriATri.WriteLine("KEY(String,ASC,0,"  + 20 + ",9)");					
					fmtFicTriATri.WriteLine("KEY(String,ASC,0,"  + 48 + ",9)");
					// The writer is closed before goTrific runs so that the command file is
					// complete on disk; the second Close in finally is then harmless.
					fmtFicTriATri.Close();
					
                    if (AppelDllExternes.goTrific(ficCmdTri, out nbLCmd, out nbLSor) != 0)
					{
						return false;
					}
					
					return true;
				}
				
				catch (Exception erExctri)
				{

					MessageErr = "Erreur lors de la création du fichier temporaire de tri du fichier RSF type A final. ";
					MessageErr += "L'erreur est la suivante : ";
					MessageErr = MessageErr + "\r\n" + "\r\n" + erExctri.Message;
					MessageBox.Show(MessageErr, "PAPRICA - Tri du fichier RAPSS modifié", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		
					return false;
				}
				finally
				{
					if (fmtFicTriATri != null)
					{
						fmtFicTriATri.Close();
					}
                    if (stFicTriATri != null)
					{
                        stFicTriATri.Close();
					}
				}
			}
				
		}


        /// <summary>
        /// Shared state between AnonymiserVID and CreerANO: it holds the result of the last Magic
        /// call and is read right after that call.
        /// </summary>
        public static string lAnoH = string.Empty;
        /// <summary>
        /// Runs Magic on one 153-character input. On any exception it shows a message, clears lAnoH
        /// and rethrows, so CreerANO stops at its outer catch.
        /// </summary>
        private static void AnonymiserVID(string vidh)
        {

            Magic oMagic = new Magic();
            try
            {
                oMagic.VidHosp = vidh;
                oMagic.Init();
                oMagic.Process();
                lAnoH = oMagic.AnoHosp;
            }
            catch
            {
                string sMsg = "Problème de lecture du fichier image (fichier non trouvé ou détérioré)";
                MessageBox.Show(sMsg, "Anonymisation du fichier RSF", MessageBoxButtons.OK, MessageBoxIcon.Information);
                lAnoH = string.Empty;
                throw;
            }
        }


		/// <summary>
		/// Returns a 6-character value from a 17-character number and a DDMMYYYY date, which is
		/// parsed as DD/MM/YYYY under the current culture. A year before 1940 gives "XXXXX2", and
		/// any exception (a bad date, or IPP shorter than 17) gives "XXXXX1". Otherwise the
		/// character codes of the 17 characters are summed into a reference date, and the absolute
		/// day gap to DateRef is returned padded to 5 digits, followed by "0".
		/// </summary>
		public static string CalcIdSej (string IPP, string DateRef)
		{
			try
			{

				string lstrDateRef =  DateRef.Substring(0, 2)+"/"+DateRef.Substring(2, 2)+"/"+DateRef.Substring(4, 4) ;
				DateTime objDate = DateTime.Parse(lstrDateRef);

				if (objDate.Year < 1940 )
				{
					return "XXXXX2"; 
				}

				else
				{
					int lReste = 0;
					for (int i=0;  i<17; i++ )
					{
						lReste = lReste + IPP[ i];
					}
	
					// Day is 1 to 27 and month 1 to 11, so the date is always valid. For example,
					// a sum of 1200 gives 1200%27=12 and 1200%11=1, so the reference date is
					// 13/02/1941.
					int Jour = lReste%27+1;
					int Mois = lReste%11 +1;
					int Anne = 1940 + lReste%11;

					DateTime objDate2 = DateTime.Parse(Jour.ToString().PadLeft(2, '0')+"/"+Mois.ToString().PadLeft(2, '0')+"/"+Anne.ToString().PadLeft(4, '0')) ;
					TimeSpan objDateDif = objDate.Subtract(objDate2);

					// Both dates fall at midnight, so TotalDays prints a whole number. PadLeft
					// never truncates, so the result has 6 characters only while the gap is under
					// 100000 days.
					return objDateDif.Duration().TotalDays.ToString().PadLeft(5,'0')+"0";
				}
			}
			catch
			{
					return "XXXXX1";
			}

			
		}
	}
}
