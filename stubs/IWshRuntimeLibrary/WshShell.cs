// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary): shortcuts (.lnk files)
// read and written in the Shell Link binary format.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }
        string Arguments { get; set; }
        string Description { get; set; }
        string Hotkey { get; set; }
        string IconLocation { get; set; }
        string TargetPath { get; set; }
        int WindowStyle { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// The shortcut at path: read from the file when it exists, else empty until Save.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            var shortcut = new WshShortcut(pathLink);
            if (File.Exists(pathLink))
            {
                shortcut.Load();
            }
            return shortcut;
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, HasName = 0x4, HasRelativePath = 0x8,
            HasWorkingDir = 0x10, HasArguments = 0x20, HasIconLocation = 0x40, IsUnicode = 0x80;

        private static readonly byte[] LinkClsid = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();

        public WshShortcut(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }
        public string Arguments { get; set; } = "";
        public string Description { get; set; } = "";
        public string Hotkey { get; set; } = "";
        public string IconLocation { get; set; } = ",0";
        public string TargetPath { get; set; } = "";
        public int WindowStyle { get; set; } = 1;
        public string WorkingDirectory { get; set; } = "";

        /// <summary>
        /// Reads the header, skips the item list, takes the local path from the link info and the
        /// strings that follow. A file that is no shell link leaves every field empty.
        /// </summary>
        internal void Load()
        {
            var data = File.ReadAllBytes(FullName);
            if (data.Length < 0x4C || BitConverter.ToInt32(data, 0) != 0x4C)
            {
                return;
            }
            var flags = BitConverter.ToInt32(data, 0x14);
            WindowStyle = BitConverter.ToInt32(data, 0x3C);
            var pos = 0x4C;
            if ((flags & HasLinkTargetIDList) != 0)
            {
                pos += 2 + BitConverter.ToUInt16(data, pos);
            }
            if ((flags & HasLinkInfo) != 0)
            {
                var size = BitConverter.ToInt32(data, pos);
                var localBasePath = BitConverter.ToInt32(data, pos + 16);
                var suffix = BitConverter.ToInt32(data, pos + 24);
                if (localBasePath != 0)
                {
                    TargetPath = AnsiString(data, pos + localBasePath) + AnsiString(data, pos + suffix);
                }
                pos += size;
            }
            var unicode = (flags & IsUnicode) != 0;
            if ((flags & HasName) != 0) Description = ReadString(data, ref pos, unicode);
            if ((flags & HasRelativePath) != 0)
            {
                var relative = ReadString(data, ref pos, unicode);
                if (TargetPath == "")
                {
                    TargetPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FullName)), relative));
                }
            }
            if ((flags & HasWorkingDir) != 0) WorkingDirectory = ReadString(data, ref pos, unicode);
            if ((flags & HasArguments) != 0) Arguments = ReadString(data, ref pos, unicode);
            if ((flags & HasIconLocation) != 0) IconLocation = ReadString(data, ref pos, unicode);
        }

        /// <summary>
        /// Writes the target as the link's relative path, which may be a full path.
        /// </summary>
        public void Save()
        {
            var strings = new[]
            {
                (HasName, Description), (HasRelativePath, TargetPath), (HasWorkingDir, WorkingDirectory),
                (HasArguments, Arguments), (HasIconLocation, IconLocation)
            };
            var flags = IsUnicode;
            foreach (var (flag, value) in strings)
            {
                if (!string.IsNullOrEmpty(value)) flags |= flag;
            }
            using (var writer = new BinaryWriter(File.Create(FullName)))
            {
                writer.Write(0x4C);
                writer.Write(LinkClsid);
                writer.Write(flags);
                writer.Write(new byte[4 + 8 * 3 + 4 + 4]);
                writer.Write(WindowStyle);
                // HotKey is written as zero and never read, whereas Windows Script Host keeps
                // Hotkey in this header field.
                writer.Write(new byte[2 + 2 + 4 + 4]);
                foreach (var (flag, value) in strings)
                {
                    if ((flags & flag) == 0) continue;
                    writer.Write((ushort)value.Length);
                    writer.Write(Encoding.Unicode.GetBytes(value));
                }
                writer.Write(0);
            }
        }

        private static string AnsiString(byte[] data, int start)
        {
            var end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }

        private static string ReadString(byte[] data, ref int pos, bool unicode)
        {
            int count = BitConverter.ToUInt16(data, pos);
            pos += 2;
            var bytes = unicode ? count * 2 : count;
            var value = (unicode ? Encoding.Unicode : Encoding.Default).GetString(data, pos, bytes);
            pos += bytes;
            return value;
        }
    }
}
