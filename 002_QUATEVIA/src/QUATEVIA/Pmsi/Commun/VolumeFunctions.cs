using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Quatevia.Pmsi.Commun
{
	class VolumeFunctions
	{
		#region Constantes

		/// <summary>
		/// Constantes d'actions sur les volumes
		/// </summary>
		internal const UInt32 DDD_RAW_TARGET_PATH = 0x00000001;
		/// <summary>
		/// Flags for DefineDosDevice; combine with bitwise OR.
		/// </summary>
		internal const UInt32 DDD_REMOVE_DEFINITION = 0x00000002;
		internal const UInt32 DDD_EXACT_MATCH_ON_REMOVE = 0x00000004;
		internal const UInt32 DDD_NO_BROADCAST_SYSTEM = 0x00000008;

		/// <summary>
		/// Préfixe pour les Mapped Folders
		/// </summary>
		private const string MAPPED_FOLDER_INDICATOR = @"\??\";

		#endregion

		#region Méthodes natives

		/// <summary>Méthode native qui permet d'associer un lecteur logique à un répertoire
		/// Doc. sur http://msdn.microsoft.com/en-us/library/aa364259(VS.85).aspx
		///</summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern bool DefineDosDevice(UInt32 dwFlags, string lpDeviceName, string lpTargetPath);

		/// <summary>Méthode native retourne le nom du périphérique auquel le lecteur logique passé en paramètre est associé, sous la forme de préfixe + définition
		///</summary>
		[DllImport("Kernel32.dll")]
		internal static extern UInt32 QueryDosDevice(string lpDeviceName, StringBuilder lpTargetPath, UInt32 ucchMax);

		#endregion

		#region Méthodes utilitaires

		/// <summary>Méthode qui met en place le mapping entre le nom du répertoire et la lettre passés en paramètre
		///</summary>
		internal static bool MapFolderToDrive(string driveLetter, string folderName)
		{
			// 1024 characters is the buffer size passed to QueryDosDevice; a longer target is not
			// read.
			StringBuilder strBuilder = new StringBuilder(1024);
			UInt32 retCode;
			Win32Exception win32Exception;

			// Teste si lecteur logique déjà mappé
			retCode = QueryDosDevice(driveLetter, strBuilder, 1024);
			// A letter already pointing at a folder (target starting with \??\) is left untouched
			// and false is returned. Letters mapped to physical devices do not match this prefix
			// and go on to be redefined.
			if (strBuilder.ToString().StartsWith(MAPPED_FOLDER_INDICATOR))
				return false;

			// effectue le mapping
			DefineDosDevice(0, driveLetter, folderName);
			win32Exception = new Win32Exception(Marshal.GetLastWin32Error());

			// Returns true even if DefineDosDevice failed; its return value is not checked.
			return true;
		}


		/// <summary>Méthode qui libère le mapping entre le nom du répertoire et la lettre passés en paramètre
		///</summary>
		internal static string UnmapFolderFromDrive(string driveLetter, string folderName)
		{
			// Removes the mapping and returns the text of the last Win32 error after the first
			// ":", which is the success message when removal worked.
			DefineDosDevice(DDD_REMOVE_DEFINITION, driveLetter, folderName);
			Win32Exception win32Exception;
			win32Exception = new Win32Exception(Marshal.GetLastWin32Error());
			String sMessage = win32Exception.ToString();

			return sMessage.Substring(sMessage.IndexOf(":") + 1);
		}


		/// <summary>Méthode qui teste si la lettre passée en paramètre est mappée sur un répertoire, et qui retourne si c'est le cas la chaîne de ce nom de répertoire
		///</summary>
		internal static string DriveIsMappedTo(string driveLetter)
		{
			StringBuilder strBuilder = new StringBuilder(512);
			string str = "";
			UInt32 retCode;

			retCode = QueryDosDevice(driveLetter, strBuilder, 512);
			/* Teste si le retour est différent de 0 et commence par les caractères spéciaux indiquant que lecteur logique est associé
			 * à un répertoire par un Mapped Folder
			 * */
			if ((retCode != 0) && strBuilder.ToString().StartsWith(MAPPED_FOLDER_INDICATOR))
				str = strBuilder.ToString().Substring(4); //retire les 4 premiers caractères

			return str;
		}

		#endregion
	}
}
