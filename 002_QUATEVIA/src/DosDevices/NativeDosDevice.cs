/*
 * Wraps the kernel32 DOS device calls to create, remove and read drive-name mappings.
 * EnsureDosDevice and GetDosDeviceTarget both query the current mapping and test it against the
 * same encoded prefix, while RemoveDosDevice turns the last Win32 error into readable text.
 */
namespace DosDevices
{
	using System.Runtime.InteropServices;
	using System.Text;
	using System.ComponentModel;

	internal class NativeDosDevice
	{
		/// <summary>
		/// Bit flags for the first DefineDosDevice argument; they can be combined with bitwise OR.
		/// </summary>
		internal const uint RawTargetPathFlag = 0x1;

		internal const uint RemoveDefinitionFlag = 0x2;

		internal const uint ExactMatchOnRemoveFlag = 0x4;

		internal const uint NoBroadcastFlag = 0x8;

		private const string DevicePrefix = "\\??\\";

		[DllImport("kernel32.dll", EntryPoint = "DefineDosDevice", SetLastError = true)]
		internal extern static bool DefineDosDevice(uint p0, string p1, string p2);

		[DllImport("Kernel32.dll", EntryPoint = "QueryDosDevice")]
		internal extern static uint QueryDosDevice(string p0, StringBuilder p1, uint p2);

		internal static bool EnsureDosDevice(string deviceName, string targetPath)
		{
			StringBuilder target = new StringBuilder(1024);
			// The return value is ignored; only the buffer content decides whether a new mapping
			// is defined.
			QueryDosDevice(deviceName, target, 1024u);
			if (target.ToString().StartsWith(StringDecoder.ac("XAA/AD8AXAA=")))
			{
				return false;
			}
			// Flags 0 create a plain mapping; true is returned whatever DefineDosDevice reports.
			DefineDosDevice(0u, deviceName, targetPath);
			return true;
		}

		internal static string RemoveDosDevice(string deviceName, string targetPath)
		{
			DefineDosDevice(RemoveDefinitionFlag, deviceName, targetPath);
			// SetLastError on the import keeps the error readable right after the call. If the
			// separator is missing, IndexOf gives -1 and the whole text is returned.
			string message = new Win32Exception(Marshal.GetLastWin32Error()).ToString();
			return message.Substring(message.IndexOf(StringDecoder.ac("OgA=")) + 1);
		}

		internal static string GetDosDeviceTarget(string deviceName)
		{
			StringBuilder target = new StringBuilder(512);
			string result = "";
			uint length = QueryDosDevice(deviceName, target, 512u);
			// Zero means the query failed, and the empty string is returned.
			if (length == 0u)
			{
				return result;
			}
			if (!target.ToString().StartsWith(StringDecoder.ac("XAA/AD8AXAA=")))
			{
				return result;
			}
			// Drops the first four characters of the matched target.
			result = target.ToString().Substring(4);
			return result;
		}
	}
}
