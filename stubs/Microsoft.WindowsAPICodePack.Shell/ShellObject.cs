// Stand-in for Microsoft.WindowsAPICodePack.Shell: shell items by path; shortcuts are read through
// the IWshRuntimeLibrary stand-in, thumbnails are the file's associated icon.
using System.Drawing;
using System.IO;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject
    {
        protected ShellObject(string path)
        {
            ParsingName = path;
        }

        public string ParsingName { get; }

        public string Name => Path.GetFileNameWithoutExtension(ParsingName);

        public ShellThumbnail Thumbnail => new ShellThumbnail(ParsingName);

        /// <summary>
        /// No check is made that the path exists, unlike the library, which throws ShellException.
        /// </summary>
        public static ShellObject FromParsingName(string parsingName)
        {
            return string.Equals(Path.GetExtension(parsingName), ".lnk", System.StringComparison.OrdinalIgnoreCase)
                ? new ShellLink(parsingName)
                : new ShellObject(parsingName);
        }
    }

    public class ShellLink : ShellObject
    {
        private readonly IWshRuntimeLibrary.IWshShortcut _shortcut;

        internal ShellLink(string path) : base(path)
        {
            _shortcut = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShell().CreateShortcut(path);
        }

        public string TargetLocation => _shortcut.TargetPath;

        public string Arguments => _shortcut.Arguments;
    }

    public class ShellThumbnail
    {
        private readonly string _path;

        internal ShellThumbnail(string path)
        {
            _path = path;
        }

        public Bitmap SmallBitmap => new Bitmap(Icon.ExtractAssociatedIcon(_path).ToBitmap(), 16, 16);
    }
}
