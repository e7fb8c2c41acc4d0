// Stand-in de System.Data.OleDb.OleDbDataAdapter (fournisseur Jet) : Fill copie le résultat
// de la requête dans une DataTable (une colonne par champ, typée par ses valeurs).
using System;
using System.Collections.Generic;

namespace System.Data.OleDb
{
	internal sealed class OleDbDataAdapter : IDisposable
	{
		public OleDbDataAdapter(OleDbCommand selectCommand)
		{
			SelectCommand = selectCommand;
		}

		public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
		{
			SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
		}

		public OleDbCommand SelectCommand { get; set; }

		/// <summary>
		/// Ajoute à la table les lignes de la requête ; ouvre et referme la connexion si elle est fermée.
		/// </summary>
		public int Fill(DataTable dataTable)
		{
			OleDbConnection cnx = SelectCommand.Connection;
			bool ouverte = cnx.State == ConnectionState.Open;
			if (!ouverte) cnx.Open();
			try
			{
				using (OleDbDataReader lecteur = SelectCommand.ExecuteReader())
				{
					int nb = lecteur.FieldCount;
					List<object[]> lignes = new List<object[]>();
					while (lecteur.Read())
					{
						object[] ligne = new object[nb];
						for (int i = 0; i < nb; i++) ligne[i] = lecteur.GetValue(i);
						lignes.Add(ligne);
					}
					if (dataTable.Columns.Count == 0)
					{
						for (int i = 0; i < nb; i++)
						{
							// type commun des valeurs non nulles, object s'il varie
							Type t = null;
							foreach (object[] l in lignes)
							{
								if (l[i] is DBNull) continue;
								t = t == null || t == l[i].GetType() ? l[i].GetType() : typeof(object);
							}
							string nom = lecteur.GetName(i);
							for (int k = 1; dataTable.Columns.Contains(nom); k++) nom = lecteur.GetName(i) + k;
							dataTable.Columns.Add(nom, t ?? typeof(string));
						}
					}
					foreach (object[] l in lignes) dataTable.Rows.Add(l);
					return lignes.Count;
				}
			}
			finally
			{
				if (!ouverte) cnx.Close();
			}
		}

		public int Fill(DataSet dataSet, string srcTable)
		{
			DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
			return Fill(table);
		}

		public void Dispose()
		{
		}
	}
}
