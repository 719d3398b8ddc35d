// Stand-in for ZetaLongPaths (long-path file and folder info): hands on to System.IO.
using System.IO;
using System.Linq;

namespace ZetaLongPaths
{
    public class ZlpFileInfo
    {
        private readonly FileInfo _info;

        public ZlpFileInfo(string path)
        {
            _info = new FileInfo(path);
        }

        public string FullName => _info.FullName;

        public string Name => _info.Name;

        public string OriginalPath => _info.FullName;

        public string NameWithoutExtension => Path.GetFileNameWithoutExtension(_info.Name);

        public string Extension => _info.Extension;
    }

    public class ZlpDirectoryInfo
    {
        private readonly DirectoryInfo _info;

        public ZlpDirectoryInfo(string path)
        {
            _info = new DirectoryInfo(path);
        }

        public string FullName => _info.FullName;

        public ZlpFileInfo[] GetFiles() => GetFiles("*");

        public ZlpFileInfo[] GetFiles(string searchPattern) =>
            _info.GetFiles(searchPattern).Select(x => new ZlpFileInfo(x.FullName)).ToArray();

        public ZlpDirectoryInfo[] GetDirectories() =>
            _info.GetDirectories().Select(x => new ZlpDirectoryInfo(x.FullName)).ToArray();
    }
}
