using EfficiencyTool.Common;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Models.Windows;
using HandyControl.Controls;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Controls;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class SelectApplicationViewModel : ViewModelBase
    {
        private static readonly object locker = new object();

        public SelectApplicationViewModel()
        {
        }

        public SelectApplicationModel SelectApplication { get; set; }

        public SelectApplicationInfo Application { get; set; }

        public void SearchCmd()
        {
            this.Search();
        }

        public void RefreshCmd()
        {
            this.GetExes();
        }

        public void SaveCmd()
        {
            // Writes the whole model to config.xml inside SelectApplication.Dir, which must be set
            // first, and closes only after the write returns.
            IOFile.WriteXml($"{this.SelectApplication.Dir}\\config.xml", this.SelectApplication);

            this.CloseCmd();
        }

        public void CancelCmd()
        {
            this.CloseCmd();
        }

        public void PreviewKeyDownCmd(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                // Marking the Enter press handled in the preview stage keeps it from reaching the
                // focused control after the save.
                e.Handled = true;

                this.SaveCmd();
            }
        }

        private string searchKeyword;

        public bool CanSaveCmd
        {
            get
            {
                return true;
            }
        }

        private void AddExecutable(ZetaLongPaths.ZlpFileInfo e)
        {
            if (e.Attributes == ZetaLongPaths.Native.FileAttributes.Directory)
            {
                return;
            }

            // The match is on the file name only and ignores case.
            if (!e.Name.ContainsIgnoreCase(this.searchKeyword))
            {
                return;
            }

            // Executables are grouped by their containing folder: a folder whose full path is
            // already listed reuses that entry, otherwise an entry named after the folder is
            // built.
            SelectApplicationInfo application = this.SelectApplication.Applications.Any(item => item.Path == e.Directory.FullName) ?
                                                this.SelectApplication.Applications.FirstOrDefault(item => item.Path == e.Directory.FullName) :
                                                new SelectApplicationInfo
                                                {
                                                    Name = e.Directory.Name,
                                                    Path = e.Directory.FullName
                                                };

            if (!this.SelectApplication.Applications.Contains(application))
            {
                this.SelectApplication.Applications.Add(application);
            }

            // The full path is the duplicate key, so scanning the same file again adds nothing.
            if (!application.Executables.Any(item => item.Path == $"{e.Directory.FullName}\\{e.Name}"))
            {
                // Only the display name is lowercased, so "App.EXE" is shown as "app.exe" while
                // Path keeps the original case.
                application.Executables.Add(new SelectExecutableInfo
                                            {
                                                Name = e.Name.ToLowerInvariant(),
                                                Path = $"{e.Directory.FullName}\\{e.Name}",
                                                Icon = Icon.ExtractAssociatedIcon($"{e.Directory.FullName}\\{e.Name}").ToImageSource()
                                            });
            }
        }
    }
}
