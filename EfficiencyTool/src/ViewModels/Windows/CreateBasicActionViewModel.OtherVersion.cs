using EfficiencyTool.ActionEditor.Windows;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Tools;
using EfficiencyTool.Common.Tools.Winform;
using EfficiencyTool.Common.UiCommon;
using EfficiencyTool.Models;
using EfficiencyTool.Models.Windows;
using GongSolutions.Wpf.DragDrop;
using log4net;
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;

using Clipboard = System.Windows.Clipboard;
using MessageBox = System.Windows.Forms.MessageBox;

namespace EfficiencyTool.ViewModels.Windows
{
    public class CreateBasicActionViewModel : ViewModelBase
    {
        public CreateBasicActionModel CreateBasicAction { get; set; }

        public CreateBasicActionViewModel(ActionType? type, MainActionInfo item)
        {
            CreateBasicAction = new CreateBasicActionModel()
            {
                ActionName = item.ActionName,
                Category = item.Category,
                Icon = item.Icon,
                Description = item.Description,
                IsBlacklist = item.IsBlacklist,
                UpdateTime = item.UpdateTime,
                KeyWords = item.KeyWords,
                IsRunAsAdmin = item.IsRunAsAdmin,
                IconImageBrush = item.IconImageBrush
            };


            // This assumes item.Action is an ActionBasicInfo. If it is null or another type, every
            // branch that reads it throws NullReferenceException; the NpcAction, Api and
            // NormalAction branches do not read it.
            var action = item.Action as ActionBasicInfo;

            CreateBasicAction.CreateBasicActionInputOrder.Clear();

            // With a null type, as from the one-argument constructor, no case matches. The input
            // order then stays empty and the run-type fields keep their defaults.
            switch (type)
            {
                case ActionType.BasicAction:
                    CreateBasicAction.RunTypeTip = Language.StrKeyValue("strRunCommand");

                    #region 载入输入顺序集合
                    if (action.InputOrderList != null)
                    {
                        foreach (var orderItem in action.InputOrderList)
                        {
                            CreateBasicAction.CreateBasicActionInputOrder.Add(
                                        new CreateBasicActionInputOrderInfo()
                                        {
                                            Index = orderItem.Index,
                                            InputString = orderItem.InputString,
                                            InputType = orderItem.InputType
                                        });
                        }
                    }
                    #endregion

                    CreateBasicAction.Cmd = action.Cmd;


                    // A missing run type becomes 0.
                    CreateBasicAction.RunType = action.RunType ?? 0;
                    break;
                case ActionType.KeyboardAction:
                    CreateBasicAction.RunTypeVisibility = Visibility.Hidden;

                    #region 载入输入顺序集合
                    if (action.InputOrderList != null)
                    {
                        foreach (var orderItem in action.InputOrderList)
                        {
                            CreateBasicAction.CreateBasicActionInputOrder.Add(
                                        new CreateBasicActionInputOrderInfo()
                                        {
                                            Index = orderItem.Index,
                                            InputString = orderItem.InputString,
                                            InputType = orderItem.InputType
                                        });
                        }
                    }
                    #endregion
                    break;
                case ActionType.NpcAction:
                    CreateBasicAction.RunTypeVisibility = Visibility.Hidden;
                    break;
                case ActionType.ShowOfficialAction:
                case ActionType.AppAction:
                    CreateBasicAction.RunTypeTip = Language.StrKeyValue("strCloseRun");
                    #region 载入输入顺序集合
                    if (action.InputOrderList != null)
                    {
                        foreach (var orderItem in action.InputOrderList)
                        {
                            CreateBasicAction.CreateBasicActionInputOrder.Add(
                                        new CreateBasicActionInputOrderInfo()
                                        {
                                            Index = orderItem.Index,
                                            InputString = orderItem.InputString,
                                            InputType = orderItem.InputType
                                        });
                        }
                    }
                    #endregion

                    CreateBasicAction.FolderPath = action.FolderPath;
                    CreateBasicAction.RunType = action.RunType ?? 0;
                    break;
                case ActionType.ScriptAction:
                    CreateBasicAction.RunTypeTip = Language.StrKeyValue("strCloseRun");

                    #region 载入输入顺序集合
                    if (action.InputOrderList != null)
                    {
                        foreach (var orderItem in action.InputOrderList)
                        {
                            CreateBasicAction.CreateBasicActionInputOrder.Add(
                                        new CreateBasicActionInputOrderInfo()
                                        {
                                            Index = orderItem.Index,
                                            InputString = orderItem.InputString,
                                            InputType = orderItem.InputType
                                        });
                        }
                    }
                    #endregion

                    CreateBasicAction.RunType = action.RunType ?? 0;
                    break;
                case ActionType.Api:
                    CreateBasicAction.RunTypeVisibility = Visibility.Hidden;

                    break;
                case ActionType.NormalAction:
                    CreateBasicAction.RunTypeVisibility = Visibility.Hidden;
                    break;
                default:
                    break;
            }
        }

