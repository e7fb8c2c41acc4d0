using System;

namespace QUATEVIA
{
	/// <summary>
	/// Informations sur le système d'exploitation du poste, lues dans System.Environment.
	/// </summary>
	public class OSInfo
	{
		public static string GetOSName()
		{
			return Environment.OSVersion.Platform.ToString();
		}

		public static string GetOSProductType()
		{
			return Environment.Is64BitOperatingSystem ? "64 bits" : "32 bits";
		}

		public static string GetOSServicePack()
		{
			return Environment.OSVersion.ServicePack;
		}

		public static int OSMajorVersion
		{
			get { return Environment.OSVersion.Version.Major; }
		}

		public static int OSMinorVersion
		{
			get { return Environment.OSVersion.Version.Minor; }
		}

		// troisième nombre de la version du système (numéro de build)
		public static int OSRevisionVersion
		{
			get { return Environment.OSVersion.Version.Build; }
		}
	}
}
