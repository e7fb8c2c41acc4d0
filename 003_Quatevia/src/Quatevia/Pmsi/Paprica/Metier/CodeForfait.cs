/*
 * Holds a number with its label; the constructor sets both, and the properties replace either
 * value without any check on it.
 */
namespace Quatevia.Pmsi.Paprica.Metier 
{
	/// <summary>
	/// 'Description résumée de CodeForfait.
	/// </summary>
	public class CodeForfait 
	{
		private int _numero;
		private string _libelle;

		public int Numero 
		{
			get{ return _numero; }
			set{ _numero = value; }
		}

		public string Libelle 
		{
			get{ return _libelle; }
			set{ _libelle = value; }
		}

		public CodeForfait(int numero, string libelle) 
		{
			_numero = numero;
			_libelle = libelle;
		}

	}
}
