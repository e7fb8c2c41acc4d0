// Stand-in de System.Data.OleDb.OleDbConnection (fournisseur Jet, Microsoft.Jet.OLEDB.4.0) :
// la base .mdb est un fichier SQLite, ouvert par Mono.Data.Sqlite. De la chaîne de connexion
// seule compte "Data Source" (les '\' du chemin deviennent '/'). Comme Jet, l'ouverture échoue
// si le fichier n'existe pas. Journal WAL : une lecture en cours sur une connexion n'empêche pas
// une autre connexion d'écrire, comme le code le fait avec Jet.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class OleDbConnection : IDisposable
	{
		private string _chaine;
		internal SqliteConnection Sqlite;

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			_chaine = connectionString;
		}

		public string ConnectionString
		{
			get { return _chaine; }
			set { _chaine = value; }
		}

		public ConnectionState State
		{
			get { return Sqlite != null && Sqlite.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
		}

		/// <summary>
		/// Chemin du fichier de la base, lu dans "Data Source".
		/// </summary>
		internal string Fichier
		{
			get
			{
				foreach (string partie in (_chaine ?? "").Split(';'))
				{
					int egal = partie.IndexOf('=');
					if (egal > 0 && partie.Substring(0, egal).Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
					{
						return partie.Substring(egal + 1).Trim().Trim('"').Replace('\\', '/');
					}
				}
				throw new InvalidOperationException("La chaîne de connexion ne contient pas de Data Source : " + _chaine);
			}
		}

		public void Open()
		{
			if (State == ConnectionState.Open) throw new InvalidOperationException("La connexion est déjà ouverte.");
			JetSql.EnregistrerFonctions();
			SqliteConnectionStringBuilder sb = new SqliteConnectionStringBuilder();
			sb.DataSource = Fichier;
			sb.FailIfMissing = true;
			// Mono.Data.Sqlite règle le journal à chaque ouverture : WAL
			Sqlite = new SqliteConnection(sb.ToString() + ";Journal Mode=WAL");
			Sqlite.Open();
		}

		public OleDbTransaction BeginTransaction()
		{
			if (State != ConnectionState.Open) throw new InvalidOperationException("La connexion n'est pas ouverte.");
			return new OleDbTransaction(this, Sqlite.BeginTransaction());
		}

		public void Close()
		{
			if (Sqlite != null)
			{
				Sqlite.Dispose();
				Sqlite = null;
			}
		}

		public void Dispose()
		{
			Close();
		}
	}

	/// <summary>
	/// Stand-in de System.Data.OleDb.OleDbTransaction.
	/// </summary>
	internal sealed class OleDbTransaction : IDisposable
	{
		internal readonly SqliteTransaction Sqlite;

		internal OleDbTransaction(OleDbConnection connexion, SqliteTransaction transaction)
		{
			Connection = connexion;
			Sqlite = transaction;
		}

		public OleDbConnection Connection { get; private set; }

		public void Commit()
		{
			Sqlite.Commit();
		}

		public void Rollback()
		{
			Sqlite.Rollback();
		}

		public void Dispose()
		{
			Sqlite.Dispose();
		}
	}
}
