/*
 * Checks and computes an application signature. Verification reads the signature attribute from
 * the configuration file under sys in the startup folder and compares it with the value passed in.
 * A mismatch or any read failure shows an error and returns false. Calcul builds a fixed list of
 * program, format, reference and table files below a given folder and checks that each exists.
 * Only when all of them exist does it pass the list to UtilPOP.ControlIntegrite.CalculVersion;
 * otherwise it returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using Quatevia.Pmsi.Paprica.Metier.Utilite;

namespace Quatevia.Pmsi.Paprica.Metier.Versionnalisation
{
	class SignatureApplication
	{
		public static bool Verification(string sSgnACmp)
		{
			string sSignature = string.Empty;
			string sFichier = string.Empty;
			XmlTextReader reader = null;
			try
			{
				sFichier = Application.StartupPath + "\\sys\\paprica.cfg";

				reader = new XmlTextReader(sFichier);
				// The whole document is scanned, so if several matching elements occur, the
				// attribute of the last one is kept.
				while (reader.Read())
				{
					if (reader.Name == "paprica" && reader.NodeType == XmlNodeType.Element)
						sSignature = reader.GetAttribute("signature");
				}

				// String inequality here is exact and case-sensitive.
				if (sSignature != sSgnACmp)
				{
					MessageBox.Show("Signature de l'application incorrecte, veuillez réeffectuer la mise à jour. L'application va fermer." + sSgnACmp, "Vérification de la signature de Paprica", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Une erreur est survenue lors du contrôle de la signature de l'application, veuillez réeffectuer la mise à jour. Le message d'erreur est le suivant : " + ex.Message, "Vérification de la signature de Paprica", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally { if (reader != null) reader.Close(); }
		}

		public static string Calcul(string s)
		{

			// Each relative path is appended to s with a backslash; the array goes to
			// CalculVersion in this list order.
			List<string> sFichiers = new List<string>();
			bool b = true;
			string err = "";
			string sdefaut;

			sFichiers.Add(s + "\\any2csv.dll");
			sFichiers.Add(s + "\\Quatevia.Commun.ParametrageRepertoire.dll");
			sFichiers.Add(s + "\\Quatevia.ePOP3.dll");
			sFichiers.Add(s + "\\Quatevia.ePOP3.Interface.Client.dll");
			sFichiers.Add(s + "\\Quatevia.Network.dll");
			sFichiers.Add(s + "\\Quatevia.Pmsi.Paprica.Metier.dll");
			sFichiers.Add(s + "\\Quatevia.Tools.dll");
			sFichiers.Add(s + "\\Quatevia.Windows.Forms.dll");
			sFichiers.Add(s + "\\atihutils.dll");
			sFichiers.Add(s + "\\QuateviaZipNetLib.dll");
			sFichiers.Add(s + "\\ControlIntegrite.dll");
			sFichiers.Add(s + "\\crcmagic.dll");
			sFichiers.Add(s + "\\CtlHadCore.dll");
			sFichiers.Add(s + "\\Etape1Cs.dll");
			sFichiers.Add(s + "\\etape2.dll");
			sFichiers.Add(s + "\\GestionArchivePOP.dll");
			sFichiers.Add(s + "\\letclehad.dll");
			sFichiers.Add(s + "\\libCtlRPSS.dll");
			sFichiers.Add(s + "\\librapss.dll");
			sFichiers.Add(s + "\\libttficpat.dll");
			sFichiers.Add(s + "\\LinqBridge.dll");
			sFichiers.Add(s + "\\magiclib.dll");
			sFichiers.Add(s + "\\PadderHAD.dll");
			sFichiers.Add(s + "\\paprica.exe");
			sFichiers.Add(s + "\\sortsol.dll");
			sFichiers.Add(s + "\\trific.dll");
			sFichiers.Add(s + "\\ZipForge2003.dll");


			sFichiers.Add(s + "\\sys\\fmt\\conv_ehpa.fmt");
			sFichiers.Add(s + "\\sys\\fmt\\info_rpss.fmt");
			sFichiers.Add(s + "\\sys\\fmt\\nosej_noseq.fmt");
			sFichiers.Add(s + "\\sys\\fmt\\rapss_nosej_sseq.fmt");
			sFichiers.Add(s + "\\sys\\fmt\\rpss_ehpa.fmt");
			sFichiers.Add(s + "\\sys\\ref\\ccam.ref");
			sFichiers.Add(s + "\\sys\\ref\\codeactersf.ref");
			sFichiers.Add(s + "\\sys\\ref\\ghsght.ref");
			sFichiers.Add(s + "\\sys\\ref\\nabm.ref");
			sFichiers.Add(s + "\\sys\\ssp\\r1.skl");
			sFichiers.Add(s + "\\tables\\codegeog.tab");
			sFichiers.Add(s + "\\tables\\v34\\ccamchad.tab");
			sFichiers.Add(s + "\\tables\\v34\\diagctrl.tab");
			sFichiers.Add(s + "\\tables\\v34\\hadghpec.tab");
			sFichiers.Add(s + "\\tables\\v34\\reffghad.tab");
			sFichiers.Add(s + "\\tables\\v34\\transint.tab");
			sFichiers.Add(s + "\\tables\\v34\\transstd.tab");
			sFichiers.Add(s + "\\tables\\v45\\ccamchad.tab");
			sFichiers.Add(s + "\\tables\\v45\\diagctrl.tab");
			sFichiers.Add(s + "\\tables\\v45\\hadghpec.tab");
			sFichiers.Add(s + "\\tables\\v45\\reffghad.tab");
			sFichiers.Add(s + "\\tables\\v45\\transint.tab");
			sFichiers.Add(s + "\\tables\\v45\\transstd.tab");

			try
			{
				// Every file is checked before anything is reported, so err collects all missing
				// paths, each preceded by a space, for a single warning.
				foreach (string sFichier in sFichiers)
				{
					if (!Util.ExisteFichier(sFichier))
					{
						err = err + " " + sFichier;
						b = false;
					}
				}

				if (b)
				{
					sdefaut = UtilPOP.ControlIntegrite.CalculVersion(sFichiers.ToArray());
				}
				else
				{
					MessageBox.Show("Il manque le(s) fichier(s) indispensable(s) : " + err, "Avertissement", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					sdefaut = string.Empty;
				}
			}
			catch
			{
				// Any exception from the checks or the calculation is reported as a missing file
				// and also yields an empty result.
				MessageBox.Show("Il manque un fichier pour le calcul de la signature de l'application, veuillez ré-installer le logiciel.", "Calcul de la signature applicative", MessageBoxButtons.OK, MessageBoxIcon.Error);
				sdefaut = string.Empty;
			}
			return sdefaut;
		}
	}
}
