// Stand-in de System.Data.OleDb.OleDbParameter, OleDbParameterCollection et OleDbType
// (fournisseur Jet) : Jet lie les paramètres par position ('?'), leur nom ne sert pas.
using System;
using System.Collections.Generic;

namespace System.Data.OleDb
{
	internal enum OleDbType
	{
		Empty = 0,
		SmallInt = 2,
		Integer = 3,
		Single = 4,
		Double = 5,
		Currency = 6,
		Date = 7,
		BSTR = 8,
		Boolean = 11,
		Variant = 12,
		Decimal = 14,
		TinyInt = 16,
		UnsignedTinyInt = 17,
		BigInt = 20,
		Guid = 72,
		Binary = 128,
		Char = 129,
		WChar = 130,
		Numeric = 131,
		DBDate = 133,
		DBTime = 134,
		DBTimeStamp = 135,
		VarChar = 200,
		LongVarChar = 201,
		VarWChar = 202,
		LongVarWChar = 203,
		VarBinary = 204,
	}

	internal sealed class OleDbParameter
	{
		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, OleDbType dataType)
		{
			ParameterName = name;
			OleDbType = dataType;
		}

		public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
		{
			Size = size;
		}

		public OleDbParameter(string name, object value)
		{
			ParameterName = name;
			Value = value;
		}

		public string ParameterName { get; set; }

		public OleDbType OleDbType { get; set; }

		public int Size { get; set; }

		public object Value { get; set; }
	}

	internal sealed class OleDbParameterCollection
	{
		private readonly List<OleDbParameter> _liste = new List<OleDbParameter>();

		public int Count
		{
			get { return _liste.Count; }
		}

		public OleDbParameter this[int index]
		{
			get { return _liste[index]; }
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			_liste.Add(value);
			return value;
		}

		public OleDbParameter Add(string name, OleDbType dataType)
		{
			return Add(new OleDbParameter(name, dataType));
		}

		public OleDbParameter AddWithValue(string name, object value)
		{
			return Add(new OleDbParameter(name, value));
		}

		public void Clear()
		{
			_liste.Clear();
		}
	}
}