        public CreateBasicActionViewModel(MainActionInfo item) : this(null, item)
        {
        }

        /// <summary>
        /// 关闭触发
        /// </summary>
        public override void ClosedCmd()
        {
            try
            {
                AppManager.CallEvent(AppManager.ApplicationEvent.ActionEditorWindowClosed);
            }
            catch (Exception ex)
            {
                ex.LogToFile();
            }
        }

        /// <summary>
        /// 选择文件路径
        /// </summary>
        public void ChooseCmd()
        {
            #region 清除所有不存在的文件
            // ToList takes a snapshot so that entries can be removed while looping. Any file that
            // is no longer on disk is dropped from the group.
            if (CreateBasicAction.FileGroup != null)
                foreach (InputOrderInfo item in CreateBasicAction.FileGroup.ToList())
                    if (!File.Exists(item.InputString))
                        CreateBasicAction.FileGroup.Remove(item);
            #endregion

            CreateBasicAction.RunTypeVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public void SaveCmd()
        {
            if (string.IsNullOrEmpty(CreateBasicAction.ActionName))
            {
                MessageBoxHandyControl.Show(Language.StrKeyValue("strName"));
                return;
            }

            switch (CreateBasicAction.ActionType)
            {
                case ActionType.KeyboardAction:
                    if (CreateBasicAction.CreateBasicActionInputOrder == null
                            || CreateBasicAction.CreateBasicActionInputOrder.Count <= 0)
                    {
                        var result = MessageBoxHandyControl.Show($"{Language.StrKeyValue("strSimulator")},{Language.StrKeyValue("strConfirm")}"
                            , Language.StrKeyValue("strKeyboardInfo")
                            , System.Windows.MessageBoxButton.OKCancel
                            , System.Windows.MessageBoxImage.Warning);
                        if (result == System.Windows.MessageBoxResult.Cancel)
                            return;

                    }
                    break;
                case ActionType.AppAction:
                case ActionType.ScriptAction:
                    if (CreateBasicAction.FilePath == null)
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strValidPath"), Language.StrKeyValue("strInvalidPath"), System.Windows.MessageBoxButton.OK
                        , System.Windows.MessageBoxImage.Question);
                        return;
                    }

                    if (!System.IO.File.Exists(CreateBasicAction.FilePath))
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strValidPath"), Language.StrKeyValue("strInvalidPath"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
                        return;
                    }

