/*
 * Builds a plain-text settings report by querying several tables of the Paprica database over OLE
 * DB and writing each table as a titled section of the file at MoteurPrive.FicConsignes.
 * ExportConsignes opens that file with append set to false, so it empties it and writes the report
 * heading. The five Append methods open it with append set to true and add their section after
 * whatever is already there, so ExportConsignes has to run before them. Every method opens its own
 * writer and connection from Moteur.ChaineProviderBddPaprica and returns true on success; on any
 * exception it shows a message box and returns false instead of throwing.
 */
using Quatevia.Pmsi.Paprica.Metier;
using Quatevia.Pmsi.Paprica.Metier.Prive;
using System;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ConsigneExport
{
	/// <summary>
	/// All members are static and hold no state between calls; they share only the output path and
	/// the connection string, which are read anew on each call.
	/// </summary>
	internal class ReportExporter
	{
		/// <summary>
		/// Starts the report by truncating the output file and writing the heading, then lists
		/// every Mcod row whose type begins with FICHCOMP, sorted by idcode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool ExportConsignes()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				// Append is false here, so any earlier content of the file, including sections
				// from a previous run, is discarded. Every method uses Encoding.Default, so the
				// appended sections share one encoding.
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, false, System.Text.Encoding.Default);
				streamWriter.WriteLine("Sélection des modèles FICHCOMP de la table : Mcod");
				streamWriter.WriteLine("---------------------------------------------------------------");
				streamWriter.WriteLine("Consignes de paramétrage de la base Paprica");
				streamWriter.WriteLine();
				streamWriter.WriteLine();
				// The heading lines above are written before the connection opens, so if opening
				// or the query fails they stay in the file once the finally block closes the
				// writer.
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				// The aliases are the names the reader is indexed by in the loop below, so
				// renaming one in the SQL means renaming it there too.
				string cmdText = "SELECT idcode AS Libellé_Modèle, type AS Code, clause AS Clause FROM Mcod WHERE type like 'FICHCOMP%' ORDER BY idcode";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine("Clause FICHCOMP en table, voici les consignes pour chaque modèle FICHCOMP trouvé");
				streamWriter.WriteLine("Il faut impérativement ajouter l'extension des DLL du DOC erfassé dans ces consignes");
				streamWriter.WriteLine("Ex : 20200428_Pac.CCAM.RADIOTHERAPIE_Night135_UFs.DLL, il faut ajouter l'extension _UFs");
				streamWriter.WriteLine();
				// If no row matches, the section keeps its title and an empty list, and the method
				// still returns true.
				while (oleDbDataReader.Read())
				{
					// Fields are joined with semicolons, and a database null becomes an empty
					// string through DBNull's ToString. For example, a row with idcode A, type
					// FICHCOMP1 and a null clause is written as A;FICHCOMP1; .
					streamWriter.WriteLine(oleDbDataReader["Libellé_Modèle"] + ";" + oleDbDataReader["Code"] + ";" + oleDbDataReader["Clause"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				// Failures from the file, the connection or a row all end up here. The lines
				// written so far are kept, and the error text plus the exception message is shown
				// rather than rethrown.
				string text = "Erreur dans la sélection des modèles FICHCOMP de la table : Mcod";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				// The writer is closed first, which flushes its buffered lines to disk. Each
				// object is checked for null because the try may have stopped before creating it.
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Appends the Msgc section, with each row's libelle and clause ordered by indice and
		/// written as libelle | clause.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AppendFirstReport()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				// Append is true, so this section lands after what earlier calls wrote. If the
				// file does not exist yet, StreamWriter creates it and the section appears without
				// the report heading.
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				string cmdText = "SELECT libelle as 'Message_à_afficher', clause as 'Clause' FROM Msgc ORDER BY indice";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine("Clauses Messages RPSS à afficher après la validation d'un RPS (table Msgc)");
				streamWriter.WriteLine("---------------------------------------------------------------");
				streamWriter.WriteLine("Affiche le message et, seul le N°RPSS est repris à la sortie du module");
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["Message_à_afficher"] + " | " + oleDbDataReader["Clause"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				string text = "Erreur dans la sélection des Clauses Messages RPSS à afficher après la validation d'un RPS";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Appends the Mphm section, with each route and its duree ordered by id and written as
		/// route;duree. The duree values are written as stored, and the heading describes them as
		/// milliseconds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AppendSecondReport()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				string cmdText = "SELECT route as 'La_route_du_fichier', duree as 'Durée_affichage' FROM Mphm ORDER BY id";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine("Paramétrage cliquable A-G du module Pac\\fr\\images (table Mphm)");
				streamWriter.WriteLine("---------------------------------------------------------------");
				streamWriter.WriteLine("Durée en milisecondes , 300 000 = 5 minutes)");
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["La_route_du_fichier"] + ";" + oleDbDataReader["Durée_affichage"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				string text = "Erreur dans la sélection du Paramétrage cliquable A-G du module Pac\\fr\\images (table Mphm)";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Appends the PWWW section, one URL;Commentaire line per row ordered by ID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AppendThirdReport()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				string cmdText = "SELECT URL as 'Page_Web', Commentaire as Description FROM PWWW ORDER BY ID";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine("Pages Web Mph liées au logiciel Paprica (table PWWW)");
				streamWriter.WriteLine("---------------------------------------------------------------");
				streamWriter.WriteLine("Liste des pages Web et de leur description");
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["Page_Web"] + ";" + oleDbDataReader["Description"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				string text = "Erreur dans la sélection des sélection des page Web Mph liées à Paprica";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Appends the LesPrg section for rows whose typecde is 0, sorted by commande. Each line
		/// holds the command and its typecde, so a command X is written as X;0.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AppendFourthReport()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				string cmdText = "SELECT commande as 'La_commande', typecde ,SecondesAttente as Attente , Branchement ,Constante1 ,Constante2 ,Variable1 , Variable2 FROM LesPrg  WHERE typecde = 0 ORDER BY commande";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine();
				streamWriter.WriteLine("Clauses Programmes Externes à exécuter (table LesPrg)");
				streamWriter.WriteLine("---------------------------------------------------------------");
				streamWriter.WriteLine("Affiche le message suivi pour validation d'un exécution de programme");
				streamWriter.WriteLine("Si oui, un nouveau message vous demande de patienter 10 secondes");
				streamWriter.WriteLine("Vous pouvez réduire l'attente ou l'augmenter (10)");
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["La_commande"] + ";" + oleDbDataReader["typecde"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				string text = "Erreur dans la sélection des Clauses Programmes Externes à exécuter (table LesPrg)";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
		
		/// <summary>
		/// Appends two sections from GLOB over a single connection. The first lists every named
		/// variable as NOM : VALEUR; the second lists the variables whose value starts with a
		/// backslash as archive folders.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool AppendCombinedReport()
		{
			OleDbConnection oleDbConnection = null;
			OleDbCommand oleDbCommand = null;
			OleDbDataReader oleDbDataReader = null;
			StreamWriter streamWriter = null;
			bool result;
			try
			{
				streamWriter = new StreamWriter(MoteurPrive.FicConsignes, true, System.Text.Encoding.Default);
				oleDbConnection = new OleDbConnection(Moteur.ChaineProviderBddPaprica);
				oleDbConnection.Open();
				streamWriter.WriteLine();
				streamWriter.WriteLine("Variables globales de base Pac");
				streamWriter.WriteLine("-------------------------------");
				streamWriter.WriteLine("Code Dossier réel : Clause_Avant :    Clause_Après");
				streamWriter.WriteLine("Catégorie : Clause_Avant :    Clause_Après");
				streamWriter.WriteLine("Type de dossier : Clause_Avant :    Clause_Après");
				streamWriter.WriteLine();
				streamWriter.WriteLine("Clause_Avant correspondant à une variable humaine");
				streamWriter.WriteLine("---------------------");
				streamWriter.WriteLine("Voir Variable_RPS et Variable_RPS_champ d'action");
				// The ISNULL test drops rows whose NOM is null or empty, so unnamed entries are
				// left out of this first list.
				string cmdText = "SELECT Nom as 'Clause_Avant' , VALEUR as 'Clause_Après' FROM GLOB  WHERE ISNULL(NOM,'') <> ''  ORDER BY NOM ";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["Clause_Avant"] + " : " + oleDbDataReader["Clause_Après"]);
				}
				streamWriter.WriteLine();
				// The first reader is closed here before the variable is pointed at the second
				// query's reader, so the finally block has only the last one left to close.
				oleDbDataReader.Close();
				streamWriter.WriteLine("Emplacement du dossier d'archivage de cette Base_Pac (Dossier)");
				streamWriter.WriteLine("--------------------------------------------------------------");
				streamWriter.WriteLine("Préfixé par la clause équivalente à la racine de l'exécutable Pac.exe");
				// The C# literal '\\%' becomes the SQL pattern '\%', which in a T-SQL LIKE with no
				// ESCAPE clause matches values beginning with a backslash, such as \Archives. Rows
				// with a non-empty NOM therefore appear in both lists.
				cmdText = "SELECT Nom as 'Clause_Avant' , Valeur as 'Dossier_d_archivage' FROM GLOB  WHERE VALEUR like '\\%'  ORDER BY NOM ";
				oleDbCommand = new OleDbCommand(cmdText, oleDbConnection);
				oleDbDataReader = oleDbCommand.ExecuteReader();
				streamWriter.WriteLine();
				while (oleDbDataReader.Read())
				{
					streamWriter.WriteLine(oleDbDataReader["Clause_Avant"] + " : " + oleDbDataReader["Dossier_d_archivage"]);
				}
				streamWriter.WriteLine();
				result = true;
				return result;
			}
			catch (Exception ex)
			{
				string text = "Erreur dans la sélection des variable globales de la table GLOB";
				text = text + Environment.NewLine + Environment.NewLine + ex.Message;
				MessageBox.Show(text, "Quatevia", MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
				return result;
			}
			finally
			{
				if (streamWriter != null)
				{
					streamWriter.Close();
				}
				if (oleDbDataReader != null)
				{
					oleDbDataReader.Close();
				}
				if (oleDbConnection != null)
				{
					oleDbConnection.Close();
				}
			}
		}
	}
	
}
