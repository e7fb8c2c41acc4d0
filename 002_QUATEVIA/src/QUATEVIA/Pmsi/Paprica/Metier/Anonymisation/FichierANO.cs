/*
 * Counts the distinct anonymous numbers in the ANO file and stores the count in
 * Moteur.EntierNbNumAnoDistincts. Each line's key is the 17 characters at offset 40, and a
 * Hashtable keeps only the first line number seen for each key. Any failure, including a line
 * shorter than 57 characters, shows an error box and returns false, and the count is then left
 * unchanged.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier.Prive;

namespace  Quatevia.Pmsi.Paprica.Metier.Anonymisation
{
	
	internal class FichierANO
	{
		
		public static bool CalculeNbNumerosAnonymesDistincts()
		{
			
			Hashtable hsNumAnoDist = null;
			string linLu;
			int  numLig;
			string numAno, msgErreur;
			
			try
			{
				hsNumAnoDist = new Hashtable();
				using(StreamReader monStreamReader = new StreamReader(Moteur.FichierAno,Encoding.Default))
				{
					numLig = 0;
					while ((linLu = monStreamReader.ReadLine()) != null)
					{
						
						numLig++;
						numAno = linLu.Substring(40, 17);
						if (! hsNumAnoDist.ContainsKey(numAno))
						{
							// A repeated key is skipped, so the key count equals the number of
							// distinct values whatever their order in the file.
							hsNumAnoDist.Add(numAno,numLig);
						}
					}
				}
				
				Moteur.EntierNbNumAnoDistincts =  hsNumAnoDist.Keys.Count;
				return true;
				
			}
			catch (Exception erExc)
			{
				
				msgErreur = "Un problème s'est produit lors du calcul des numéros anonymes distincts. L'erreur est la suivante : ";
				msgErreur = msgErreur + "\r\n" + "\r\n" + erExc.Message;
				MessageBox.Show(msgErreur, "PAPRICA - Calcul numéros anonymes distincts", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
				
		}
		
	}
}
