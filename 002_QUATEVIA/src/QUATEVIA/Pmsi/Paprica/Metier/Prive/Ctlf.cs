/*
 * Produces two error report files from the invoice error list: first a semicolon-separated report,
 * then a fixed-width export keyed by sequence numbers. CreerCTLF runs them in that order and stops
 * at the first failure. The order matters because the first step loads the error entries into
 * MoteurPrive.ColListErrRSF, which the second step joins against the TRA file. Each step reports a
 * failure in a message box and returns false.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Quatevia.Pmsi.Paprica.Metier.Prive
{
	class Ctlf
	{
		public static bool CreerCTLF()
		{
			if (!CreerCTLFUtil()) return false;
			if (!CreerCTLFExport()) return false;
			return true;
		}


		#region CTLF util graph
		/// <summary>
		/// Each error line holds a 9-character entry number, a 9-character invoice number, a
		/// one-character type and a 3-character code; numbers are zero-padded to 9 so they compare
		/// equal across files.
		/// </summary>
		private static bool CreerCTLFUtil()
		{
			StreamWriter swCtlf = null;
			try
			{
				List<ErrRSF> lst = File.ReadAllLines(FicAppli.RSF.ficLstErrFact, Encoding.Default).Select(lig => new ErrRSF { NO_ENT = lig.Substring(0, 9).Trim().PadLeft(9, '0'), NO_FAC = lig.Substring(9, 9).Trim().PadLeft(9, '0'), TYPE = lig.Substring(18, 1), CODE_ERR = lig.Substring(19, 3) }).ToList();
				// The shared list is appended to rather than replaced, so entries from earlier
				// calls remain.
				MoteurPrive.ColListErrRSF.AddRange(lst);

				swCtlf = new StreamWriter(MoteurPrive.FicCTLFUtil, false, Encoding.Default);
				swCtlf.WriteLine("FINESS;ANNEE;MOIS;TYPE;NOENT;NOFACT;NBERR;LISTERR");

				// One output line per entry, invoice and type, sorted in that order.
				var lstt = from a in MoteurPrive.ColListErrRSF
					   orderby a.NO_ENT.Trim().PadLeft(9, '0'), a.NO_FAC.Trim().PadLeft(9, '0'), a.TYPE
					   group a by new { NO_ENT = a.NO_ENT.Trim().PadLeft(9, '0'), NO_FAC = a.NO_FAC.Trim().PadLeft(9, '0'), a.TYPE } into g
					   select g;

				StringBuilder sb = new StringBuilder();
				foreach (var o in lstt)
				{
					// Counts distinct codes, capped at 999 and padded to three digits; codes
					// '012', '012', '045' give '002' followed by '012|045'.
					swCtlf.Write("{0};{1};{2};{3};{4};{5};{6};", Moteur.ChaineNoFiness, Moteur.ChaineAnnee, Moteur.ChainePeriode.PadLeft(2, '0'), o.Key.TYPE, o.Key.NO_ENT, o.Key.NO_FAC, Math.Min(o.Select(o2 => o2.CODE_ERR).Distinct().Count(), 999).ToString().PadLeft(3, '0'));
					foreach (string s in o.Select(o2 => o2.CODE_ERR).Distinct().Take(999))
						sb.AppendFormat("{0}|", s);
					// A group is never empty, so the trailing separator is always present to cut;
					// clearing the builder readies it for the next group.
					if (sb.Length > 0)
					{
						string s2 = sb.ToString();
						swCtlf.Write(s2.Substring(0, s2.Length - 1));
						sb.Remove(0, sb.Length);
					}
					swCtlf.WriteLine();
				}
				return true;
			}
			catch (Exception Ex)
			{
				string Mess;

				Mess = "Une erreur s'est produite lors de la création du fichier de contrôle des factures. ";
				Mess += "L'erreur est la suivante : ";
				Mess += System.Environment.NewLine + System.Environment.NewLine + Ex.Message;

				MessageBox.Show(Mess, "PAPRICA - Création du fichier CTLF de rapport", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			finally
			{
				if (swCtlf != null) swCtlf.Close();
			}

		}
		#endregion

		#region CTLF export anonymisé PMSI


		private static bool CreerCTLFExport()
		{
			StreamWriter swCtlfExport = null;
			try
			{
				string FicRSFEssai = Moteur.FichierTRA;
				// A TRA line shorter than 28 characters makes FicTra.parse throw, which ends this
				// step through the catch.
				var l = File.ReadAllLines(FicRSFEssai, Encoding.Default).Select(lig => FicTra.parse(lig)).ToList();

				// Matches on the padded entry number, then filters on the padded invoice number,
				// giving one row per TRA line and matching error.
				var listelDrh = from a in l
							join b in MoteurPrive.ColListErrRSF on a.NoEntree.Trim().PadLeft(9, '0') equals b.NO_ENT.Trim().PadLeft(9, '0')
							where a.NoFacture.Trim().PadLeft(9, '0') == b.NO_FAC.Trim().PadLeft(9, '0')
							select new NoSeqSejNoSeqFac() { NoSeqSej = a.NoSeqSej, NoSeqFac = a.NoSeqFac, CodeErr = b.CODE_ERR };

				List<NoSeqSejNoSeqFac> listFinal = listelDrh.ToList<NoSeqSejNoSeqFac>();

				var lstt = from e in listFinal
						   orderby e.NoSeqSej, e.NoSeqFac
						   group e by new { e.NoSeqSej, e.NoSeqFac } into f
						   select f;

				swCtlfExport = new StreamWriter(MoteurPrive.FicCTLFExport, false, Encoding.Default);
				foreach (var u in lstt)
				{
					// Fields are written back to back with no separator, and the codes follow the
					// count unseparated, e.g. two codes give '002012045'.
					swCtlfExport.Write("{0}{1}{2}{3}{4}{5}"
						, Moteur.ChaineNoFiness
						, Moteur.ChaineAnnee
						, Moteur.ChainePeriode.PadLeft(2, '0')
						, u.Key.NoSeqSej
						, u.Key.NoSeqFac
						, Math.Min(u.Select(v => v.CodeErr).Distinct().Count(), 999).ToString().PadLeft(3, '0'));
					foreach (string s in u.Select(v => v.CodeErr).Distinct().Take(999))
						swCtlfExport.Write(s);
					swCtlfExport.WriteLine();

				}
				return true;
			}
			catch (Exception E)
			{
				string Mess;
				Mess = "Une erreur s'est produite lors de la création du fichier de contrôle des factures. ";
				Mess += "L'erreur est la suivante : ";
				Mess += System.Environment.NewLine + System.Environment.NewLine + E.Message;

				MessageBox.Show(Mess, "PAPRICA - Création du fichier CTLF d'export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			finally
			{
				if (swCtlfExport != null) swCtlfExport.Close();
			}
		}
		#endregion
	}
}
