// Stand-in for Microsoft.Experimental.IO (long-path file access): hands on to System.IO, which
// takes long paths itself on current systems.
using System.IO;

namespace Microsoft.Experimental.IO
{
    public static class LongPathFile
    {
        public static bool Exists(string path) => File.Exists(path);

        public static void Copy(string sourcePath, string destinationPath, bool overwrite) => File.Copy(sourcePath, destinationPath, overwrite);

        public static void Delete(string path) => File.Delete(path);
    }

    public static class LongPathDirectory
    {
        public static bool Exists(string path) => Directory.Exists(path);

        public static void Create(string path) => Directory.CreateDirectory(path);
    }
}
