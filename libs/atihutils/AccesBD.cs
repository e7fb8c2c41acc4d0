// AccesBD (atihutils.dll) : accès à la base Jet de l'application par une chaîne de connexion
// OLE DB, avec les membres que le code appelle. Chaque appel ouvre et referme sa connexion.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;

namespace QUATEVIA.API.PP.UTILS.BD
{
	public class AccesBD
	{
		private readonly string _chaineConnexion;

		public AccesBD(string connectionString)
		{
			_chaineConnexion = connectionString;
		}

		/// <summary>
		/// Exécute une requête d'action ; false, sans message, si elle échoue (table absente...).
		/// </summary>
		public bool doREQ_ACT(string sql)
		{
			try
			{
				using (OleDbConnection cnx = new OleDbConnection(_chaineConnexion))
				{
					cnx.Open();
					using (OleDbCommand cmd = new OleDbCommand(sql, cnx))
					{
						cmd.ExecuteNonQuery();
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Première colonne de la première ligne ; DBNull s'il n'y a pas de ligne. Une erreur est levée.
		/// </summary>
		public object doREQ_SEL(string sql)
		{
			using (OleDbConnection cnx = new OleDbConnection(_chaineConnexion))
			{
				cnx.Open();
				using (OleDbCommand cmd = new OleDbCommand(sql, cnx))
				{
					return cmd.ExecuteScalar() ?? DBNull.Value;
				}
			}
		}

		/// <summary>
		/// Résultat d'une requête dans une table nommée nomTable. Une erreur est levée.
		/// </summary>
		public DataTable doREQ_SEL_DT(string sql, string nomTable)
		{
			DataTable dt = new DataTable(nomTable);
			using (OleDbConnection cnx = new OleDbConnection(_chaineConnexion))
			{
				cnx.Open();
				using (OleDbDataAdapter da = new OleDbDataAdapter(sql, cnx))
				{
					da.Fill(dt);
				}
			}
			return dt;
		}

		/// <summary>
		/// Remplace la table par les lignes du fichier texte, lu comme le décrit la section [nom du
		/// fichier] du schema.ini placé à côté (convention du pilote texte Jet). Chaque colonne est du
		/// texte sauf type numérique donné par la section ; un champ vide est NULL. typeBase : 1 (Access).
		/// false, sans message, si l'import échoue.
		/// </summary>
		public bool ImporterFichier(string fichier, string table, int typeBase)
		{
			try
			{
				string chemin = fichier.Replace('\\', '/');
				if (!File.Exists(chemin)) return false;

				// Réglages par défaut du pilote texte Jet : en-tête, séparateur ','
				Dictionary<string, string> section = LireSection(chemin);
				char separateur = ',';
				bool entete = true;
				string format, valeur;
				if (section.TryGetValue("FORMAT", out format))
				{
					format = format.Trim();
					if (format.StartsWith("Delimited(", StringComparison.OrdinalIgnoreCase) && format.Length >= 12) separateur = format[10];
					else if (format.Equals("TabDelimited", StringComparison.OrdinalIgnoreCase)) separateur = '\t';
					else if (!format.Equals("CSVDelimited", StringComparison.OrdinalIgnoreCase)) return false;
				}
				if (section.TryGetValue("COLNAMEHEADER", out valeur)) entete = valeur.Trim().Equals("True", StringComparison.OrdinalIgnoreCase);

				// Colonnes ColN=NOM Type [Width n]
				List<string> noms = new List<string>();
				List<string> types = new List<string>();
				for (int n = 1; section.TryGetValue("COL" + n, out valeur); n++)
				{
					string nom, reste;
					valeur = valeur.Trim();
					if (valeur.StartsWith("\"") || valeur.StartsWith("["))
					{
						int fin = valeur.IndexOf(valeur[0] == '"' ? '"' : ']', 1);
						if (fin < 0) fin = valeur.Length;
						nom = valeur.Substring(1, fin - 1);
						reste = fin < valeur.Length ? valeur.Substring(fin + 1) : "";
					}
					else
					{
						int esp = valeur.IndexOf(' ');
						nom = esp < 0 ? valeur : valeur.Substring(0, esp);
						reste = esp < 0 ? "" : valeur.Substring(esp);
					}
					noms.Add(nom);
					types.Add(TypeColonne(reste.Trim().Split(' ')[0]));
				}

				List<string[]> lignes = new List<string[]>();
				foreach (string ligne in LireTexte(chemin, section).Split('\n'))
				{
					string l = ligne.TrimEnd('\r');
					if (l.Length == 0) continue;
					lignes.Add(Champs(l, separateur));
				}
				if (entete && lignes.Count > 0)
				{
					string[] titres = lignes[0];
					lignes.RemoveAt(0);
					for (int i = noms.Count; i < titres.Length; i++)
					{
						noms.Add(titres[i] ?? "F" + (i + 1));
						types.Add("TEXT");
					}
				}
				if (noms.Count == 0)
				{
					// sans description : F1, F2... autant que de champs
					int max = 0;
					foreach (string[] l in lignes) max = Math.Max(max, l.Length);
					for (int i = 0; i < max; i++) { noms.Add("F" + (i + 1)); types.Add("TEXT"); }
				}
				if (noms.Count == 0) return false;

				using (OleDbConnection cnx = new OleDbConnection(_chaineConnexion))
				{
					cnx.Open();
					using (OleDbTransaction tr = cnx.BeginTransaction())
					{
						Executer(cnx, tr, "DROP TABLE IF EXISTS [" + table + "]");
						StringBuilder creation = new StringBuilder("CREATE TABLE [" + table + "] (");
						StringBuilder insertion = new StringBuilder("INSERT INTO [" + table + "] VALUES (");
						for (int i = 0; i < noms.Count; i++)
						{
							creation.Append((i > 0 ? ", [" : "[") + noms[i] + "] " + types[i]);
							insertion.Append(i > 0 ? ", ?" : "?");
						}
						Executer(cnx, tr, creation.Append(")").ToString());
						using (OleDbCommand cmd = new OleDbCommand(insertion.Append(")").ToString(), cnx, tr))
						{
							for (int i = 0; i < noms.Count; i++) cmd.Parameters.Add(new OleDbParameter("?", OleDbType.VarWChar));
							foreach (string[] l in lignes)
							{
								for (int i = 0; i < noms.Count; i++)
								{
									cmd.Parameters[i].Value = Valeur(i < l.Length ? l[i] : null, types[i]);
								}
								cmd.ExecuteNonQuery();
							}
						}
						tr.Commit();
					}
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private static void Executer(OleDbConnection cnx, OleDbTransaction tr, string sql)
		{
			using (OleDbCommand cmd = new OleDbCommand(sql, cnx, tr))
			{
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Section du schema.ini voisin dont le nom est celui du fichier (clés en majuscules).
		/// </summary>
		private static Dictionary<string, string> LireSection(string chemin)
		{
			Dictionary<string, string> section = new Dictionary<string, string>();
			string rep = Path.GetDirectoryName(Path.GetFullPath(chemin));
			string schema = null;
			foreach (string f in Directory.GetFiles(rep))
			{
				if (Path.GetFileName(f).Equals("schema.ini", StringComparison.OrdinalIgnoreCase)) schema = f;
			}
			if (schema == null) return section;
			string nomFichier = Path.GetFileName(chemin);
			bool dedans = false;
			foreach (string ligne in File.ReadAllLines(schema, Encoding.Default))
			{
				string l = ligne.Trim();
				if (l.StartsWith("["))
				{
					dedans = l.TrimStart('[').TrimEnd(']').Trim().Equals(nomFichier, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int egal = l.IndexOf('=');
				if (dedans && egal > 0) section[l.Substring(0, egal).Trim().ToUpperInvariant()] = l.Substring(egal + 1);
			}
			return section;
		}

		/// <summary>
		/// Texte du fichier : Unicode si la section le dit ; sinon UTF-8 s'il est valide, ou ANSI (1252).
		/// </summary>
		private static string LireTexte(string chemin, Dictionary<string, string> section)
		{
			byte[] octets = File.ReadAllBytes(chemin);
			string jeu;
			if (section.TryGetValue("CHARACTERSET", out jeu) && jeu.Trim().Equals("UNICODE", StringComparison.OrdinalIgnoreCase))
				return Encoding.Unicode.GetString(octets);
			try
			{
				return new UTF8Encoding(false, true).GetString(octets).TrimStart('\uFEFF');
			}
			catch (DecoderFallbackException)
			{
				try { return Encoding.GetEncoding(1252).GetString(octets); }
				catch (Exception) { return Encoding.GetEncoding(28591).GetString(octets); }
			}
		}

		// Type SQL de la colonne selon le type du schema.ini ; texte par défaut
		private static string TypeColonne(string type)
		{
			switch (type.ToUpperInvariant())
			{
				case "INTEGER":
				case "SHORT":
				case "LONG":
				case "BYTE":
				case "BIT":
					return "INTEGER";
				case "DOUBLE":
				case "SINGLE":
				case "FLOAT":
				case "CURRENCY":
				case "DECIMAL":
				case "NUMERIC":
					return "DOUBLE";
				default:
					return "TEXT";
			}
		}

		// Valeur d'un champ : NULL s'il est vide ou ne se lit pas dans le type de sa colonne
		private static object Valeur(string champ, string type)
		{
			if (string.IsNullOrEmpty(champ)) return DBNull.Value;
			if (type == "TEXT") return champ;
			double d;
			if (!double.TryParse(champ, NumberStyles.Float, CultureInfo.GetCultureInfo("fr-FR"), out d)
				&& !double.TryParse(champ, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return DBNull.Value;
			if (type == "INTEGER") return (long)Math.Round(d, MidpointRounding.ToEven);
			return d;
		}

		/// <summary>
		/// Champs d'une ligne délimitée ; "..." protège le séparateur ("" pour un guillemet) ;
		/// les espaces autour d'un champ non protégé sont ôtés.
		/// </summary>
		private static string[] Champs(string ligne, char separateur)
		{
			List<string> champs = new List<string>();
			int i = 0;
			while (true)
			{
				while (i < ligne.Length && ligne[i] == ' ' && separateur != ' ') i++;
				StringBuilder sb = new StringBuilder();
				if (i < ligne.Length && ligne[i] == '"')
				{
					for (i++; i < ligne.Length; i++)
					{
						if (ligne[i] == '"')
						{
							if (i + 1 < ligne.Length && ligne[i + 1] == '"') { sb.Append('"'); i++; }
							else { i++; break; }
						}
						else sb.Append(ligne[i]);
					}
					while (i < ligne.Length && ligne[i] != separateur) i++;
					champs.Add(sb.ToString());
				}
				else
				{
					int fin = ligne.IndexOf(separateur, i);
					if (fin < 0) fin = ligne.Length;
					champs.Add(ligne.Substring(i, fin - i).Trim(' '));
					i = fin;
				}
				if (i >= ligne.Length) break;
				i++; // séparateur
			}
			return champs.ToArray();
		}
	}
}
