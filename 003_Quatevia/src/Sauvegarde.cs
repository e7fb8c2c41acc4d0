/*
 * Builds backup names stamped with the date and time, zips an input folder and an output folder
 * into a backup folder, and computes a signature over a set of files. MajParam joins the given
 * parameters with a timestamp from CalcDateHeurTt to form both archive names.
 * CreeFichierSignatureDatim copies the files to sign into a temporary folder and sorts them. It
 * stores the result in the static Traitement.signatureDatim and writes it, with a second control
 * value, to sgndatim.ver. It then empties and removes the temporary folder.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using QUATEVIA.API.PP.Commun.Utils;
using Etapes;
using UtilPOP;

public class Sauvegarde
{
    /// <summary>
    /// Archive names set by MajParam, each beginning with a backslash.
    /// </summary>
    string sNomSauvIn, sNomSauvOut;
    string ParamTrait;
    string SIGDATIM = string.Empty;
    string SIGCNAM = string.Empty;
    /// <summary>
    /// Holds temporary files that Dispose deletes.
    /// </summary>
    System.CodeDom.Compiler.TempFileCollection TmpCol;
    public Sauvegarde()
    {
        TmpCol = new System.CodeDom.Compiler.TempFileCollection();
    }

    public string sFicSIGDATIM
    {
        get
        {
            return "toto";
        }
    }
    public string sSngDATIM
    {
        get
        {
            return SIGDATIM;
        }
        set
        {
            SIGDATIM = value;
        }
    }
    public string sSngCNAM
    {
        get
        {
            return SIGCNAM;
        }
        set
        {
            SIGCNAM = value;
        }
    }
    public void MajParam(string sParametres)
    {
        // Construit les noms des sauvegardes à partir des paramètres et de la date du traitement
        string sDateHeur = CalcDateHeurTt();
        // For parameters "p", the result is "p." followed by the 14-digit stamp, and ParamTrait
        // keeps that base without the ".in.zip" or ".out.zip" suffix.
        string sNomBase = sParametres + "." + sDateHeur;

        sNomSauvIn = @"\" + sNomBase + ".in.zip";
        sNomSauvOut = @"\" + sNomBase + ".out.zip";

        this.ParamTrait = sNomBase;
        return;
    }

    public void Initialise()
    {
        return;
    }

    private string CalcDateHeurTt()
    {
        // Créer un nom de répertoire avec valeur constante à partir du jour et de l'heure
        char[] delimiteurJj = { '/', ':' };
        //---------
        DateTime dtTt = System.DateTime.Now;
        string[] aDateCalc;
        // The "d" short date depends on the current culture. The parts come out as day, month and
        // year only for a day/month/year pattern split by '/'. If fewer than three parts come out,
        // the index access below throws IndexOutOfRangeException.
        aDateCalc = dtTt.Date.ToString("d").Split(delimiteurJj);
        // Day and month are padded to two digits, the year to four, then hour, minute and second
        // to two each. So day 5, month 3, at 9:07:03 gives "0503" + year + "090703", 14
        // characters.
        string sNomRepVal = aDateCalc[0].PadLeft(2, System.Convert.ToChar("0"))
                          + aDateCalc[1].PadLeft(2, System.Convert.ToChar("0"))
                          + aDateCalc[2].PadLeft(4, System.Convert.ToChar("0"))
                          + dtTt.Hour.ToString().PadLeft(2, System.Convert.ToChar("0"))
                          + dtTt.Minute.ToString().PadLeft(2, System.Convert.ToChar("0"))
                          + dtTt.Second.ToString().PadLeft(2, System.Convert.ToChar("0"));
        return sNomRepVal;
    }

    /// <summary>
    /// The input archive is created before the output archive. An exception at either step shows
    /// the error and returns false, and nothing already written is removed here.
    /// </summary>
    public static bool CreeZipSauvegardeInOut(string sDirIn, string sDirOut, string sDirSauv, string nomSauvegardeIn, string nomSauvegardeOut)
    {
        try
        {
            QuateviaZipNetLib mZipNetLib = new QuateviaZipNetLib();

            // Compression du dossier d'entrée
            mZipNetLib.FolderToZip = sDirIn;
            mZipNetLib.ZipFileName = sDirSauv + "\\" + nomSauvegardeIn;
            mZipNetLib.ZipFolder();

            // Compression du dossier de sortie
            QuateviaZipNetLib mZipNetLibOut = new QuateviaZipNetLib();
            mZipNetLibOut.FolderToZip = sDirOut;
            mZipNetLibOut.ZipFileName = sDirSauv + "\\" + nomSauvegardeOut;
            mZipNetLibOut.ZipFolder();

            return true;
        }
        catch (Exception mEx)
        {
            MessageBox.Show("La sauvegarde n'a pas pu être effectuée : le traitement ne peut pas se poursuivre. Veuillez relancer le traitement. L'erreur est la suivante : " + mEx.Message, "Sauvegarde - Création des fichiers de sauvegarde", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }

    /// <summary>
    /// The file keeps its name inside sDirIn, overwriting any file already there.
    /// </summary>
    public void AjoutSauvegarde(string sDirIn, string sFicAAj)
    {
        FileInfo pFileInfo = new FileInfo(sFicAAj);
        System.IO.File.Copy(pFileInfo.FullName, sDirIn + @"\" + pFileInfo.Name, true);
        return;
    }

    #region ROUTINES SIGNATURE DATIM ET SIGNATURE CNAM 
    public static bool CreeFichierSignatureDatim(String[] sZipSauvIn, String[] sZipSauvOut)
    {
        // Cleared first, so a failure below leaves the signature empty.
        Traitement.signatureDatim = string.Empty;

        // copie temporaire des fichiers a signer avec l'ordre alphabétique
        List<string> mListFile = new List<string>();
        string sRepRefIn = Application.StartupPath + @"\wks\temp2";
        string nomFicsgn = Application.StartupPath + @"\wks";
        nomFicsgn = nomFicsgn + @"\sgndatim.ver";
        // Opens sgndatim.ver and replaces any earlier content; the finally block closes it.
        StreamWriter sWrite = new StreamWriter(nomFicsgn, false, Encoding.Default);

        mListFile.AddRange(sZipSauvIn);
        mListFile.AddRange(sZipSauvOut);

        if (!System.IO.Directory.Exists(sRepRefIn))
            System.IO.Directory.CreateDirectory(sRepRefIn);

        for (int i = 0; i < mListFile.Count; ++i)
        {
            string[] NomPart = mListFile[i].ToString().Split('\\');

            String mNomFic = NomPart[NomPart.Length - 1];

            // Files ending in .err.txt, .dif.txt or .log.txt are left out of the signature.
            if (!mNomFic.EndsWith(".err.txt") && !mNomFic.EndsWith(".dif.txt") && !mNomFic.EndsWith(".log.txt"))
            {
                // efface le fichier s'il existe deja
                if (System.IO.File.Exists(sRepRefIn + @"\" + mNomFic))
                    System.IO.File.Delete(sRepRefIn + @"\" + mNomFic);

                // copie le fichier
                System.IO.File.Copy(mListFile[i].ToString(), sRepRefIn + @"\" + mNomFic);
            }
        }

        // liste les fichiers à calculer et trie la liste dans l'ordre alphabétique
        string[] sList = System.IO.Directory.GetFiles(sRepRefIn);
        // Sorting fixes the order of the files fed to the signature, whatever order GetFiles
        // returns.
        Array.Sort(sList);

        try
        {
            Traitement.signatureDatim = ControlIntegrite.CalculVersion(sList);

            #region CALCULE CTlIND CNAM
            string ctlCNAM = "";
            ctlCNAM = Quatevia.Pmsi.Paprica.Routines.CalcCtlCNAM();
            // The file gets two lines: the signature, then the control value.
            sWrite.WriteLine(Traitement.signatureDatim);
            sWrite.WriteLine(ctlCNAM);
            #endregion

            return true;
        }
        catch (Exception ex)
        {
            System.Windows.Forms.MessageBox.Show("Problème dans le calcul de la signature Datim" + System.Environment.NewLine + ex.Message, "Création de la signature Datim", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }
        finally
        {
            // Runs on success and on failure. Each file is deleted before the folder because
            // Directory.Delete without recursion needs an empty directory.
            sWrite.Close();
            // supprime le repertoire  temporaire
            System.IO.DirectoryInfo mDir = new System.IO.DirectoryInfo(sRepRefIn);       // supprime tous les fichiers du repertoires avec l'exception
            System.IO.FileInfo[] mFile = mDir.GetFiles("*.*");

            foreach (System.IO.FileInfo fi in mFile)
                fi.Delete();

            System.IO.Directory.Delete(sRepRefIn);
        }
    }
    #endregion

    public void Dispose()
    {
        sNomSauvIn = null;
        sNomSauvOut = null;
        TmpCol.Delete();
    }

}