                    break;
                case ActionType.ShowOfficialAction:
                    if (CreateBasicAction.FolderPath == null
                        && CreateBasicAction.FilePath == null)
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strValidPath"), Language.StrKeyValue("strInvalidPath"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
                        return;
                    }
                    // This passes when either path exists, because File.Exists and
                    // Directory.Exists return false for null rather than throwing.
                    if (!System.IO.File.Exists(CreateBasicAction.FilePath)
                        && !System.IO.Directory.Exists(CreateBasicAction.FolderPath))
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strValidPath"), Language.StrKeyValue("strInvalidPath"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
                        return;
                    }
                    break;
                case ActionType.BasicAction:

                    if (string.IsNullOrWhiteSpace(CreateBasicAction.Cmd))
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strCommand"), Language.StrKeyValue("strInvalidCommand"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Question);
                        return;
                    }
                    break;
                case ActionType.Api:
                    if (string.IsNullOrWhiteSpace(CreateBasicAction.Cmd))
                    {
                        MessageBoxHandyControl.Show(Language.StrKeyValue("strCommand"), Language.StrKeyValue("strInvalidCommand"), System.Windows.MessageBoxButton.OK
                        , System.Windows.MessageBoxImage.Question);
                        return;
                    }

                    break;
            }

            // This checks a package that already exists, before any repackaging. The user can
            // choose to keep a modified package; Cancel stops the save.
            if (!string.IsNullOrWhiteSpace(CreateBasicAction.CompressFilePath))
            {

                if (!EfficiencyTool.Common.Ex.FileEx.VerifyPackageFileHash(CreateBasicAction.CompressFilePath))
                {
                    if (System.Windows.MessageBoxResult.Cancel == MessageBoxHandyControl.Show(Language.StrKeyValue("strSecurityModificationTip"), Language.StrKeyValue("strSecurityModificationKey"), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question))
                    {
                        return;
                    }
                }
            }

            //压缩文件打包
            if (!string.IsNullOrEmpty(CreateBasicAction.FilePath) && CreateBasicAction.ActionType != ActionType.ShowOfficialAction)
            {
                // Each package goes to a new folder named by a GUID in "N" form (32 hex digits, no
                // dashes), so repeated saves never overwrite an earlier package in the cache.
                var destination = DirectoryPathDefine.CachePackageDirectory.CombinePath(""+ Guid.NewGuid().ToString("N")).FixPath();
                try
                {
                    // Every entry is keyed by the action ID. The chosen file is stored under the
                    // name "main" and the extra files under their own file names, so two extra
                    // files with the same name from different folders share one entry name.
                    var files = new List<KeyValuePair<string, KeyValuePair<string, string>>>
                    {
                        new KeyValuePair<string, System.Collections.Generic.KeyValuePair<string, string>>(CreateBasicAction.Action.ID ,new KeyValuePair<string, string>(CreateBasicAction.FilePath,"main"))
                    };

                    if (CreateBasicAction.FileGroup != null)
                    {

                        foreach (InputOrderInfo item in CreateBasicAction.FileGroup)
                        {
                            var fileInfo = new System.IO.FileInfo(item.InputString);

                            // Files under the target program directory or under a path containing
                            // the entry assembly's name are left out of the package. The match is
                            // a case-insensitive substring test on the full path, so any path that
                            // merely contains either name is also skipped.
                            if(!fileInfo.FullName.ToLower().Contains(App.CurrentUpdateConfigInfo.TargetProgramDirectoryName.ToLower()) 
                            && !fileInfo.FullName.ToLower().Contains(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location).ToLower()))
                            {
                                files.Add(new KeyValuePair<string, System.Collections.Generic.KeyValuePair<string, string>>(CreateBasicAction.Action.ID, new KeyValuePair<string, string>(fileInfo.FullName, fileInfo.Name)));
                            }
                        }

                        
                    }
                    
                    // The new package path replaces CompressFilePath only after Compress returns.
                    // On failure the exception is logged and the save stops, leaving the earlier
                    // package path in place.
                    Common.Ex.FileEx.Compress(files, destination);

                    CreateBasicAction.CompressFilePath = destination;

                }
                catch (Exception ex)
                {
                    ex.LogToFile();
                    return;
                }
            }
            else if (!string.IsNullOrEmpty(CreateBasicAction.FolderPath) && CreateBasicAction.ActionType == ActionType.ShowOfficialAction)
            {
                var destination = DirectoryPathDefine.CachePackageDirectory.CombinePath("" + Guid.NewGuid().ToString("N")).FixPath();
                try
                {
                    // For ShowOfficialAction the whole folder is packaged instead of a single file
                    // list, and only when a folder is set. A file-only ShowOfficialAction is saved
                    // without repackaging.
                    Common.Ex.FileEx.Compress(CreateBasicAction.Action.ID, CreateBasicAction.FolderPath, destination);
                    CreateBasicAction.CompressFilePath = destination;
                    // FilePath is rebuilt as the file name inside the chosen folder. When FilePath
                    // is null, the file name falls back to empty and Combine yields the folder path itself.
                    CreateBasicAction.FilePath = Path.Combine(CreateBasicAction.FolderPath, Path.GetFileName(CreateBasicAction.FilePath) ?? "");
                }
                catch (Exception ex)
                {
                    ex.LogToFile();
                    return;
                }
            }

            CreateBasicAction.Action.OnlineVersion = CreateBasicAction.OnlineVersion;

            CreateBasicAction.Action.ActionName = CreateBasicAction.ActionName;
            CreateBasicAction.Action.ActionType = CreateBasicAction.ActionType;
            CreateBasicAction.Action.FilePath = CreateBasicAction.FilePath;
            CreateBasicAction.Action.CompressFilePath = CreateBasicAction.CompressFilePath;

            CreateBasicAction.Action.Description = CreateBasicAction.Description;
            CreateBasicAction.Action.ExpireTime = CreateBasicAction.ExpireTime;
            CreateBasicAction.Action.EndTime = CreateBasicAction.EndTime;
            CreateBasicAction.Action.Category = CreateBasicAction.Category;
            CreateBasicAction.Action.CreateTime = CreateBasicAction.CreateTime;
            CreateBasicAction.Action.UpdateTime = CreateBasicAction.UpdateTime;
            CreateBasicAction.Action.FolderPath = CreateBasicAction.FolderPath;
            CreateBasicAction.Action.Cmd = CreateBasicAction.Cmd;
            CreateBasicAction.Action.KeyWords = CreateBasicAction.KeyWords;
            // The action takes the same collection instance, not a copy, so later edits in the
            // editor show up in the saved action.
            CreateBasicAction.Action.InputOrderList = CreateBasicAction.CreateBasicActionInputOrder;
            // This cast keeps only the low 8 bits, so RunType must stay in 0–255.
            CreateBasicAction.Action.RunType = (byte)CreateBasicAction.RunType;
            CreateBasicAction.Action.ConfigView = CreateBasicAction.ConfigView;
            CreateBasicAction.Action.IsRunAsAdmin = CreateBasicAction.IsRunAsAdmin;
            CreateBasicAction.Action.IconImageBrush = CreateBasicAction.IconImageBrush;
            CreateBasicAction.Action.Icon = CreateBasicAction.Icon;

            // This step runs after the general copy so that the type-specific nulls override it:
            // keyboard and command actions keep no file path, and script, app and command actions
            // keep no folder.
            switch (CreateBasicAction.ActionType)
            {
                case ActionType.KeyboardAction:
                    CreateBasicAction.Action.FilePath = null;
                    break;
                case ActionType.ScriptAction:
                    CreateBasicAction.Action.FolderPath = null;
                    break;
                case ActionType.AppAction:
                    CreateBasicAction.Action.FolderPath = null;
                    break;
                case ActionType.BasicAction:
                    CreateBasicAction.Action.FilePath = null;
                    CreateBasicAction.Action.FolderPath = null;
                    break;
                default:
                    break;
            }
            Save();
        }

        /// <summary>
        /// 动作类型改变
        /// </summary>
        public void ActionTypeChangedCmd()
        {
            switch (CreateBasicAction.ActionType)
            {
                case ActionType.SendKeyMouse:
                case ActionType.Api:
                    CreateBasicAction.RunTypeVisibility = Visibility.Hidden;
                    break;
                case ActionType.BasicAction:
                    CreateBasicAction.RunTypeVisibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 添加键盘动作
        /// </summary>
        public void AddKeyboardInputCmd()
        {
            var window = new SimulateInput()
            {
                DataContext = new SimulateInputViewModel(), Owner = App.Current.MainWindow
            };

            if (window.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                CreateBasicAction.CreateBasicActionInputOrder.Add(
                    new CreateBasicActionInputOrderInfo()
                    {
                        Index = CreateBasicAction.CreateBasicActionInputOrder.Count + 1
                        ,
                        InputString = JsonConvert.SerializeObject(window.SimulateKeys.SOrder,
                            new JsonSerializerSettings
                            {
                                TypeNameHandling = TypeNameHandling.Objects
                            })
                        ,
                        InputType = InputType.Keyboard.GetHashCode()
                    });
            }
        }

        public void EditCmd(CreateBasicActionInputOrderInfo item)
        {
            if (item.InputType == InputType.Keyboard.GetHashCode())
            {
                var simulateInputWindow = new SimulateInput
                {
                    DataContext = new SimulateInputViewModel(item.InputString)
                    ,
                    Owner = App.Current.MainWindow
                };

                if (simulateInputWindow.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The item is found by Index, so with duplicate indexes the first match is
                    // edited. First throws if no item matches.
                    var res = CreateBasicAction.CreateBasicActionInputOrder.First(v => v.Index == item.Index);
                    res.InputType = InputType.Keyboard.GetHashCode();

                    var jsonStr = JsonConvert.SerializeObject(simulateInputWindow.SimulateKeys.SOrder,
                        new JsonSerializerSettings
                        {
                            TypeNameHandling = TypeNameHandling.Objects
                        });

                    res.InputString = jsonStr;
                }
            }

            if (item.InputType == InputType.Text.GetHashCode())
            {
                var inputWindow = new Input
                {
                    DataContext = new InputViewModel(item.InputString)
                    ,
                    Owner = App.Current.MainWindow
                };

                if (inputWindow.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var res = CreateBasicAction.CreateBasicActionInputOrder.First(v => v.Index == item.Index);
                    res.InputType = InputType.Text.GetHashCode();
                    res.InputString = ((InputViewModel) inputWindow.DataContext).TextPolling;
                }
            }
        }

        public void DeleteCmd(CreateBasicActionInputOrderInfo item)
        {
            CreateBasicAction.CreateBasicActionInputOrder.Remove(item);
        }
        public void FolderPathChangedCmd()
        {
            // File path, folder and file group are mutually exclusive. Choosing a folder clears
            // the file choices, and choosing a file clears the folder.
            CreateBasicAction.FilePath = null;
            CreateBasicAction.FileGroup = null;
        }
        public void FilePathChangedCmd()
        {
            CreateBasicAction.FolderPath = null;
            CreateBasicAction.FileGroup = null;
        }

        public void EditImageCmd()
        {
            try
            {
                // The embedded tool is written to a temporary .exe with a unique name and started
                // from there. Nothing is started if the resource is missing.
                var stream =  System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/EfficiencyTool;component/Resources/Basic.exe", UriKind.Absolute))?.Stream;

                var guid = Guid.NewGuid().ToString("N");

                var tempFilePath = Path.Combine(Path.GetTempPath(), "" + guid + ".exe");

                if (stream != null)
                {
                    stream.ToFileWithPath(tempFilePath);

                    RegisterHttp.InvokeAction(tempFilePath);
                }

            }
            catch (Exception ex)
            {
                MessageBoxHandyControl.Show(ex.ToString());
            }
        }

        public void Save()
        {
            // Handlers receive this view model and run before the action's paths, keywords and
            // version are finalised below.
            AppManager.CallEvent(AppManager.ApplicationEvent.ActionEditorWindowSaveAction, new {ViewModel = this});

            // Cached compiled scripts are dropped so that the next run uses the edited action.
            CSharpScriptHelper.ClearCompileCache();

            // This overwrites the GUID folder path set above with the cache path named by the
            // action ID. It runs after the save event has been raised, so handlers of that event
            // see the earlier value.
            if (!string.IsNullOrEmpty(CreateBasicAction.Action.FilePath))
            {
                CreateBasicAction.Action.CompressFilePath =
                    DirectoryPathDefine.CachePackageDirectory
                        .CombinePath(CreateBasicAction.Action.ID).FixPath();
            }

            // The initial letters of the name are added as a keyword only for Chinese UI and only
            // when the list exists. Saving again adds the same entry again.
            if (Language.IsZhCn())
            {
                if (CreateBasicAction.ChineseKeyWords!=null)
                {
                    CreateBasicAction.ChineseKeyWords.Add(CreateBasicAction.ActionName.GetFirstLetters());
                }
            }

            // The local package version is recorded before EditAction is raised with the action
            // and its keywords.
            AppManager.CallEvent(AppManager.ApplicationEvent.UpdateLocalPackVersion, new
            {
                ActionID = CreateBasicAction.Action.ID,
                OnlineVersion = CreateBasicAction.Action.OnlineVersion
            });

            AppManager.CallEvent(AppManager.ApplicationEvent.EditAction, new
            {
                ActionModelInfo = CreateBasicAction.Action, CreateBasicAction.ChineseKeyWords
            });
        }

        /// <summary>
        /// 运行脚本
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="isShowCmdWindow"></param>
        public ActionList GetRunScript(string cmd,bool isShowCmdWindow)
        {
            const string cmdScriptName = "InConfig.cmd";

            var scriptName = Path.Combine(DirectoryPathDefine.CacheTestDirectory, cmdScriptName).FixPath();

            // "exit" is appended so the command window closes once the script ends.
            cmd += "\n\nexit";

            // Every call overwrites the same fixed script file in the test cache.
            File.WriteAllText(scriptName, cmd);

            var actionList = new ActionList();

            var action = new CommandLineAction()
            {
                CommandToExecute = scriptName,
                IfDisplayCommandLineWindow = isShowCmdWindow,
            };

            actionList.Actions = new List<BaseActionModel>()
            {
                action
            };

            return actionList;
        }

        /// <summary>
        /// 加载视图时触发
        /// </summary>
        protected override void OnViewLoaded()
        {
            AppManager.CallEvent(AppManager.ApplicationEvent.ActionEditorWindowLoaded);
             // This subscribes on every load and runs once at once to apply the current language.
             Language.LanguageChanged+= LanguageChanged;

             LanguageChanged(Language.CurrentLanguage);
        }
    }
}
