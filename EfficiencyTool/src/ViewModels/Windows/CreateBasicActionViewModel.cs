/*
 * Drives the window that creates or edits a basic action made of one step: launching an
 * application, opening a web address, file or folder, sending text, simulating keys, or running a
 * script. The create constructor may open the picker for the chosen type, while the edit
 * constructor rebuilds the form from the stored JSON step. Both constructors announce the window
 * to the main window through the event aggregator. SaveCmd checks the field for the chosen type,
 * then Save writes the item and its step to SQLite and publishes the update before the window
 * closes. The edit path records the action id in GlobalVariable.CurrentEditActionIds, and
 * ClosedCmd removes it and resets the item status.
 */
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.UserControls;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Views.Windows;
using EfficiencyTool.Models.Windows;
using ScreenshotOCRCommon;
using Stylet;
using StyletIoC;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;

namespace EfficiencyTool.ViewModels.Windows
{
    public class CreateBasicActionViewModel : ViewModelBase
    {
        /// <summary>
        /// The engine step that runs each kind of basic action.
        /// </summary>
        private static readonly Dictionary<ActionType, ActionType> StepTypes = new Dictionary<ActionType, ActionType>
        {
            { ActionType.Application, ActionType.RunProgram },
            { ActionType.Web, ActionType.OpenURL },
            { ActionType.File, ActionType.OpenFile },
            { ActionType.Folder, ActionType.OpenFolder },
            { ActionType.Plugin, ActionType.RunScript },
        };

        /// <summary>
        /// Creating a new action: the type and the item to fill are stored first, because every
        /// deferred picker below writes into CreateBasicAction. Web, SendText and Plugin open no
        /// picker here.
        /// </summary>
        public CreateBasicActionViewModel(ActionType? type, MainActionInfo item)
        {
            CreateBasicAction = new CreateBasicActionModel();
            CreateBasicAction.ActionType = type;
            CreateBasicAction.Item = item;
            // Task.Run followed by Dispatcher.Send moves the dialog out of the constructor, so the
            // picker is shown as separate work on the UI thread instead of inline during
            // construction.
            if (ActionType.Application.Equals(type))
            {
                Task.Run(() =>
                {
                    Execute.Dispatcher.Send(() =>
                    {
                        ChooseCmd();
                    });
                });
            }
            else if (ActionType.SimulateKeys.Equals(type))
            {
                Task.Run(() =>
                {
                    Execute.Dispatcher.Send(() =>
                    {
                        AddKeyboardInputCmd();
                    });
                });
            }
            else if (ActionType.File.Equals(type))
            {
                Task.Run(() =>
                {
                    Execute.Dispatcher.Send(() =>
                    {
                        // Name, path and existence checks and link dereferencing are all switched
                        // off, so whatever name the dialog returns is stored as FilePath
                        // unchecked. A cancelled dialog leaves FilePath as it was.
                        CustomOpenFileDialog dialog = new CustomOpenFileDialog();
                        dialog.ValidateNames = false;
                        dialog.CheckPathExists = false;
                        dialog.CheckFileExists = false;
                        dialog.DereferenceLinks = false;
                        if (DialogResult.OK.Equals(dialog.ShowDialog()))
                        {
                            CreateBasicAction.FilePath = dialog.FileName;
                        }
                    });
                });
            }
            else if (ActionType.Folder.Equals(type))
            {
                Task.Run(() =>
                {
                    Execute.Dispatcher.Send(() =>
                    {
                        CustomFolderBrowserDialog dialog = new CustomFolderBrowserDialog();
                        DialogResult result = dialog.ShowDialog();
                        if (DialogResult.OK.Equals(result))
                        {
                            // Surrounding whitespace is trimmed from the chosen folder, and Save
                            // trims FolderPath again when it writes the step.
                            CreateBasicAction.FolderPath = dialog.SelectedPath.Trim();
                        }
                    });
                });
            }
            // The main window receives this view model itself under the key ShowCreateBasicAction.
            // The edit constructor sends the same message, and ClosedCmd later sends
            // CloseCreateBasicAction with the same instance.
            Dictionary<string, object> value = new Dictionary<string, object>()
            {
                { "ShowCreateBasicAction", this}
            };
            EventAggregator.Publish(value, EventAggregatorToken.MainWindowViewModelToken);
        }

