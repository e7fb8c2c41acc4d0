// Stand-in du moteur Jet : traduit en SQL SQLite le SQL Jet que le code envoie, et fournit
// les fonctions Jet qu'il appelle (fonctions SQLite déclarées par SqliteFunction).
// Traduit, et rien de plus :
//   DELETE * FROM t / DELETE col,... FROM t      -> DELETE FROM t
//   CREATE INDEX ... WITH IGNORE NULL             -> CREATE INDEX ... (clause WITH ôtée)
//   LEFT$ MID$ RIGHT$ LEFT MID RIGHT INSTR ISDATE ISNUMERIC CLNG CVDATE FIRST
//                                                 -> JET_LEFT(...) etc. (fonctions ci-dessous)
//   TRIM$ LTRIM$ RTRIM$                           -> TRIM LTRIM RTRIM
//   a + b + c                                     -> JET_ADD(JET_ADD(a, b), c) : concaténation
//                                                    entre chaînes, addition entre nombres,
//                                                    NULL si un terme est NULL (règle Jet)
// Le reste passe tel quel : TEXT(n), DOUBLE, INTEGER, [nom], IS NULL, jointures.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal static class JetSql
	{
		// Erreur levée par une fonction Jet pendant l'exécution d'une requête (une exception ne
		// doit pas traverser SQLite) : la commande la relève après coup.
		[ThreadStatic] internal static string ErreurFonction;

		private static bool _enregistrees;

		/// <summary>
		/// Déclare les fonctions Jet à Mono.Data.Sqlite ; à faire avant l'ouverture d'une connexion.
		/// </summary>
		internal static void EnregistrerFonctions()
		{
			lock (typeof(JetSql))
			{
				if (_enregistrees) return;
				foreach (Type t in new Type[] { typeof(FnAdd), typeof(FnLeft), typeof(FnRight), typeof(FnMid),
					typeof(FnInstr), typeof(FnIsDate), typeof(FnIsNumeric), typeof(FnClng), typeof(FnCvDate), typeof(FnFirst) })
				{
					SqliteFunction.RegisterFunction(t);
				}
				_enregistrees = true;
			}
		}

		// Fonctions Jet renommées (clé sans $, en majuscules)
		private static readonly Dictionary<string, string> Fonctions = new Dictionary<string, string>
		{
			{ "LEFT", "JET_LEFT" }, { "RIGHT", "JET_RIGHT" }, { "MID", "JET_MID" }, { "INSTR", "JET_INSTR" },
			{ "ISDATE", "JET_ISDATE" }, { "ISNUMERIC", "JET_ISNUMERIC" }, { "CLNG", "JET_CLNG" },
			{ "CVDATE", "JET_CVDATE" }, { "FIRST", "JET_FIRST" },
			{ "TRIM", "TRIM" }, { "LTRIM", "LTRIM" }, { "RTRIM", "RTRIM" },
		};

		// Mots qui bornent un terme d'une somme
		private static readonly HashSet<string> MotsCles = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
		{
			"SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "SET", "ON", "AS", "BY", "ORDER", "GROUP", "HAVING",
			"IN", "IS", "LIKE", "BETWEEN", "CASE", "WHEN", "THEN", "ELSE", "END", "DISTINCT", "TOP", "VALUES",
			"INTO", "UPDATE", "DELETE", "INSERT", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "DESC", "ASC",
			"UNION", "ALL", "WITH", "EXISTS", "CREATE", "TABLE", "INDEX", "DROP",
		};

		#region Traduction

		// Elément de la requête : un mot, ou un groupe entre parenthèses
		private class Noeud
		{
			public string Blanc = "";      // blancs qui précèdent
			public string Texte = "";      // texte du mot ("(" pour un groupe)
			public List<Noeud> Enfants;    // contenu d'un groupe
			public string BlancFin = "";   // blancs avant ")"
			public bool Litteral;          // chaîne '...'

			public bool EstGroupe { get { return Enfants != null; } }
			public bool Est(string s) { return !EstGroupe && !Litteral && string.Equals(Texte, s, StringComparison.OrdinalIgnoreCase); }

			public override string ToString()
			{
				if (!EstGroupe) return Blanc + Texte;
				StringBuilder sb = new StringBuilder(Blanc + "(");
				foreach (Noeud n in Enfants) sb.Append(n.ToString());
				return sb.Append(BlancFin + ")").ToString();
			}
		}

		/// <summary>
		/// Traduit une requête Jet en requête SQLite ; nbParametres reçoit le nombre de '?'.
		/// </summary>
		internal static string Traduire(string sql, out int nbParametres)
		{
			int pos = 0;
			nbParametres = 0;
			bool ferme;
			List<Noeud> racine = Lire(sql, ref pos, ref nbParametres, true, out ferme);
			Transformer(racine);

			// DELETE * FROM / DELETE col,... FROM : tout ce qui sépare DELETE de FROM disparaît
			int i0 = racine.FindIndex(n => n.Texte.Trim().Length > 0);
			if (i0 >= 0 && racine[i0].Est("DELETE"))
			{
				int iFrom = racine.FindIndex(i0, n => n.Est("FROM"));
				if (iFrom > i0 + 1) racine.RemoveRange(i0 + 1, iFrom - i0 - 1);
			}
			// CREATE INDEX ... WITH IGNORE NULL : la clause WITH n'a pas d'équivalent, elle est ôtée
			if (i0 >= 0 && racine[i0].Est("CREATE") && racine.Exists(n => n.Est("INDEX")))
			{
				int iWith = racine.FindIndex(n => n.Est("WITH"));
				if (iWith > 0) racine.RemoveRange(iWith, racine.Count - iWith);
			}

			StringBuilder sb = new StringBuilder();
			foreach (Noeud n in racine) sb.Append(n.ToString());
			return sb.ToString();
		}

		// Découpe le texte en mots et groupes ; dans un groupe, s'arrête à la ")" qui le ferme
		// (une ")" en trop au premier niveau reste un mot, SQLite la refusera comme Jet)
		private static List<Noeud> Lire(string sql, ref int pos, ref int nbParametres, bool racine, out bool ferme)
		{
			List<Noeud> liste = new List<Noeud>();
			ferme = false;
			while (true)
			{
				int debut = pos;
				while (pos < sql.Length && char.IsWhiteSpace(sql[pos])) pos++;
				string blanc = sql.Substring(debut, pos - debut);
				if (pos >= sql.Length)
				{
					if (blanc.Length > 0) liste.Add(new Noeud { Blanc = blanc });
					return liste;
				}
				char c = sql[pos];
				Noeud n = new Noeud { Blanc = blanc };
				if (c == ')' && !racine)
				{
					pos++;
					// le blanc avant ")" est rendu par le groupe
					liste.Add(new Noeud { Blanc = blanc });
					ferme = true;
					return liste;
				}
				if (c == '(')
				{
					pos++;
					bool groupeFerme;
					n.Texte = "(";
					n.Enfants = Lire(sql, ref pos, ref nbParametres, false, out groupeFerme);
					if (groupeFerme)
					{
						n.BlancFin = n.Enfants[n.Enfants.Count - 1].Blanc;
						n.Enfants.RemoveAt(n.Enfants.Count - 1);
					}
					else
					{
						// groupe non fermé : rendu tel quel, sans ")"
						liste.Add(new Noeud { Blanc = blanc, Texte = "(" });
						liste.AddRange(n.Enfants);
						continue;
					}
				}
				else if (c == '\'')
				{
					int f = pos + 1;
					while (f < sql.Length && !(sql[f] == '\'' && (f + 1 >= sql.Length || sql[f + 1] != '\''))) f += sql[f] == '\'' ? 2 : 1;
					f = Math.Min(f + 1, sql.Length);
					n.Texte = sql.Substring(pos, f - pos);
					n.Litteral = true;
					pos = f;
				}
				else if (c == '[')
				{
					int f = sql.IndexOf(']', pos);
					f = f < 0 ? sql.Length : f + 1;
					n.Texte = sql.Substring(pos, f - pos);
					pos = f;
				}
				else if (char.IsLetterOrDigit(c) || c == '_')
				{
					int f = pos;
					while (f < sql.Length && (char.IsLetterOrDigit(sql[f]) || sql[f] == '_' || (sql[f] == '.' && char.IsDigit(c)))) f++;
					if (f < sql.Length && sql[f] == '$' && !char.IsDigit(c)) f++;
					n.Texte = sql.Substring(pos, f - pos);
					pos = f;
				}
				else
				{
					string deux = pos + 1 < sql.Length ? sql.Substring(pos, 2) : "";
					n.Texte = (deux == "<>" || deux == "<=" || deux == ">=" || deux == "||") ? deux : c.ToString();
					pos += n.Texte.Length;
					if (c == '?') nbParametres++;
				}
				liste.Add(n);
			}
		}

		// Renomme les fonctions Jet et réécrit les sommes, dans chaque groupe
		private static void Transformer(List<Noeud> liste)
		{
			foreach (Noeud n in liste)
			{
				if (n.EstGroupe) Transformer(n.Enfants);
			}
			for (int i = 0; i + 1 < liste.Count; i++)
			{
				string nom;
				if (!liste[i].EstGroupe && !liste[i].Litteral && liste[i + 1].EstGroupe
					&& Fonctions.TryGetValue(liste[i].Texte.TrimEnd('$').ToUpperInvariant(), out nom))
				{
					liste[i].Texte = nom;
				}
			}
			for (int i = 0; i < liste.Count; i++)
			{
				if (!liste[i].Est("+")) continue;
				int debut = i;
				while (debut > 0 && EstTerme(liste[debut - 1])) debut--;
				int fin = i;
				while (fin + 1 < liste.Count && (EstTerme(liste[fin + 1]) || liste[fin + 1].Est("+"))) fin++;
				// "+" sans terme à gauche ou à droite (signe) : laissé tel quel
				if (debut == i || fin == i || liste[fin].Est("+")) continue;

				// termes séparés par les "+"
				List<string> termes = new List<string>();
				StringBuilder terme = new StringBuilder();
				for (int k = debut; k <= fin; k++)
				{
					if (liste[k].Est("+")) { termes.Add(terme.ToString().Trim()); terme.Clear(); }
					else terme.Append(liste[k].ToString());
				}
				termes.Add(terme.ToString().Trim());
				string somme = termes[0];
				for (int k = 1; k < termes.Count; k++) somme = "JET_ADD(" + somme + ", " + termes[k] + ")";

				Noeud resultat = new Noeud { Blanc = liste[debut].Blanc, Texte = somme };
				liste.RemoveRange(debut, fin - debut + 1);
				liste.Insert(debut, resultat);
				i = debut;
			}
		}

		// Un élément fait partie d'un terme de somme : valeur, nom, appel, ou opérateur plus fort que "+"
		private static bool EstTerme(Noeud n)
		{
			if (n.EstGroupe || n.Litteral) return true;
			string t = n.Texte.Trim();
			if (t.Length == 0) return false;
			if (t == "." || t == "*" || t == "/" || t == "\\" || t == "-" || t == "^") return true;
			if (t[0] == '[') return true;
			if (char.IsLetterOrDigit(t[0]) || t[0] == '_') return !MotsCles.Contains(t);
			return false;
		}

		#endregion

		#region Conversions à la manière de Jet

		internal static bool EstNul(object v) { return v == null || v is DBNull; }

		internal static string EnTexte(object v)
		{
			if (v is string) return (string)v;
			if (v is double) return ((double)v).ToString("R", CultureInfo.CurrentCulture);
			return Convert.ToString(v, CultureInfo.CurrentCulture);
		}

		internal static bool EnNombre(object v, out double d)
		{
			d = 0;
			if (v is long || v is int || v is double || v is bool) { d = Convert.ToDouble(v); return true; }
			string s = EnTexte(v).Trim();
			if (s.Length == 0) return false;
			if (s.StartsWith("&H", StringComparison.OrdinalIgnoreCase))
			{
				long h;
				if (long.TryParse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out h)) { d = h; return true; }
				return false;
			}
			// réglages français d'abord (virgule décimale), puis le point
			return double.TryParse(s, NumberStyles.Any, CultureInfo.GetCultureInfo("fr-FR"), out d)
				|| double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
		}

		private static readonly Regex DateJMA = new Regex(@"^\s*(\d{1,2})[/.-](\d{1,2})[/.-](\d{4}|\d{2})\s*$");
		private static readonly Regex DateAMJ = new Regex(@"^\s*(\d{4})[/.-](\d{1,2})[/.-](\d{1,2})\s*$");

		/// <summary>
		/// Lit une date comme Jet en France : jj/mm/aaaa, sinon mm/jj/aaaa, ou aaaa-mm-jj.
		/// ISDATE('31/02/2009') est faux.
		/// </summary>
		internal static bool EnDate(object v, out DateTime date)
		{
			date = DateTime.MinValue;
			if (EstNul(v)) return false;
			if (v is DateTime) { date = (DateTime)v; return true; }
			string s = EnTexte(v);
			Match m = DateJMA.Match(s);
			if (m.Success)
			{
				int a = int.Parse(m.Groups[3].Value);
				if (m.Groups[3].Value.Length == 2) a += a < 30 ? 2000 : 1900;
				int x = int.Parse(m.Groups[1].Value), y = int.Parse(m.Groups[2].Value);
				return Valide(a, y, x, out date) || Valide(a, x, y, out date);
			}
			m = DateAMJ.Match(s);
			return m.Success && Valide(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value), out date);
		}

		private static bool Valide(int a, int mois, int jour, out DateTime date)
		{
			date = DateTime.MinValue;
			if (a < 100 || a > 9999 || mois < 1 || mois > 12 || jour < 1 || jour > DateTime.DaysInMonth(a, mois)) return false;
			date = new DateTime(a, mois, jour);
			return true;
		}

		// Nombre entier rendu tel quel, sinon réel
		internal static object Nombre(double d)
		{
			if (d == Math.Floor(d) && Math.Abs(d) < 9e15) return (long)d;
			return d;
		}

		internal static object Erreur(string message)
		{
			if (ErreurFonction == null) ErreurFonction = message;
			return DBNull.Value;
		}

		#endregion
	}

	#region Fonctions Jet

	// a + b : chaîne + chaîne concatène, sinon addition ; NULL si un terme est NULL
	[SqliteFunction(Name = "JET_ADD", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal class FnAdd : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (JetSql.EstNul(a[0]) || JetSql.EstNul(a[1])) return DBNull.Value;
			if (a[0] is string && a[1] is string) return (string)a[0] + (string)a[1];
			double x, y;
			if (JetSql.EnNombre(a[0], out x) && JetSql.EnNombre(a[1], out y)) return JetSql.Nombre(x + y);
			return JetSql.Erreur("Type de données incompatible dans l'expression.");
		}
	}

	// LEFT$(s, n)
	[SqliteFunction(Name = "JET_LEFT", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal class FnLeft : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (JetSql.EstNul(a[0])) return DBNull.Value;
			string s = JetSql.EnTexte(a[0]);
			double n;
			if (!JetSql.EnNombre(a[1], out n) || n < 0) return JetSql.Erreur("Appel de procédure incorrect (LEFT).");
			return s.Substring(0, (int)Math.Min(s.Length, Math.Round(n)));
		}
	}

	// RIGHT$(s, n)
	[SqliteFunction(Name = "JET_RIGHT", Arguments = 2, FuncType = FunctionType.Scalar)]
	internal class FnRight : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (JetSql.EstNul(a[0])) return DBNull.Value;
			string s = JetSql.EnTexte(a[0]);
			double n;
			if (!JetSql.EnNombre(a[1], out n) || n < 0) return JetSql.Erreur("Appel de procédure incorrect (RIGHT).");
			int lg = (int)Math.Min(s.Length, Math.Round(n));
			return s.Substring(s.Length - lg);
		}
	}

	// MID$(s, début [, longueur]), début compté à partir de 1
	[SqliteFunction(Name = "JET_MID", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal class FnMid : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (a.Length < 2 || a.Length > 3) return JetSql.Erreur("Nombre d'arguments incorrect (MID).");
			if (JetSql.EstNul(a[0])) return DBNull.Value;
			string s = JetSql.EnTexte(a[0]);
			double d, l = double.MaxValue;
			if (!JetSql.EnNombre(a[1], out d) || d < 1 || (a.Length == 3 && (!JetSql.EnNombre(a[2], out l) || l < 0)))
				return JetSql.Erreur("Appel de procédure incorrect (MID).");
			int debut = (int)Math.Round(d) - 1;
			if (debut >= s.Length) return "";
			return s.Substring(debut, (int)Math.Min(s.Length - debut, a.Length == 3 ? Math.Round(l) : s.Length));
		}
	}

	// INSTR([début,] s, cherché) : position à partir de 1, 0 si absent
	[SqliteFunction(Name = "JET_INSTR", Arguments = -1, FuncType = FunctionType.Scalar)]
	internal class FnInstr : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (a.Length < 2 || a.Length > 3) return JetSql.Erreur("Nombre d'arguments incorrect (INSTR).");
			double d = 1;
			if (a.Length == 3 && (JetSql.EstNul(a[0]) || !JetSql.EnNombre(a[0], out d) || d < 1))
				return JetSql.Erreur("Appel de procédure incorrect (INSTR).");
			object s = a[a.Length - 2], cherche = a[a.Length - 1];
			if (JetSql.EstNul(s) || JetSql.EstNul(cherche)) return DBNull.Value;
			string texte = JetSql.EnTexte(s);
			int debut = (int)Math.Round(d) - 1;
			if (debut > texte.Length) return 0L;
			return (long)(texte.IndexOf(JetSql.EnTexte(cherche), debut, StringComparison.OrdinalIgnoreCase) + 1);
		}
	}

	// ISDATE(x) : vrai (-1) pour une date valide, faux (0) sinon, NULL compris
	[SqliteFunction(Name = "JET_ISDATE", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class FnIsDate : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			DateTime d;
			return JetSql.EnDate(a[0], out d) ? -1L : 0L;
		}
	}

	// ISNUMERIC(x) : vrai (-1) si x se lit comme un nombre ; NULL et '' sont faux
	[SqliteFunction(Name = "JET_ISNUMERIC", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class FnIsNumeric : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			double d;
			return !JetSql.EstNul(a[0]) && JetSql.EnNombre(a[0], out d) ? -1L : 0L;
		}
	}

	// CLNG(x) : entier long, arrondi au pair ; erreur si x ne se lit pas comme un nombre
	[SqliteFunction(Name = "JET_CLNG", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class FnClng : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (JetSql.EstNul(a[0])) return DBNull.Value;
			double d;
			if (!JetSql.EnNombre(a[0], out d)) return JetSql.Erreur("Type de données incompatible dans l'expression (CLNG).");
			d = Math.Round(d, MidpointRounding.ToEven);
			if (d < int.MinValue || d > int.MaxValue) return JetSql.Erreur("Dépassement de capacité (CLNG).");
			return (long)d;
		}
	}

	// CVDATE(x) : date en jours (comme une date Jet), NULL pour NULL ; CVDATE(a)-CVDATE(b) compte les jours
	[SqliteFunction(Name = "JET_CVDATE", Arguments = 1, FuncType = FunctionType.Scalar)]
	internal class FnCvDate : SqliteFunction
	{
		public override object Invoke(object[] a)
		{
			if (JetSql.EstNul(a[0])) return DBNull.Value;
			if (a[0] is long || a[0] is double) return a[0];
			DateTime d;
			if (!JetSql.EnDate(a[0], out d)) return JetSql.Erreur("Type de données incompatible dans l'expression (CVDATE).");
			return JetSql.Nombre(d.ToOADate());
		}
	}

	// FIRST(x) : agrégat, première valeur du groupe
	[SqliteFunction(Name = "JET_FIRST", Arguments = 1, FuncType = FunctionType.Aggregate)]
	internal class FnFirst : SqliteFunction
	{
		public override void Step(object[] args, int stepNumber, ref object contextData)
		{
			if (stepNumber == 1) contextData = new object[] { args[0] };
		}

		public override object Final(object contextData)
		{
			object[] v = contextData as object[];
			return v == null ? DBNull.Value : v[0];
		}
	}

	#endregion
}
