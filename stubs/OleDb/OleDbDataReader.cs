// Stand-in de System.Data.OleDb.OleDbDataReader (fournisseur Jet), au-dessus du lecteur de
// Mono.Data.Sqlite ; les colonnes se cherchent par nom sans distinction de casse, comme Jet.
using System;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class OleDbDataReader : IDisposable
	{
		private readonly SqliteCommand _commande;
		private readonly SqliteDataReader _lecteur;

		internal OleDbDataReader(SqliteCommand commande, SqliteDataReader lecteur)
		{
			_commande = commande;
			_lecteur = lecteur;
		}

		public bool Read()
		{
			bool lu = _lecteur.Read();
			OleDbCommand.VerifierFonctions();
			return lu;
		}

		public object this[string name]
		{
			get { return _lecteur.GetValue(_lecteur.GetOrdinal(name)); }
		}

		public object this[int i]
		{
			get { return _lecteur.GetValue(i); }
		}

		public int FieldCount
		{
			get { return _lecteur.FieldCount; }
		}

		public bool HasRows
		{
			get { return _lecteur.HasRows; }
		}

		public bool IsClosed
		{
			get { return _lecteur.IsClosed; }
		}

		public string GetName(int i)
		{
			return _lecteur.GetName(i);
		}

		public int GetOrdinal(string name)
		{
			return _lecteur.GetOrdinal(name);
		}

		public object GetValue(int i)
		{
			return _lecteur.GetValue(i);
		}

		public bool IsDBNull(int i)
		{
			return _lecteur.IsDBNull(i);
		}

		public string GetString(int i)
		{
			return Convert.ToString(_lecteur.GetValue(i));
		}

		public void Close()
		{
			if (!_lecteur.IsClosed) _lecteur.Close();
			_commande.Dispose();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
