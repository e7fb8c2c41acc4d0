// Stand-in de System.Data.OleDb.OleDbCommand (fournisseur Jet) : le texte Jet est traduit par
// JetSql au moment de l'exécution, puis exécuté par Mono.Data.Sqlite ; les paramètres '?' sont
// pris dans l'ordre de la collection (ceux en trop sont ignorés, comme Jet ; il en manque : erreur).
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class OleDbCommand : IDisposable
	{
		private readonly OleDbParameterCollection _parametres = new OleDbParameterCollection();

		public OleDbCommand()
		{
			CommandType = CommandType.Text;
		}

		public OleDbCommand(string cmdText) : this()
		{
			CommandText = cmdText;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection) : this(cmdText)
		{
			Connection = connection;
		}

		public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction) : this(cmdText, connection)
		{
			Transaction = transaction;
		}

		public string CommandText { get; set; }

		public CommandType CommandType { get; set; }

		public OleDbConnection Connection { get; set; }

		public OleDbTransaction Transaction { get; set; }

		public OleDbParameterCollection Parameters
		{
			get { return _parametres; }
		}

		// Commande SQLite de la dernière exécution, reprise tant que le texte et la connexion ne changent pas
		private SqliteCommand _sqlite;
		private string _texte;
		private int _nbParametres;

		// Commande SQLite équivalente, avec ses paramètres
		private SqliteCommand Preparer(bool garder)
		{
			if (Connection == null || Connection.State != ConnectionState.Open)
				throw new InvalidOperationException("La connexion doit être ouverte.");
			SqliteCommand cmd = _sqlite;
			if (cmd == null || _texte != CommandText || cmd.Connection != Connection.Sqlite)
			{
				LibererCommande();
				cmd = new SqliteCommand(JetSql.Traduire(CommandText ?? "", out _nbParametres), Connection.Sqlite);
				_texte = CommandText;
				for (int i = 0; i < _nbParametres; i++) cmd.Parameters.Add(new SqliteParameter());
				if (garder) _sqlite = cmd;
			}
			else if (!garder)
			{
				_sqlite = null;
			}
			if (_nbParametres > _parametres.Count)
				throw new InvalidOperationException("Aucune valeur donnée pour un ou plusieurs des paramètres requis.");
			cmd.Transaction = Transaction != null ? Transaction.Sqlite : null;
			for (int i = 0; i < _nbParametres; i++)
			{
				cmd.Parameters[i].Value = _parametres[i].Value ?? DBNull.Value;
			}
			JetSql.ErreurFonction = null;
			return cmd;
		}

		private void LibererCommande()
		{
			if (_sqlite != null) _sqlite.Dispose();
			_sqlite = null;
		}

		// Erreur d'une fonction Jet pendant l'exécution : la requête échoue
		internal static void VerifierFonctions()
		{
			string erreur = JetSql.ErreurFonction;
			if (erreur != null)
			{
				JetSql.ErreurFonction = null;
				throw new InvalidOperationException(erreur);
			}
		}

		/// <summary>
		/// Exécute une requête d'action ; une erreur d'une fonction Jet annule toute la requête.
		/// </summary>
		public int ExecuteNonQuery()
		{
			SqliteCommand cmd = Preparer(true);
			if (Transaction != null)
			{
				// dans une transaction, l'appelant décide de l'annulation
				int nb = cmd.ExecuteNonQuery();
				VerifierFonctions();
				return nb;
			}
			Executer("SAVEPOINT jet_requete");
			try
			{
				int n = cmd.ExecuteNonQuery();
				VerifierFonctions();
				Executer("RELEASE jet_requete");
				return n;
			}
			catch
			{
				try
				{
					Executer("ROLLBACK TO jet_requete");
					Executer("RELEASE jet_requete");
				}
				catch (SqliteException)
				{
				}
				throw;
			}
		}

		private void Executer(string sql)
		{
			using (SqliteCommand cmd = new SqliteCommand(sql, Connection.Sqlite))
			{
				cmd.ExecuteNonQuery();
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			// le lecteur garde sa commande jusqu'à sa fermeture
			SqliteCommand cmd = Preparer(false);
			try
			{
				SqliteDataReader lecteur = cmd.ExecuteReader();
				VerifierFonctions();
				return new OleDbDataReader(cmd, lecteur);
			}
			catch
			{
				cmd.Dispose();
				throw;
			}
		}

		public OleDbDataReader ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader();
		}

		/// <summary>
		/// Première colonne de la première ligne, null s'il n'y a pas de ligne.
		/// </summary>
		public object ExecuteScalar()
		{
			object v = Preparer(true).ExecuteScalar();
			VerifierFonctions();
			return v;
		}

		public void Dispose()
		{
			LibererCommande();
		}
	}
}
