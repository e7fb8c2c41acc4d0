/*
 * Writes a disk image file from bytes supplied by Payload.ImagePayload and maps its folder to a
 * DOS device name through DosDevices.NativeDosDevice. MonteDisquetteFOIN runs the full cycle in
 * order: unmount, then mount, then check. Unmounting deletes any leftover image. Mounting creates
 * the folder if needed, writes the image and defines the device. The check asks whether the device
 * name now resolves to a target. s_imagePath is shared state that both mount and unmount set
 * before they use it, and each small object-typed helper wraps one framework or native call with
 * casts.
 */
using System;
using System.IO;
using System.Reflection;

namespace Quatevia.Pmsi.Commun
{
    public class VirtualFoin
    {
        public static void MonteDisquetteFOIN()
        {
            // Unmounting first removes any earlier mapping and image file, so the mount below
            // always starts from a freshly written image; the results of the mount and of the
            // check are discarded here.
            VirtualFoin.UnmountDisk();
            VirtualFoin.MountDisk();
            VirtualFoin.IsDiskMounted();
        }

        /// <summary>
        /// Typed as object and assigned only in MountDiskFoin or UnMountDiskFoin, so WriteImageFile
        /// depends on one of those having set it first.
        /// </summary>
        private static object s_imagePath;
        /// <summary>
        /// Evaluated once, when the type is initialized, by appending a fixed encoded suffix to the
        /// current user's application data folder.
        /// </summary>
        private static object s_foinDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + StringDecoder.ac("XABBAFQASQBIAFwAUABhAHAAcgBpAGMAYQBcAGYAbwBpAG4A");

        private static void WriteImageFile()
        {
            FileStream fileStream = default(FileStream);
            BinaryWriter binWriter = default(BinaryWriter);

            try
            {
                // FileMode.Create truncates an existing file, so each mount rewrites the whole
                // image rather than appending to it.
                fileStream = new FileStream((String)VirtualFoin.s_imagePath, (FileMode)FileMode.Create);

                // The encoding only affects string writes; the byte array written below passes
                // through unchanged.
                binWriter = new BinaryWriter(((Stream)fileStream), (System.Text.Encoding)VirtualFoin.GetDefaultEncoding());

                VirtualFoin.WriteBytes(binWriter, VirtualFoin.GetImagePayload());
            }
            catch
            {
                // A bare throw keeps the original stack trace, and the finally block still closes
                // both objects.
                throw;
            }
            finally
            {
                if (fileStream != null)
                {
                    VirtualFoin.CloseStream(fileStream);
                }

                if (binWriter != null)
                {
                    VirtualFoin.CloseWriter(binWriter);
                }
            }
        }

        public static bool MountDiskFoin()
        {
            bool bReturn;

            try
            {
                // Directory.CreateDirectory also succeeds when the folder already exists, so this
                // check only skips a call that would do nothing.
                if (VirtualFoin.DirectoryExists(VirtualFoin.s_foinDirectory) == false)
                {
                    VirtualFoin.EnsureDirectory(VirtualFoin.s_foinDirectory);
                }

                // CombinePath is plain concatenation, so the suffix must carry its own leading
                // separator.
                VirtualFoin.s_imagePath = VirtualFoin.CombinePath(VirtualFoin.s_foinDirectory, StringDecoder.ac("XABJAE0AQQBHAEUA"));

                VirtualFoin.WriteDiskImage();

                // Monte le disque virtuel comme un disque physique sur le poste
                bReturn = VirtualFoin.MapImageToDrive(StringDecoder.ac("QQA6AA=="), VirtualFoin.s_foinDirectory);
            }
            catch
            {
                throw;
            }

            return bReturn;
        }

        public static void UnMountDiskFoin()
        {
            try
            {
                // Recomputed here so that unmounting works even when no mount has run in this
                // process.
                VirtualFoin.s_imagePath = VirtualFoin.CombinePath(VirtualFoin.s_foinDirectory, StringDecoder.ac("XABJAE0AQQBHAEUA"));
                VirtualFoin.UnmapImageFromDrive(StringDecoder.ac("QQA6AA=="), VirtualFoin.s_foinDirectory);
            }
            catch
            {
                throw;
            }
            finally
            {
                // This runs even when removing the device throws, so an existing image file is
                // still deleted.
                if (VirtualFoin.FileExists(VirtualFoin.s_imagePath) == true)
                {
                    VirtualFoin.DeleteFile(VirtualFoin.s_imagePath);
                }
            }
        }

        public static bool TestMountDiskFoin()
        {
            // Any target string that differs from empty counts as mounted; an empty result means
            // the device name has no mapping.
            if (VirtualFoin.NotEquals(VirtualFoin.GetDriveMapping(StringDecoder.ac("QQA6AA==")), String.Empty) == true)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        static internal void UnmountDisk()
        {
            VirtualFoin.UnMountDiskFoin();
        }

        static internal bool MountDisk()
        {
            return VirtualFoin.MountDiskFoin();
        }

        static internal bool IsDiskMounted()
        {
            return VirtualFoin.TestMountDiskFoin();
        }

        internal static Object GetCurrentAssembly()
        {
            return Assembly.GetExecutingAssembly();
        }

        internal static Object OpenResourceStream(Object a, Object b)
        {
            return ((Assembly)a).GetManifestResourceStream((String)b);
        }

        internal static Object GetDefaultEncoding()
        {
            return System.Text.Encoding.Default;
        }

        internal static byte[] ReadBytesFrom(Object a, int b)
        {
            return ((BinaryReader)a).ReadBytes(b);
        }

        internal static void CloseReader(Object a)
        {
            ((BinaryReader)a).Close();
        }

        internal static Byte[] GetImagePayload()
        {
            return Payload.ImagePayload.cIv4s4W5j();
        }

        internal static void WriteBytes(Object a, Byte[] b)
        {
            ((BinaryWriter)a).Write(b);
        }

        internal static void CloseStream(Object a)
        {
            ((Stream)a).Close();
        }

        internal static void CloseWriter(Object a)
        {
            ((BinaryWriter)a).Close();
        }

        internal static bool DirectoryExists(Object a)
        {
            return Directory.Exists((String)a);
        }

        internal static Object EnsureDirectory(Object a)
        {
            return Directory.CreateDirectory((String)a);
        }

        internal static Object CombinePath(Object a, Object b)
        {
            // Unlike Path.Combine, this inserts no separator and gives no special handling to a
            // rooted second argument.
            return (String)a + (String)b;
        }

        internal static void WriteDiskImage()
        {
            VirtualFoin.WriteImageFile();
        }

        internal static bool MapImageToDrive(Object a, Object b)
        {
            return DosDevices.NativeDosDevice.EnsureDosDevice((String)a, (String)b);
        }

        internal static Object UnmapImageFromDrive(Object a, Object b)
        {
            return DosDevices.NativeDosDevice.RemoveDosDevice((String)a, (String)b);
        }

        internal static bool FileExists(Object a)
        {
            return File.Exists((String)a);
        }

        internal static void DeleteFile(Object a)
        {
            File.Delete((String)a);
        }

        internal static Object GetDriveMapping(Object a)
        {
            return DosDevices.NativeDosDevice.GetDosDeviceTarget((String)a);
        }

        internal static bool NotEquals(Object a, Object b)
        {
            // The string operator compares contents, not references, so two equal strings built
            // separately still count as equal.
            return (String)a != (String)b;
        }

    }
}
