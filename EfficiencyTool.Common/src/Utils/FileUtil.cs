/*
 * Static helpers for a desktop app built on WinForms dialogs, the Windows shell and ACLs: picking
 * files and folders, resolving shortcuts and extracting icons as PNG bytes, opening paths and
 * URLs, checking and granting access rights, toggling launch at sign-in, downloading, and copying
 * folders. The four picker methods share one stored setting, ConfigKey.SaveFilePath, which they
 * read through ConfigSqliteHelper to seed the dialog's start folder and rewrite after each
 * accepted choice, so the next dialog opens where the last one ended. Icon and image lookups share
 * the GlobalVariable.Icons cache, keyed by the caller's path or URL, so a resolved entry is
 * returned without touching the disk again. GetApplicationIcons first resolves a shortcut through
 * GetTargetPath, then extracts the icon through GetFileIcon, and falls back to the link's own
 * icon.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using Microsoft.Experimental.IO;
using Microsoft.WindowsAPICodePack.Shell;
using RestSharp;
using Stylet;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using ZetaLongPaths;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// Every member is static; the only state reached is MyDocuments, the config database and the
    /// GlobalVariable.Icons cache.
    /// </summary>
    public class FileUtil
    {
        #region 系统文件操作

        /// <summary>
        /// Resolved once, when the type is first used. GetTargetPath and GetFileIcon create scratch
        /// subfolders under it (folderName and "ico") for temporary copies, which they delete
        /// afterwards.
        /// </summary>
        public static string MyDocuments { get; } =
            Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>
        /// P/Invoke into the shell: fills psfi with an icon handle for pszPath according to uFlags
        /// and returns zero on failure, which GetIcon and GetDirectoryIcon test before they read
        /// shinfo.hIcon.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi,
            uint cbSizeFileInfo, uint uFlags);

        /// <summary>
        /// Flag values that are OR-ed together into uFlags. SHGFI_LARGEICON is zero, so adding it
        /// changes nothing; SHGFI_ICON returns a large icon when no size flag is set.
        /// </summary>
        public enum SHGFI
        {
            SHGFI_ICON = 0x000000100, // get icon
            SHGFI_LARGEICON = 0x000000000, // get large icon
            SHGFI_USEFILEATTRIBUTES = 0x000000010 // use passed dwFileAttribute
        }

        #region 获取文件

        /// <summary>
        /// 生成保存文件
        /// </summary>
        /// <param name="filterFileType">
        /// 
        /// 文件类型
        /// 视频文件(*.mp4)|*.mp4|图片文件(*.png)|*.png

        /// </param>
        /// <param name="fileName"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="title"></param>
        /// <returns></returns>
        public static FileInfo SaveFile(string filterFileType = "", string fileName = "", string initialDirectory = "", string title = "")
        {
            // Reads the last directory saved by any of the pickers; a null config, or a directory
            // that no longer exists, leaves the dialog at its own default.
            var configSqliteHelper = new ConfigSqliteHelper();
            var config = configSqliteHelper.GetConfigByKey(ConfigKey.SaveFilePath.ToString());
            var fileDialog = new System.Windows.Forms.SaveFileDialog();
            if (!string.IsNullOrEmpty(title))
                fileDialog.Title = title;
            fileDialog.Filter = filterFileType; //设置文件类型
            fileDialog.FileName = fileName; //设置默认文件名

            // An explicit initialDirectory always wins over the stored one. The stored one is used
            // only if it still exists, checked with the long-path API so that paths beyond the
            // classic length limit are accepted.
            if (!string.IsNullOrEmpty(initialDirectory))
                fileDialog.InitialDirectory = initialDirectory; //设置默认文件路径
            else if (config != null && LongPathDirectory.Exists(config.Value))
                fileDialog.InitialDirectory = config.Value;
            var dialogResult = System.Windows.Forms.DialogResult.Cancel;
            // The dialog is shown synchronously on the UI dispatcher, so this method can be called
            // from a worker thread and still block until the user answers. dialogResult starts as
            // Cancel, so it reads as cancelled unless the lambda assigns it.
            Execute.Dispatcher.Send(() => { dialogResult = fileDialog.ShowDialog(); });
            // Only Cancel returns null. An OK result goes on to store the folder and return the
            // file, which need not exist yet for a save.
            if (Equals(System.Windows.Forms.DialogResult.Cancel, dialogResult))
            {
                return null;
            }

            // Remembers the chosen file's directory, e.g. D:\out\clip.mp4 stores D:\out, so the
            // next picker starts there.
            configSqliteHelper.InsertOrReplace(new Config()
            {
                Key = ConfigKey.SaveFilePath.ToString(),
                Value = Path.GetDirectoryName(fileDialog.FileName)
            });
            var file = new FileInfo(fileDialog.FileName);
            return file;
        }


        /// <summary>
        /// 打开文件
        /// </summary>
        /// <param name="filterFileType"></param>
        /// <param name="fileName"></param>
        /// <param name="initialDirectory"></param>
        /// <param name="title"></param>
        /// <param name="multiselect"></param>
        /// <returns></returns>
        public static List<FileInfo> OpenFile(string filterFileType = "", string fileName = "", string initialDirectory = "",
            string title = "", bool multiselect = false)
        {
            var configSqliteHelper = new ConfigSqliteHelper();
            var config = configSqliteHelper.GetConfigByKey(ConfigKey.SaveFilePath.ToString());
            var fileDialog = new System.Windows.Forms.OpenFileDialog();
            if (!string.IsNullOrEmpty(title))
                fileDialog.Title = title;
            fileDialog.Filter = filterFileType; //设置文件类型
            fileDialog.FileName = fileName; //设置默认文件名
            fileDialog.Multiselect = multiselect;
            if (!string.IsNullOrEmpty(initialDirectory))
                fileDialog.InitialDirectory = initialDirectory; //设置默认文件路径
            else if (config != null && LongPathDirectory.Exists(config.Value))
                fileDialog.InitialDirectory = config.Value;

            var dialogResult = System.Windows.Forms.DialogResult.Cancel;
            Execute.Dispatcher.Send(() => { dialogResult = fileDialog.ShowDialog(); });
            // Cancel yields null rather than an empty list, so callers must check for null before
            // iterating.
            if (Equals(System.Windows.Forms.DialogResult.Cancel, dialogResult)) return null;
            // When several files are chosen, FileName holds the first of them, so its directory is
            // the one remembered.
            configSqliteHelper.InsertOrReplace(new Config()
            {
                Key = ConfigKey.SaveFilePath.ToString(),
                Value = Path.GetDirectoryName(fileDialog.FileName)
            });
            var files = new List<FileInfo>();
            // FileNames is read only in multiselect mode; otherwise the list holds exactly one
            // entry.
            if (multiselect)
            {
                foreach (var FileName in fileDialog.FileNames)
                {
                    files.Add(new FileInfo(FileName));
                }
            }
            else
            {
                files.Add(new FileInfo(fileDialog.FileName));
            }

            return files;
        }

        /// <summary>
        /// 打开文件夹
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public static string OpenFolder(string initialDirectory = "", string title = "")
        {
            var configSqliteHelper = new ConfigSqliteHelper();
            var config = configSqliteHelper.GetConfigByKey(ConfigKey.SaveFilePath.ToString());
            var fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            if (!string.IsNullOrEmpty(title))
                fileDialog.Description = title;
            // SelectedPath doubles as the start folder: the explicit argument first, else the
            // stored folder if it still exists.
            if (!string.IsNullOrEmpty(initialDirectory))
                fileDialog.SelectedPath = initialDirectory; //设置默认文件路径
            else if (config != null && LongPathDirectory.Exists(config.Value))
                fileDialog.SelectedPath = config.Value;
            var dialogResult = System.Windows.Forms.DialogResult.Cancel;
            Execute.Dispatcher.Send(() => { dialogResult = fileDialog.ShowDialog(); });
            if (Equals(System.Windows.Forms.DialogResult.Cancel, dialogResult)) return null;
            // Stores the parent of the chosen folder, not the folder itself: choosing D:\work\src
            // saves D:\work. For a drive root such as D:\ the parent is null.
            configSqliteHelper.InsertOrReplace(new Config()
            {
                Key = ConfigKey.SaveFilePath.ToString(),
                Value = Path.GetDirectoryName(fileDialog.SelectedPath)
            });
            return fileDialog.SelectedPath;
        }

        #endregion

        /// <summary>
        /// 选择图片
        /// </summary>
        /// <returns></returns>
        public static (string fileName, byte[] bytes) SelectFile(string filterFileType="")
        {
            //选择图片
            var fileDialog = new System.Windows.Forms.OpenFileDialog();
            if (!string.IsNullOrEmpty(filterFileType))
            {
                fileDialog.Filter =filterFileType;
            }
            // With name, path and existence checks turned off, the dialog accepts any typed name,
            // and DereferenceLinks false returns a picked .lnk file itself instead of its target.
            // For a name that does not exist, the later ReadAllBytes throws, and that exception is
            // not caught here.
            fileDialog.ValidateNames = false;
            fileDialog.CheckPathExists = false;
            fileDialog.CheckFileExists = false;
            fileDialog.DereferenceLinks = false;
            var configSqliteHelper = new ConfigSqliteHelper();
            var config = configSqliteHelper.GetConfigByKey(ConfigKey.SaveFilePath.ToString());
            // Starts in the stored folder when it still exists, else in the user's Pictures
            // folder; this picker has no start-folder argument.
            fileDialog.InitialDirectory = config != null && LongPathDirectory.Exists(config.Value)
                ? config.Value
                : Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            // Here the dialog runs directly on the calling thread, not through the dispatcher, and
            // any result other than OK counts as a cancel.
            if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return (null, null);
            }

            var byte1 = File.ReadAllBytes(fileDialog.FileName);
            // 4194304 bytes is 4 × 1024 × 1024, i.e. 4 MiB. A larger file shows the localized size
            // error on the UI thread and returns the same empty pair as a cancel, without updating
            // the stored folder.
            if (byte1.Length > 4194304)
            {
                // 文件超过 
                Execute.Dispatcher.Send(() =>
                {
                    ViewModelBase.WindowManger.ShowMessageBox(LanguageUtil.GetValue(LanguageKey.ActionIconSizeError),
                        "");
                });
                return (null, null);
            }

            // The folder is remembered only after the size check passes.
            configSqliteHelper.InsertOrReplace(new Config()
            {
                Key = ConfigKey.SaveFilePath.ToString(),
                Value = Path.GetDirectoryName(fileDialog.FileName)
            });
            return (fileDialog.FileName, byte1);
        }

        #region 获取文件对应图标

        /// <summary>
        /// Returns PNG bytes for the icon of a program or shortcut, or null. The cache key is the
        /// path as given, not the resolved target, and a null result is stored too, so a failed
        /// lookup is not retried for the same path. A supplied targetPath skips shortcut
        /// resolution. If the target's icon can't be read, the icon of path itself, such as the
        /// .lnk, is tried once. Any exception is logged with both paths and returns null without
        /// caching it.
        /// </summary>
        public static byte[] GetApplicationIcons(string path, string targetPath = "")
        {
            try
            {
                if (GlobalVariable.Icons.ContainsKey(path))
                {
                    return GlobalVariable.Icons[path];
                }

                if (string.IsNullOrEmpty(targetPath))
                    targetPath = GetTargetPath(path);
                var buff = GetFileIcon(targetPath);
                if (buff == null && targetPath != path)
                {
                    buff = GetFileIcon(path);
                }

                GlobalVariable.Icons.TryAdd(path, buff);
                return buff;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error($"exePath:{targetPath}\r\npath:{path}\r\n" + ex.Message, ex);
                return null;
            }
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        public static byte[] GetCacheImage(string url)
        {
            // A null or empty URL returns null before the cache is consulted.
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            if (GlobalVariable.Icons.ContainsKey(url))
            {
                return GlobalVariable.Icons[url];
            }

            var buff = ImageUtil.ToByte(url);

            // Only a non-empty result is cached, so a URL that failed to load is tried again on
            // the next call. The cache is shared with the path-keyed icon lookups.
            if (buff != null && buff.Length != 0)
            {
                GlobalVariable.Icons.TryAdd(url, buff);
                return buff;
            }

            return null;
        }

        /// <summary>
        /// Reads the shell's small thumbnail through the Windows API Code Pack instead of
        /// extracting an associated icon. A caller may pass a ShellLink it has already parsed;
        /// otherwise path is parsed and cast, which throws InvalidCastException if the item is not
        /// a link. Nothing here catches exceptions, and the result is cached under path.
        /// </summary>
        public static byte[] GetApplicationIconsV2(string path, ShellLink shell = null)
        {
            if (GlobalVariable.Icons.ContainsKey(path))
            {
                return GlobalVariable.Icons[path];
            }

            if (shell == null)
                shell = (ShellLink)ShellLink.FromParsingName(path);
            var bitmap = shell.Thumbnail.SmallBitmap;
            // Every pure black pixel becomes transparent, including black inside the artwork, not
            // only the background.
            bitmap.MakeTransparent(Color.Black);
            var buff = ImageUtil.ToByte(bitmap);
            bitmap.Dispose();
            GlobalVariable.Icons.TryAdd(path, buff);
            return buff;
        }

        /// <summary>
        /// Resolves a Windows shortcut to its target through the WSH COM object and returns path
        /// unchanged when the shortcut has no target. When opening the link directly throws, the
        /// file is copied into a folderName subfolder of MyDocuments and opened from there; the
        /// finally block removes that copy, and if opening it also fails, path is kept. A resolved
        /// target is passed to NewMethod, which swaps between the two Program Files folders when
        /// the recorded one is missing.
        /// </summary>
        public static string GetTargetPath(string path, string folderName = "file")
        {
            var shell = new IWshRuntimeLibrary.WshShell();
            var exePath = path;

            try
            {
                // 快捷方式的路径
                IWshRuntimeLibrary.IWshShortcut lnk = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(path);

                if (!string.IsNullOrEmpty(lnk.TargetPath))
                {
                    exePath = NewMethod(lnk.TargetPath);
                }

                // These writes only echo the link's fields to the console; the returned value
                // depends on none of them.
                Console.WriteLine(lnk.FullName);
                Console.WriteLine(lnk.Arguments);
                Console.WriteLine(lnk.Description);
                Console.WriteLine(lnk.Hotkey);
                Console.WriteLine(lnk.IconLocation);
                Console.WriteLine(lnk.TargetPath);
                Console.WriteLine(lnk.WindowStyle);
                Console.WriteLine(lnk.WorkingDirectory);
            }
            catch (Exception)
            {
                if (!Directory.Exists(MyDocuments + "\\" + folderName))
                {
                    Directory.CreateDirectory(MyDocuments + "\\" + folderName);
                }

                // The copy keeps the original file name, so its extension is unchanged; an earlier
                // copy with the same name is overwritten.
                var copyToPath = MyDocuments + "\\" + folderName + "\\" + System.IO.Path.GetFileName(path);
                LongPathFile.Copy(path, copyToPath, true);
                IWshRuntimeLibrary.IWshShortcut lnk = null;
                try
                {
                    lnk = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(copyToPath);
                }
                catch (Exception)
                {
                    // Not a shortcut file; the path itself is used.
                }
                finally
                {
                    LongPathFile.Delete(copyToPath);
                }
                if (lnk != null && !string.IsNullOrEmpty(lnk.TargetPath))
                {
                    exePath = NewMethod(lnk.TargetPath);
                }
            }

            // A .msc console file is mapped to a .exe of the same name if one exists, e.g.
            // ...\eventvwr.msc becomes ...\eventvwr.exe. The comparison is case-sensitive, so .MSC
            // is left alone. When no such exe exists, the original path is returned, not the
            // resolved target.
            if (Equals(".msc", System.IO.Path.GetExtension(exePath)))
            {
                var tempPath = exePath.Substring(0, exePath.Length - 4) + ".exe";
                if (LongPathFile.Exists(tempPath))
                {
                    return tempPath;
                }
                else
                {
                    // C:\WINDOWS\system32\eventvwr.exe
                    // %SystemRoot%\system32\eventvwr.exe
                    return path;
                }
            }

            return exePath;
        }

        /// <summary>
        /// Corrects the Program Files folder in a target path, and only when the path does not
        /// exist as given. Stripping " (x86)" normalises envPath, so a 32-bit process, which
        /// reports C:\Program Files (x86), ends up with the same pair as a 64-bit one: C:\Program
        /// Files and C:\Program Files (x86).
        /// </summary>
        private static string NewMethod(string exePath)
        {
            var envPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

            var removeStr = " (x86)";
            envPath = envPath.Replace(removeStr, "");
            var envPath2 = envPath + removeStr;
            if (!LongPathFile.Exists(exePath))
            {
                // The (x86) form is tested first because it starts with the plain form; testing
                // the plain form first would match both and turn ...(x86) into ...(x86) (x86).
                // E.g. a missing C:\Program Files (x86)\App\a.exe becomes C:\Program
                // Files\App\a.exe. The swapped path is returned whether or not it exists.
                if (exePath.Contains(envPath2))
                {
                    exePath = exePath.Replace(envPath2, envPath);
                }
                else if (exePath.Contains(envPath))
                {
                    exePath = exePath.Replace(envPath, envPath2);
                }
            }

            return exePath;
        }


        #endregion

        #region 获取文件所在文件夹下所有文件

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path"></param>
        public static void DeleteFile(string path)
        {
            try
            {
                // Best effort: any failure is swallowed, so callers get no signal that the file
                // may still be there.
                LongPathFile.Delete(path);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Walks path depth-first, files before subfolders, and appends the files matching
        /// searchPattern (all files when it is empty) to list. A file whose FullName is already in
        /// the list is skipped, so repeated calls over overlapping folders add no duplicates; each
        /// check scans the whole list. An exception is caught in the call for the folder that
        /// raised it, so that folder's remaining files and subfolders are skipped, but the parent's
        /// other subfolders are still walked.
        /// </summary>
        public static void GetDirector(string path, string searchPattern, ref List<ZlpFileInfo> list)
        {
            try
            {
                var directoryInfo = new ZlpDirectoryInfo(path);
                var fileInfos = string.IsNullOrEmpty(searchPattern)
                    ? directoryInfo.GetFiles()
                    : directoryInfo.GetFiles(searchPattern);
                for (int i = 0; i < fileInfos.Length; i++)
                {
                    var fileInfo = fileInfos[i];
                    var first = list.FirstOrDefault(x => x.FullName == fileInfo.FullName);

                    if (first == null)
                    {
                        list.Add(fileInfo);
                    }
                }

                var fileInfoChildrens = directoryInfo.GetDirectories();
                foreach (var fileInfo1 in fileInfoChildrens)
                {
                    GetDirector(fileInfo1.FullName, searchPattern, ref list);
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error($"{path}\r\n" + ex.Message, ex);
            }
        }
        #endregion

        /// <summary>
        /// 获取本机打开的所有文件夹
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSystemOpenedFolderPathList()
        {
            List<string> folderLst = new List<string>();
            // Asks the Shell.Application COM object for its open shell windows. The result is not
            // deduplicated, so two windows showing the same folder give two entries. A failed
            // enumeration yields an empty or partial list, not an error.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("Shell.Application")) as dynamic;

            try
            {
                dynamic windows = shell.Windows();
                for (int i = 0; i < windows.Count; i++)
                {
                    dynamic window = windows.Item(i);
                    if (window != null)
                    {
                        // FullName is the path of the host executable; comparing its lower-cased
                        // file name drops windows hosted by any other program.
                        if (System.IO.Path.GetFileName((string)window.FullName).ToLower() == "explorer.exe")
                        {
                            // The folder is taken as the parent of the focused item. A window with
                            // nothing focused throws and is skipped.
                            try
                            {
                                string url = System.IO.Path.GetDirectoryName(window.document.focuseditem.path);
                                folderLst.Add(url);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }

            return folderLst;
        }

        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static long GetFileSize(string filePath)
        {
            // Returns a file's length. For any path that is not an existing file, it returns the
            // recursive sum over every entry below it, treating the path as a directory. A path
            // that is neither throws from GetFileSystemEntries to the caller, and an empty folder
            // gives 0.
            long size = 0;
            if (!File.Exists(filePath))
            {
                foreach (string chilrenPath in Directory.GetFileSystemEntries(filePath))
                {
                    size += GetFileSize(chilrenPath);
                }
            }
            else
            {
                FileInfo info = new FileInfo(filePath);
                return info.Length;
            }

            return size;
        }
        #region 获取文件图标信息

        /// <summary>
        /// 获取文件图标信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns>获取的文件图标信息</returns>
        public static byte[] GetFileIcon(string path)
        {
            // A path of 248 or more bytes in the system default encoding is copied into
            // MyDocuments\ico, and the icon is taken from the copy. The limit counts bytes, so a
            // path with multibyte characters reaches it with fewer characters. Any failure retries
            // once through the copy and returns null if that also fails. The copy is named after
            // the source file and deleted after extraction.
            try
            {
                if (System.Text.Encoding.Default.GetBytes(path.ToCharArray()).Length >= 248)
                {
                    if (!Directory.Exists(MyDocuments + "\\ico"))
                    {
                        Directory.CreateDirectory(MyDocuments + "\\ico");
                    }

                    var copyToPath = MyDocuments + "\\ico\\" + System.IO.Path.GetFileName(path);
                    LongPathFile.Copy(path, copyToPath, true);
                    var icon = ExtractAssociatedIcon(copyToPath);
                    LongPathFile.Delete(copyToPath);
                    return icon;
                }

                return ExtractAssociatedIcon(path);
            }
            catch (Exception)
            {
                try
                {
                    if (!Directory.Exists(MyDocuments + "\\ico"))
                    {
                        Directory.CreateDirectory(MyDocuments + "\\ico");
                    }

                    var copyToPath = MyDocuments + "\\ico\\" + Path.GetFileName(path);
                    LongPathFile.Copy(path, copyToPath, true);
                    var icon = ExtractAssociatedIcon(copyToPath);
                    LongPathFile.Delete(copyToPath);
                    return icon;
                }
                catch
                {
                    return null;
                }
            }
        }

        private static byte[] GetIcon(string path, bool isSmallIcon)
        {
            // Takes the icon from SystemIconUtil at the requested size and encodes it as PNG; the
            // Icon and the stream are disposed when the block ends.
            using (var icon = SystemIconUtil.GetFileIcon(path, isSmallIcon))
            using (var ms = new MemoryStream())
            {
                icon.ToBitmap().Save(ms, ImageFormat.Png);
                return ms.GetBuffer();
            }
        }
        /// <summary>
        /// SHGFI_USEFILEATTRIBUTES with attributes 0 makes the shell choose the icon from the
        /// path's extension without opening the file, so the path need not exist. A zero return
        /// means no icon and gives null.
        /// </summary>
        private static byte[] GetIcon(string path)
        {
            var shinfo = new SHFILEINFO();
            var hImg = SHGetFileInfo(path, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo),
                (uint)(SHGFI.SHGFI_ICON | SHGFI.SHGFI_LARGEICON | SHGFI.SHGFI_USEFILEATTRIBUTES));
            if (hImg.Equals(IntPtr.Zero)) return null;
            using (var icon = Icon.FromHandle(shinfo.hIcon))
            using (var ms = new MemoryStream())
            {
                icon.ToBitmap().Save(ms, ImageFormat.Png);
                return ms.GetBuffer();
            }
        }

        /// <summary>
        /// Icon.ExtractAssociatedIcon reads the actual file and throws if it is missing or
        /// unreadable; GetFileIcon relies on that exception to try its copy.
        /// </summary>
        private static byte[] ExtractAssociatedIcon(string path)
        {
            using (var icon = Icon.ExtractAssociatedIcon(path))
            using (var ms = new MemoryStream())
            {
                icon.ToBitmap().Save(ms, ImageFormat.Png);
                return ms.GetBuffer();
            }
        }

        /// <summary>
        /// 获取文件夹图标信息
        /// </summary>
        /// <param name="path"></param>
        /// <returns>获取的文件夹图标信息</returns>
        public static byte[] GetDirectoryIcon(string path)
        {
            // Without SHGFI_USEFILEATTRIBUTES the shell inspects the actual item, so a folder with
            // a custom icon yields that icon. A zero return gives null.
            var shinfo = new SHFILEINFO();
            var hImg = SHGetFileInfo(path, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo),
                (uint)(SHGFI.SHGFI_ICON | SHGFI.SHGFI_LARGEICON));
            if (hImg.Equals(IntPtr.Zero)) return null;

            var myIcon = Icon.FromHandle(shinfo.hIcon);
            using (var ms = new MemoryStream())
            {
                myIcon.ToBitmap().Save(ms, ImageFormat.Png);

                return ms.GetBuffer();
            }
        }

        #endregion

        #region 文件打开功能
        /// <summary>
        /// 打开文件或文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool OpenFileOrDir(string path)
        {
            // A missing path throws an exception with the message ActionFilePathNotExists, while a
            // failure to start an existing path is logged and returns false.
            if (!LongPathFile.Exists(path) && !LongPathDirectory.Exists(path))
            {
                throw new Exception("ActionFilePathNotExists");
            }

            try
            {
                // Process.Start with a bare path hands it to the shell, so a document opens in its
                // associated program and a folder opens in a file browser.
                System.Diagnostics.Process.Start(path);
                return true;
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(path + "\r\n" + e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// 打开文件
        /// </summary>
        /// <returns></returns>
        public static bool OpenExe(string path)
        {
            // Only files count here, so a folder path is logged and then throws
            // ActionExePathNotExists.
            if (!LongPathFile.Exists(path))
            {
                LogUtil.Logger.Error(path);
                throw new Exception("ActionExePathNotExists");
            }
            try
            {
                // The quotes keep a path that contains spaces as one file name.
                System.Diagnostics.Process.Start("\"" + path + "\"");
                return true;
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error("\"" + path + "\"" + "\r\n" + e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// 通过浏览器打开链接
        /// </summary>
        /// <param name="url"></param>
        public static void OpenUrl(string url, string filename = null)
        {
            try
            {
                // With filename set, that program is started with url as its argument. Any failure
                // falls back to starting url on its own; with no filename, the fallback simply
                // repeats the same call once. Only the fallback's exception is logged and
                // rethrown, so the first attempt's error is lost.
                if (string.IsNullOrEmpty(filename))
                {
                    System.Diagnostics.Process.Start(url);
                }
                else
                {
                    System.Diagnostics.Process.Start(filename, url);
                }
            }
            catch
            {
                try
                {
                    System.Diagnostics.Process.Start(url);
                }
                catch (Exception e2)
                {
                    LogUtil.Logger.Error(e2.Message + "\r\n" + url, e2);
                    throw;
                }
            }
        }
        #endregion

        #region 管理员权限检查

        /// <summary>
        /// 检查管理员权限
        /// </summary>
        /// <returns></returns>
        public static bool IsAdministrator()
        {
            // Tests whether the current process token belongs to the built-in Administrators
            // group; under UAC, a non-elevated process of an admin user reports false.
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
            return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
        }


        /// <summary>
        /// 文件权限
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="userName"></param>
        public static void SetFilePermission(string filePath, string userName)
        {
            // Adds a FullControl allow entry for userName to the file's existing ACL. Here, errors
            // such as an unknown account or missing rights propagate to the caller.
            var fi = new FileInfo(filePath);
            var rule = new FileSystemAccessRule(
                userName,
                FileSystemRights.FullControl,
                AccessControlType.Allow);
            var fs = fi.GetAccessControl();
            fs.AddAccessRule(rule);
            fi.SetAccessControl(fs);
        }

        /// <summary>
        /// 文件夹权限
        /// </summary>
        /// <param name="folderPath"></param>
        /// <param name="userName"></param>
        public static void SetFolderPermission(string folderPath, string userName)
        {
            try
            {
                // Adds the same FullControl entry to a folder. No inheritance flags are given, so
                // the rule applies to the folder itself only, and any failure is swallowed.
                DirectoryInfo diChild = new DirectoryInfo(folderPath);
                var folderSecurity = diChild.GetAccessControl();
                folderSecurity.AddAccessRule(new
                    FileSystemAccessRule(userName,
                        FileSystemRights.FullControl, AccessControlType.Allow));
                diChild.SetAccessControl(folderSecurity);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// 赋予用户文件夹的权限
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="fileSystemRights"></param>
        public static void SetAccessControl(string path,
            FileSystemRights fileSystemRights = FileSystemRights.ExecuteFile)
        {
            try
            {
                DirectorySecurity ds = null;
                // Grants fileSystemRights to the current user's SID. SetAccessRule replaces this
                // user's existing explicit allow rules instead of adding to them, so the user ends
                // up with exactly the given explicit rights. A missing path throws inside the try,
                // so every failure ends silently.
                if (LongPathFile.Exists(path) || LongPathDirectory.Exists(path))
                {
                    ds = (DirectorySecurity)Directory.GetAccessControl(path);
                }
                else
                {
                    throw new Exception("文件路径有问题");
                }

                ds.SetAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, fileSystemRights,
                    AccessControlType.Allow));
                Directory.SetAccessControl(path, ds);
            }
            catch
            {
                // ignored
            }
        }


        /// <summary>
        /// 检查文件夹是否有足够的访问权限
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileSystemRights"></param>
        /// <param name="fileOrFolder"></param>
        /// <returns></returns>
        public static bool CheckPermission(string path,
            FileSystemRights fileSystemRights, FileOrFolderType fileOrFolder = FileOrFolderType.Auto)
        {
            try
            {
                bool isAllow = false;
                bool isDeny = false;
                AuthorizationRuleCollection authorizationRuleCollection = null;
                bool isDirFile = false;
                // Auto has no bits set, so the mask test alone never passes for it; the explicit
                // Auto check lets it try a file first and then a folder. Explicit and inherited
                // rules are read as SecurityIdentifier so they can be compared directly with the
                // current user's SID and group SIDs.
                if (fileOrFolder == FileOrFolderType.Auto || (fileOrFolder & FileOrFolderType.File) == FileOrFolderType.File)
                {
                    if (LongPathFile.Exists(path))
                    {
                        isDirFile = true;
                        var ds = (DirectorySecurity)Directory.GetAccessControl(path);
                        if (ds == null)
                        {
                            return false;
                        }
                        authorizationRuleCollection =
                            ds.GetAccessRules(true, true,
                                typeof(SecurityIdentifier));
                    }
                }
                // The folder branch runs only when the file branch found no file. If the path
                // exists as neither allowed kind, the result is false.
                if (!isDirFile && authorizationRuleCollection == null)
                {
                    if (fileOrFolder == FileOrFolderType.Auto || (fileOrFolder & FileOrFolderType.Folder) == FileOrFolderType.Folder)
                    {
                        if (LongPathDirectory.Exists(path))
                        {
                            var ds = (DirectorySecurity)Directory.GetAccessControl(path);
                            if (ds == null)
                            {
                                return false;
                            }
                            authorizationRuleCollection =
                                ds.GetAccessRules(true, true,
                                    typeof(SecurityIdentifier));
                        }
                    }
                }
                if (authorizationRuleCollection == null)
                {
                    return false;
                }
                var currentIdentity = WindowsIdentity.GetCurrent();
                foreach (FileSystemAccessRule fileSystemAccessRule in authorizationRuleCollection)
                {
                    // Rules for other identities are skipped; a rule for the user or for any of
                    // the user's groups counts.
                    if (!currentIdentity.User.Equals(fileSystemAccessRule.IdentityReference) &&
                        !currentIdentity.Groups.Contains(fileSystemAccessRule.IdentityReference))
                    {
                        continue;
                    }
                    // A rule counts only if it covers every requested bit. E.g. asking for
                    // ListDirectory (1) against a rule that grants ReadAndExecute (131241, which
                    // includes bit 1) matches. Rights split across two rules are not combined, and
                    // a deny that covers only part of the request is not counted.
                    if ((fileSystemRights & fileSystemAccessRule.FileSystemRights) == fileSystemRights)
                    {
                        if (fileSystemAccessRule.AccessControlType == AccessControlType.Allow)
                        {
                            isAllow = true;
                        }
                        if (fileSystemAccessRule.AccessControlType == AccessControlType.Deny)
                        {
                            isDeny = true;
                        }
                    }

                }

                // Any matching deny outweighs any number of allows; an exception anywhere yields
                // false.
                return isAllow && !isDeny;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Restricts the check to files, so a folder path yields false.
        /// </summary>
        public static bool CheckFilePermission(string path, FileSystemRights fileSystemRights)
        {
            return CheckPermission(path, fileSystemRights, FileOrFolderType.File);
        }
        /// <summary>
        /// Restricts the check to folders, so a file path yields false.
        /// </summary>
        public static bool CheckFolderPermission(string path, FileSystemRights fileSystemRights)
        {
            return CheckPermission(path, fileSystemRights, FileOrFolderType.Folder);
        }

        /// <summary>
        /// 是否允许访问文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsFolderCanAccess(string path)
        {
            // The current user, or one of its groups, must be allowed to list the folder.
            return CheckFolderPermission(path, FileSystemRights.ListDirectory);
        }

        #endregion


        #region 创建开机启动快捷方式
        /// <summary>
        /// 创建开机启动快捷方式
        /// </summary>
        /// <param name="isOpen">是否是打开快捷方式操作</param>
        public static bool CreateDesktopShortcut(bool isOpen)
        {
            // Turns launch at sign-in on or off for the running executable. Enabling writes a .lnk
            // named after the executable into the user's Startup folder, replacing any old one;
            // only if that throws is an HKCU Run value named GlobalConstant.AppName written
            // instead. Disabling removes both, and the Run value raises no error when it is
            // absent. The method returns true, even after the fallback, unless something else
            // throws, such as a missing Run key leaving registerKey null when it is used.
            string exePath = System.Windows.Forms.Application.ExecutablePath;
            try
            {
                string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\";
                string ApplicationName = System.IO.Path.GetFileNameWithoutExtension(exePath);
                string shortcutPath = folderPath + ApplicationName + ".lnk";

                var registerKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                if (isOpen)
                {
                    try
                    {
                        if (System.IO.File.Exists(shortcutPath))
                        {
                            System.IO.File.Delete(shortcutPath);
                        }
                        IWshRuntimeLibrary.WshShell shell =
                            new IWshRuntimeLibrary.WshShell();
                        IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(folderPath + ApplicationName + ".lnk");
                        //快捷方式的物理路径
                        shortcut.TargetPath = exePath;
                        //快捷方式的工作路径指定为当前目录
                        shortcut.WorkingDirectory =System.Environment.CurrentDirectory;
                        //目标应用程序的窗口状态分为普通、最大化、最小化（有略过脚本）
                        shortcut.WindowStyle = 1;
                        //创建快捷方式的描述
                        shortcut.Description = ApplicationName;
                        //快捷方式的图标索引，logo.ico在与exe执行文件所在的文件夹
                        shortcut.IconLocation = Path.GetDirectoryName(exePath) + "\\logo.ico";
                        shortcut.Arguments = "";
                        //创建快捷方式（必须有这一句，否则不会创建快捷方式）
                        shortcut.Save();
                    }
                    catch
                    {
                        registerKey.SetValue(GlobalConstant.AppName, exePath);
                    }
                }
                else
                {
                    //删除开机启动快捷方式
                    if (System.IO.File.Exists(shortcutPath))
                    {
                        DeleteFile(shortcutPath);
                    }
                    registerKey.DeleteValue(GlobalConstant.AppName, false);
                }

                registerKey.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
                return false;
            }
        }


        #endregion

        #region 下载文件
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static byte[] DownloadFile(string url)
        {
            // Makes up to three GET attempts and stops at the first one whose transport completed.
            // Completed means a response arrived, whatever its HTTP status, so a 404 body is
            // returned as is. After three failed attempts, the last response's RawBytes are
            // returned; a thrown exception gives null.
            var client = new RestClient(url);
            RestRequest rsqst = new RestRequest(Method.GET);
            try
            {
                IRestResponse response = null;
                for (int i = 0; i < 3; i++)
                {
                    response = client.Execute(rsqst);
                    if (Equals(ResponseStatus.Completed, response.ResponseStatus))
                    {
                        break;
                    }
                }

                return response.RawBytes;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void DownloadFileV2(string url)
        {
            // Streams the response body into a new temporary file through DorderixFileStream,
            // whose Progress event prints its CurrentSize to the console. RestSharp passes the raw
            // response stream to ResponseWriter, which disposes it once it has been copied; the
            // writer is disposed when the using block ends.
            var filePath =   System.IO.Path.GetTempFileName();
            using (var writer = new DorderixFileStream(filePath))
            {
                writer.Progress += (w, e) =>
                {
                    Console.Write($"\rProgress: {writer.CurrentSize} / {(double)writer.CurrentSize:P2}");
                };

                var restClient = new RestSharp.RestClient(url);
                var request = new RestSharp.RestRequest(RestSharp.Method.GET);
                request.ResponseWriter = responseStream =>
                {
                    using (responseStream)
                    {
                        responseStream.CopyTo(writer);
                    }
                };
                restClient.DownloadData(request);
            }
        }
        #endregion
        #region 复制文件夹
        /// <summary>
        /// 复制文件夹
        /// </summary>
        /// <param name="sourceFolder"></param>
        /// <param name="destFolder"></param>
        /// <returns></returns>
        public static bool CopyFolder(string sourceFolder, string destFolder, bool overwrite = true)
        {
            // Copies sourceFolder into destFolder depth-first, subfolders before files, and
            // creates each destination folder as it goes; any exception is logged and returns
            // false.
            try
            {
                if (!Directory.Exists(destFolder))
                {
                    Directory.CreateDirectory(destFolder);
                }

                //1. 复制所有文件夹（递归调用）
                foreach (string folderPath in Directory.GetDirectories(sourceFolder))
                {
                    // Skips the destination when it lies directly inside the source, e.g. copying
                    // D:\a into D:\a\bak, so the copy does not recurse into its own output. The
                    // match is an exact string comparison, so a trailing separator or different
                    // letter case defeats it, and a deeper destination is not caught.
                    if (folderPath == destFolder)
                    {
                        continue;
                    }

                    string folderName = System.IO.Path.GetFileName(folderPath);
                    string destFolderPath = System.IO.Path.Combine(destFolder, folderName);
                    // The recursive result is discarded: a false from a subfolder neither stops
                    // this loop nor changes the value returned.
                    CopyFolder(folderPath, destFolderPath, overwrite);
                }

                //2. 复制所有文件
                foreach (string filePath in Directory.GetFiles(sourceFolder))
                {
                    string fileName = System.IO.Path.GetFileName(filePath);
                    string destFileName = System.IO.Path.Combine(destFolder, fileName);
                    // With overwrite false, the first destination file that already exists ends
                    // the copy with false and leaves the files already copied in place; with
                    // overwrite true, existing files are replaced.
                    if (File.Exists(destFileName) && !overwrite)
                    {
                        return false;
                    }
                    File.Copy(filePath, destFileName, overwrite);
                }
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(e.Message, e);
                return false;
            }

            return true;
        }

        #endregion

        #endregion

        /// <summary>
        /// Flags for CheckPermission. Auto is zero, so it can't be tested with a bit mask and is
        /// compared directly. File and Folder can be combined, e.g. 17 accepts either kind.
        /// </summary>
        [Flags]
        public enum FileOrFolderType 
        {
            Auto=0,
            /// <summary>
            /// 文件
            /// </summary>
            File = 1,

            /// <summary>
            /// 文件夹
            /// </summary>
            Folder = 16
        }
    }
}