        /// <summary>
        /// 编辑操作
        /// </summary>
        /// <param name="item"></param>
        public CreateBasicActionViewModel(MainActionInfo item)
        {
            CreateBasicAction = new CreateBasicActionModel();
            CreateBasicAction.Item = item;
            // Editing an existing action: the stored row is loaded by the item's id. Its Json is a
            // list of steps, and only the first is read; Save writes a list with one step for each
            // supported type.
            ActionInfoSqliteHelper sqliteHelper = new ActionInfoSqliteHelper();
            var actionItem = sqliteHelper.GetActionById(item.Id);
            // First throws if the stored list is empty, so the row must hold at least one step.
            ActionList actionJsonModel = JsonUtil.JsonToObject<List<ActionList>>(actionItem.Json).First();
            // The stored engine step type is mapped back to the form's type through StepTypes, and
            // a step with no entry keeps its own type. Example: OpenURL becomes Web. SendText has
            // no entry, so the nullable projection yields null and the ?? falls back to SendText.
            CreateBasicAction.ActionType = StepTypes.Where(x => x.Value == actionJsonModel.ActionType).Select(x => (ActionType?)x.Key).FirstOrDefault() ?? actionJsonModel.ActionType;
            // ActionStatus is copied from the item so that ActionTypeChangedCmd can recognise an
            // edit and leave the stored title and image alone.
            CreateBasicAction.ActionStatus = item.Status;
            switch (CreateBasicAction.ActionType)
            {
                case ActionType.Application:
                    // For these single-value types the value is the first input variable, matching
                    // the single variable Save adds for each of them.
                    CreateBasicAction.ApplicationPath = actionJsonModel.InputVariables.First().Value.ToString();
                    break;
                case ActionType.Web:
                    CreateBasicAction.Url = actionJsonModel.InputVariables.First().Value.ToString();
                    break;
                case ActionType.File:
                    CreateBasicAction.FilePath = actionJsonModel.InputVariables.First().Value.ToString();
                    break;
                case ActionType.Folder:
                    CreateBasicAction.FolderPath = actionJsonModel.InputVariables.First().Value.ToString();
                    break;
                case ActionType.SendText:
                    CreateBasicAction.SendText = actionJsonModel.InputVariables.First().Value.ToString();
                    break;
                case ActionType.SimulateKeys:
                    // Simulated keys are stored doubly encoded: the variable's value is itself a
                    // JSON string of SimulateKeysInfo records, as Save writes it, so it is parsed
                    // a second time here.
                    List<SimulateKeysInfo> orders = JsonUtil.JsonToObject<List<SimulateKeysInfo>>(actionJsonModel.InputVariables.First().Value.ToString());
                    foreach (SimulateKeysInfo order in orders)
                    {
                        CreateBasicAction.InputOrders.Add(new CreateBasicActionInputOrderInfo()
                        {
                            Type = order.Type,
                            Content = order.Value
                        });
                    }       
                    break;
                case ActionType.Plugin:
                    // Plugin values are found by variable type rather than by position. If no Code
                    // variable exists, Cmd becomes null and SaveCmd later rejects it as empty.
                    CreateBasicAction.Cmd = actionJsonModel.InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Code))?.Value?.ToString();
                    LanguageKey showRunWindow = (actionJsonModel.InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.ScriptType))?.Value).ToEnum<LanguageKey>();
                    // The show or hide choice is stored as the enum name string. It is read back
                    // through ToEnum: a console that stays open is PsAndCmd.
                    CreateBasicAction.IsShowCmdWindow = LanguageKey.PsAndCmd.Equals(showRunWindow);
                    break;
            }
            DisplayName = item.Title;
            CreateBasicAction.Title = item.Title;
            // The icon is kept as Base64 text on the item and as bytes on the form; Save converts
            // it back with Convert.ToBase64String.
            CreateBasicAction.Image = Convert.FromBase64String(item.Icon);
            CreateBasicAction.Explain = item.Tip;
            Dictionary<string, object> value = new Dictionary<string, object>()
            {
                { "ShowCreateBasicAction", this}
            };
            EventAggregator.Publish(value, EventAggregatorToken.MainWindowViewModelToken);
            // Marks the action as open for editing, and ClosedCmd removes the same id. The create
            // constructor adds nothing to this collection.
            GlobalVariable.CurrentEditActionIds.Add(item.Id);
        }

        #region 属性

        /// <summary>
        /// Holds all form state. The setter skips the change notification when the same instance is
        /// assigned again. Both constructors assign it before any other member reads it.
        /// </summary>
        public CreateBasicActionModel CreateBasicAction
        {
            get
            {
                return _CreateBasicAction;
            }
            set
            {
                if (Equals(_CreateBasicAction, value))
                {
                    return;
                }
                _CreateBasicAction = value;
                OnPropertyChanged(nameof(CreateBasicAction));
            }
        }
        private CreateBasicActionModel _CreateBasicAction;

        #endregion

        /// <summary>
        /// Runs when the window closes, including after a successful SaveCmd. The item status is
        /// reset to None, the main window is told to drop this instance, and the id added by the
        /// edit constructor is removed again.
        /// </summary>
        public override void ClosedCmd()
        {
            base.ClosedCmd();
            CreateBasicAction.Item.Status = ActionStatus.None;
            Dictionary<string, object> value = new Dictionary<string, object>()
            {
                { "CloseCreateBasicAction", this}
            };
            EventAggregator.Publish(value, EventAggregatorToken.MainWindowViewModelToken);
            GlobalVariable.CurrentEditActionIds.Remove(CreateBasicAction.Item.Id);
        }

        /// <summary>
        /// 选择应用程序
        /// </summary>
        public void ChooseCmd()
        {
            SelectApplicationViewModel viewModel = new SelectApplicationViewModel();
            // ShowDialog returns a nullable bool, so comparing with true treats both false and
            // null as a cancel, and the form stays unchanged.
            if (true != WindowManger.ShowDialog(viewModel))
            {
                return;
            }
            // An application that comes with no image keeps whatever icon the form already has;
            // only the title, path and error flag are always replaced.
            if(viewModel.Application.Image != null)
            {
                CreateBasicAction.Image = viewModel.Application.Image;
            }        
            CreateBasicAction.Title = viewModel.Application.Name;
            CreateBasicAction.ApplicationPath = viewModel.Application.Path;
            // A chosen application clears the error flag that SaveCmd sets for an empty
            // ApplicationPath.
            CreateBasicAction.IsErrorApplication = false;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveCmd()
        {
            //标题不能为空
            // Each check sets its flag from the current value, so a corrected entry saves.
            CreateBasicAction.IsTitleError = string.IsNullOrEmpty(CreateBasicAction.Title.Trim());
            //如果有错误不允许保存
            if (CreateBasicAction.IsTitleError)
            {
                return;
            }
            //操作类型不允许为空
            if (null == CreateBasicAction.ActionType)
            {
                // SaveCmd only ever sets this flag and never clears it; ActionTypeChangedCmd
                // clears it once a type is picked.
                CreateBasicAction.IsErrorActionType = true;
                return;
            }
            //文件路径不允许为空
            if (ActionType.File.Equals(CreateBasicAction.ActionType))
            {
                // Only the field for the chosen type is checked. Because of the ?.Trim() before
                // IsNullOrEmpty, a null or whitespace-only path counts as missing.
                CreateBasicAction.IsFilePathError = string.IsNullOrEmpty(CreateBasicAction.FilePath?.Trim());
                //如果有错误不允许保存
                if (CreateBasicAction.IsFilePathError)
                {
                    return;
                }
            }
            //文件夹路径不允许为空
            else if (ActionType.Folder.Equals(CreateBasicAction.ActionType))
            {
                CreateBasicAction.IsFolderPathError = string.IsNullOrEmpty(CreateBasicAction.FolderPath?.Trim());
                //如果有错误不允许保存
                if (CreateBasicAction.IsFolderPathError)
                {
                    return;
                }
            }
            //访问网站不允许为空
            else if (ActionType.Web.Equals(CreateBasicAction.ActionType))
            {
                CreateBasicAction.IsUrlError = "https://".Equals(CreateBasicAction.Url);
                //如果有错误不允许保存
                if (CreateBasicAction.IsUrlError)
                {
                    return;
                }
            }
            else if (ActionType.Application.Equals(CreateBasicAction.ActionType))
            {
                // The application path is checked without trimming, so only a null or empty path
                // fails here.
                CreateBasicAction.IsErrorApplication = string.IsNullOrEmpty(CreateBasicAction.ApplicationPath);
                if (CreateBasicAction.IsErrorApplication)
                {
                    return;
                }
            }
            //输入文本不允许为空
            else if (ActionType.SendText.Equals(CreateBasicAction.ActionType))
            {
                CreateBasicAction.IsSendTextError = string.IsNullOrEmpty(CreateBasicAction.SendText?.Trim());
                //如果有错误不允许保存
                if (CreateBasicAction.IsSendTextError)
                {
                    return;
                }
            }
            //模拟按键输入不允许为空
            else if (ActionType.SimulateKeys.Equals(CreateBasicAction.ActionType))
            {
                // A key sequence needs at least one entry; AddKeyboardInputCmd clears this flag
                // when an entry is added.
                CreateBasicAction.IsInputOrdersError = 0.Equals(CreateBasicAction.InputOrders.Count);
                if (CreateBasicAction.IsInputOrdersError)
                {
                    return;
                }
            }
            //创建Plugin不允许为空
            else if (ActionType.Plugin.Equals(CreateBasicAction.ActionType))
            {
                // The script text is checked without trimming, so only null or empty text fails
                // here.
                CreateBasicAction.IsCmdError = string.IsNullOrEmpty(CreateBasicAction.Cmd);
                if (CreateBasicAction.IsCmdError)
                {
                    return;
                }
            }
            // Save must run before the window closes: closing runs ClosedCmd, which resets
            // Item.Status and removes the edit lock, and Save reads the item first.
            Save();
            Close();
        }

        /// <summary>
        /// 操作类型修改
        /// </summary>
        public void ActionTypeChangedCmd()
        {
            // Runs when another type is picked. The type error and the open-file mode are cleared
            // first, so they are reset even for an edited action.
            CreateBasicAction.IsErrorActionType = false;
            CreateBasicAction.OpenFileType = null;
            // An edited action keeps its stored title and icon, so nothing below runs when
            // ActionStatus is Edit.
            if (ActionStatus.Edit.Equals(CreateBasicAction.ActionStatus))
            {
                return;
            }
            switch (CreateBasicAction.ActionType)
            {
                case ActionType.Application:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Application);
                    // Each type gets a localised window title and a default icon read from
                    // Resources/Images under the application base directory. The default replaces
                    // any icon chosen before the type changed.
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/launch.png");
                    break;
                case ActionType.Web:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Web);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/openWebsite.png");
                    break;
                case ActionType.File:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Data);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/openFile.png");
                    // Only File and Folder set an OpenFileType; every other type keeps the null
                    // set by the reset above.
                    CreateBasicAction.OpenFileType = OpenFileType.File;
                    break;
                case ActionType.Folder:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Folder);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/openFolder.png");
                    CreateBasicAction.OpenFileType = OpenFileType.Folder;
                    break;
                case ActionType.SendText:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Sendtext);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/sendText.png");
                    break;
                case ActionType.SimulateKeys:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.SimulateKeys);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/simulateKeys.png");
                    break;
                case ActionType.Plugin:
                    DisplayName = LanguageUtil.GetValue(LanguageKey.Command);
                    CreateBasicAction.Image = ImageUtil.ReadImageFile(AppDomain.CurrentDomain.BaseDirectory + "Resources/Images/runCmd.png");
                    break;
            }
        }

        /// <summary>
        /// 添加键盘输入
        /// </summary>
        public void AddKeyboardInputCmd()
        {
            SimulateKeysViewModel viewModel = new SimulateKeysViewModel();
            // A cancelled or dismissed dialog adds nothing to the sequence.
            if (true != ShowDialog(viewModel))
            {
                return;
            }
            CreateBasicActionInputOrderInfo input = new CreateBasicActionInputOrderInfo()
            {
                Type = viewModel.SimulateKeys.ActionType,
            };
            // Content is taken from the dialog field that matches the chosen kind. A kind outside
            // these three cases leaves Content unset.
            switch (input.Type)
            {
                case SimulateKeysType.HotKey:
                    input.Content = viewModel.SimulateKeys.HotKey;
                    break;
                case SimulateKeysType.WaitTime:
                    input.Content = viewModel.SimulateKeys.WaitTime;
                    break;
                case SimulateKeysType.Text:
                    input.Content = viewModel.SimulateKeys.Text;
                    break;
            }
            // New entries are appended, and the order of InputOrders is the order Save serialises
            // into the step.
            CreateBasicAction.InputOrders.Add(input);
            CreateBasicAction.IsInputOrdersError = false;
        }

        /// <summary>
        /// 编辑按键顺序
        /// </summary>
        public void EditCmd(CreateBasicActionInputOrderInfo item)
        {
            if (null == item)
            {
                return;
            }
            // The dialog is seeded with the existing entry. On confirmation the same object is
            // changed in place, so it keeps its position in InputOrders.
            SimulateKeysViewModel viewModel = new SimulateKeysViewModel(item);
            if (true != ShowDialog(viewModel))
            {
                return;
            }

            item.Type = viewModel.SimulateKeys.ActionType;
            switch (item.Type)
            {
                case SimulateKeysType.HotKey:
                    item.Content = viewModel.SimulateKeys.HotKey;
                    break;
                case SimulateKeysType.WaitTime:
                    item.Content = viewModel.SimulateKeys.WaitTime;
                    break;
                case SimulateKeysType.Text:
                    item.Content = viewModel.SimulateKeys.Text;
                    break;
            }
        }

        /// <summary>
        /// 删除下移按键顺序
        /// </summary>
        public void DeleteCmd(CreateBasicActionInputOrderInfo item)
        {
            if (null == item)
            {
                return;
            }
            // Removing the last entry sets no error here; SaveCmd rejects an empty list instead.
            CreateBasicAction.InputOrders.Remove(item);
        }

        public void FolderPathChangedCmd()
        {
            if (!CreateBasicAction.IsFolderPathError)
            {
                // A title is filled in only when none has been typed, using the last
                // backslash-separated segment. Example: C:\Users\Docs gives Docs, while a trailing
                // backslash gives an empty segment and the title stays empty.
                if(string.IsNullOrEmpty(CreateBasicAction.Title))
                    CreateBasicAction.Title = CreateBasicAction.FolderPath.Split('\\').Last();
            }           
        }

        public void FilePathChangedCmd()
        {
            if (!CreateBasicAction.IsFilePathError)
            {
                // Files follow the same rule, using the name without its extension. Example:
                // C:\Reports\q1.xlsx gives q1.
                if(string.IsNullOrEmpty(CreateBasicAction.Title))
                    CreateBasicAction.Title = Path.GetFileNameWithoutExtension(CreateBasicAction.FilePath);
            }
        }

        /// <summary>
        /// 编辑Image
        /// </summary>
        public void EditImageCmd()
        {
            var value = FileUtil.SelectFile("(*.jpg;*.png)|*.jpg;*.png");
            // Item2 holds the selected image's bytes and is null when nothing was picked, in which
            // case the current icon stays.
            if (null == value.Item2)
            {
                return;
            }
            CreateBasicAction.Image = value.Item2;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void Save()
        {
            //操作类型不允许为空
            if (null == CreateBasicAction.ActionType)
            {
                // Save is public and can run without SaveCmd's checks. A missing type is reported
                // through the notifier and nothing is written.
                Notifier.ShowError(LanguageKey.TipSelectActionType);
                return;
            }
            // The item passed to the constructor is updated in place, so its title, icon, tip,
            // status and category change before the row is written.
            MainActionInfo actionApp = CreateBasicAction.Item;
            actionApp.Title = CreateBasicAction.Title;
            actionApp.Icon = Convert.ToBase64String(CreateBasicAction.Image);
            actionApp.Tip = CreateBasicAction.Explain;
            actionApp.Status = ActionStatus.None;
            actionApp.Category = ActionCategory.Base;
            // The row copies identity and placement (id, process name, page, index) from the item;
            // only Json is filled in below.
            ActionInfo action = new ActionInfo()
            {
                Id = actionApp.Id,
                ProcessName = actionApp.ProcessName,
                Title = actionApp.Title,
                Icon = actionApp.Icon,
                Tip = actionApp.Tip,
                Category = actionApp.Category,
                Page = actionApp.Page,
                Index = actionApp.Index,
            };
            List<ActionList> values = new List<ActionList>();
            if (ActionType.File.Equals(CreateBasicAction.ActionType))
            {
                ActionList actionFile = new ActionList();
                // The cast never sees null because a null type returned above. The lookup maps the
                // form type to the engine step, for example File to OpenFile.
                actionFile.ActionType = StepTypes[(ActionType)CreateBasicAction.ActionType];
                // Files and folders both store their trimmed path under the relative_filename
                // variable type, and the edit constructor reads it back as the first variable.
                actionFile.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.relative_filename,
                    ValueType = VariableValueType.String,
                    Value = CreateBasicAction.FilePath.Trim(),
                });

                values.Add(actionFile);
            }
            else if (ActionType.Folder.Equals(CreateBasicAction.ActionType))
            {
                ActionList actionFolder = new ActionList();
                actionFolder.ActionType = StepTypes[(ActionType)CreateBasicAction.ActionType];
                actionFolder.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.relative_filename,
                    ValueType = VariableValueType.String,
                    Value = CreateBasicAction.FolderPath.Trim(),
                });
                values.Add(actionFolder);
            }
            else if (ActionType.Web.Equals(CreateBasicAction.ActionType))
            {
                ActionList actionWeb = new ActionList();
                actionWeb.ActionType = StepTypes[(ActionType)CreateBasicAction.ActionType];
                actionWeb.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.URL,
                    ValueType = VariableValueType.String,
                    Value = CreateBasicAction.Url.Trim(),
                });
                values.Add(actionWeb);
            }
            else if (ActionType.Application.Equals(CreateBasicAction.ActionType))
            {
                ActionList actionApplication = new ActionList();
                actionApplication.ActionType = StepTypes[(ActionType)CreateBasicAction.ActionType];
                // The application path is stored as chosen, without trimming.
                actionApplication.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.Path,
                    ValueType = VariableValueType.String,
                    Value = CreateBasicAction.ApplicationPath,
                });
                values.Add(actionApplication);
            }
            else if (ActionType.SendText.Equals(CreateBasicAction.ActionType))
            {
                ActionList actionSendText = new ActionList();
                // SendText and SimulateKeys have no StepTypes entry, so their own type is stored
                // as the step type; this is why the edit constructor's reverse lookup falls back
                // to it.
                actionSendText.ActionType = (ActionType)CreateBasicAction.ActionType;
                actionSendText.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.InputKeys,
                    ValueType = VariableValueType.String,
                    Value = CreateBasicAction.SendText.Trim(),
                });
                values.Add(actionSendText);
            }
            else if (ActionType.SimulateKeys.Equals(CreateBasicAction.ActionType))
            {
                List<SimulateKeysInfo> orders = new List<SimulateKeysInfo>();
                foreach (CreateBasicActionInputOrderInfo order in CreateBasicAction.InputOrders)
                {
                    orders.Add(new SimulateKeysInfo()
                    {
                        Type = order.Type,
                        Value = order.Content,
                    });
                }
                ActionList actionSimulateKeys = new ActionList();
                actionSimulateKeys.ActionType = (ActionType)CreateBasicAction.ActionType;
                // The key list is serialised to a JSON string and stored as one string variable,
                // so the outer Json holds JSON inside a string, and the edit constructor parses
                // both layers.
                actionSimulateKeys.InputVariables.Add(new VariableInfo()
                {
                    Type = LanguageKey.InputKeys,
                    ValueType = VariableValueType.String,
                    Value = JsonUtil.ObjectToJson(orders)
                });
                values.Add(actionSimulateKeys);
            }
            else if (ActionType.Plugin.Equals(CreateBasicAction.ActionType))
            {
                // The script step is built by GetRunScript below; the edit constructor reads its
                // Code and ScriptType variables back.
                values.Add(GetRunScript(
                    CreateBasicAction.Cmd, 
                    CreateBasicAction.IsShowCmdWindow));
            }
            // The list of steps becomes the row's Json, and Update then writes the row under the
            // item's id.
            action.Json = JsonUtil.ObjectToJson(values);
            ActionInfoSqliteHelper sqliteHelper = new ActionInfoSqliteHelper();
            sqliteHelper.Update(action, false);
            Dictionary<string, object> value = new Dictionary<string, object>()
            {
                { "UpdateAction", CreateBasicAction.Item }
            };
            // The main window receives the changed item under UpdateAction. The two AsynSend calls
            // then report the type name, for example Web, and the title.
            EventAggregator.Publish(value, EventAggregatorToken.MainWindowViewModelToken);
            AsynSend("Action_Information", "Action_Kinds", CreateBasicAction.ActionType.ToString());
            AsynSend("Action_Information", "Action_Name", CreateBasicAction.Title);
        }

        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            // These three are the types whose create constructor opens no picker. For them, once
            // the view has loaded, the title box takes focus and the window is brought to the
            // foreground.
            if (ActionType.SendText.Equals(CreateBasicAction.ActionType)
                || ActionType.Plugin.Equals(CreateBasicAction.ActionType)
                || ActionType.Web.Equals(CreateBasicAction.ActionType))
            {
                CreateBasicActionView view = (CreateBasicActionView)View;
                view.title.Focus();
                // SetForegroundWindow needs a Win32 window handle, which WindowInteropHelper
                // supplies for the WPF window.
                WindowInteropHelper wih = new WindowInteropHelper(view);
                User32.SetForegroundWindow(wih.Handle);
            }
        }

        /// <summary>
        /// 显示指定运行程序
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="isShowCmdWindow"></param>
        /// <returns></returns>
        public ActionList GetRunScript(string cmd,bool isShowCmdWindow)
        {
            // Saved as the engine's RunScript step, as the panel saves its own run actions.
            return MainWindowViewModel.GetRunScript(cmd, isShowCmdWindow);
        }
    }
}
