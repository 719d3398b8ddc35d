using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EfficiencyTool.Common.Utils;
using Xunit;
using ZetaLongPaths;

namespace EfficiencyTool.Tests.Common
{
    public class FileUtilTests
    {
        [Fact]
        public void ShortcutIsResolvedToItsTarget()
        {
            var folder = TestEnvironment.NewFolder();
            var target = Path.Combine(folder, "app.exe");
            File.WriteAllText(target, "x");
            var link = Path.Combine(folder, "app.lnk");
            // The shortcut is made through the Windows Script Host COM object.
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)new IWshRuntimeLibrary.WshShell().CreateShortcut(link);
            shortcut.TargetPath = target;
            shortcut.Save();

            Assert.Equal(target, FileUtil.GetTargetPath(link));
            // A path that is not a shortcut comes back unchanged.
            Assert.Equal(target, FileUtil.GetTargetPath(target));
        }

        [Fact]
        public void FolderFilesAreListedDepthFirstAndSized()
        {
            var folder = TestEnvironment.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "b.txt"), "12345");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "123");

            var list = new List<ZlpFileInfo>();
            // Both calls append to the same list, yet each file appears once, the folder's own
            // file before the subfolder's.
            FileUtil.GetDirector(folder, "*.txt", ref list);
            FileUtil.GetDirector(folder, null, ref list);
            Assert.Equal(new[] { "a.txt", "b.txt" }, list.Select(x => x.Name));
            // Sizes include subfolders: 3 + 5 = 8 bytes.
            Assert.Equal(8, FileUtil.GetFileSize(folder));
        }

        [Fact]
        public void CopyFolderCopiesAllAndStopsAtAnExistingFileWithoutOverwrite()
        {
            var source = TestEnvironment.NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "sub"));
            File.WriteAllText(Path.Combine(source, "sub", "a.txt"), "new");
            File.WriteAllText(Path.Combine(source, "b.txt"), "new");
            var dest = Path.Combine(TestEnvironment.NewFolder(), "copy");

            Assert.True(FileUtil.CopyFolder(source, dest));
            Assert.Equal("new", File.ReadAllText(Path.Combine(dest, "sub", "a.txt")));

            File.WriteAllText(Path.Combine(dest, "b.txt"), "old");
            // Without overwrite, the copy returns false at the existing file and leaves its
            // content alone.
            Assert.False(FileUtil.CopyFolder(source, dest, false));
            Assert.Equal("old", File.ReadAllText(Path.Combine(dest, "b.txt")));
        }

        [Fact]
        public void DeleteFileRemovesAndIgnoresMissing()
        {
            var file = Path.Combine(TestEnvironment.NewFolder(), "a.txt");
            File.WriteAllText(file, "x");
            FileUtil.DeleteFile(file);
            // Deleting a file that is already gone throws nothing.
            FileUtil.DeleteFile(file);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void DownloadFileReturnsTheServedBytes()
        {
            var body = Encoding.UTF8.GetBytes("downloaded");
            Assert.Equal(body, FileUtil.DownloadFile(TestEnvironment.ServeOnce(body)));
        }
    }
}
