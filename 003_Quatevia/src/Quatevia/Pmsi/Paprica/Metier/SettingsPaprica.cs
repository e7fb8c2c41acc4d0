using System.Configuration;

namespace Quatevia.Pmsi.Paprica.Metier
{
	/// <summary>
	/// Paramètres utilisateur de Paprica (dernier choix de période, d'année, de type
	/// d'établissement et FINESS lu dans le RPSS), conservés d'un lancement à l'autre.
	/// </summary>
	public sealed class SettingsPaprica : ApplicationSettingsBase
	{
		private static SettingsPaprica _lesSettings = (SettingsPaprica)Synchronized(new SettingsPaprica());

		public static SettingsPaprica lesSettings
		{
			get { return _lesSettings; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string FINESS
		{
			get { return (string)this["FINESS"]; }
			set { this["FINESS"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string PeriodeIndex
		{
			get { return (string)this["PeriodeIndex"]; }
			set { this["PeriodeIndex"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string AnneeIndex
		{
			get { return (string)this["AnneeIndex"]; }
			set { this["AnneeIndex"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string TypeEtablissement
		{
			get { return (string)this["TypeEtablissement"]; }
			set { this["TypeEtablissement"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string PeriodeLib
		{
			get { return (string)this["PeriodeLib"]; }
			set { this["PeriodeLib"] = value; }
		}

		[UserScopedSetting()]
		[DefaultSettingValue("")]
		public string AnneeLib
		{
			get { return (string)this["AnneeLib"]; }
			set { this["AnneeLib"] = value; }
		}
	}
}
