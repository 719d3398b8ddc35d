/*
 * Describes a file and directory action for the action editor: the option groups a user fills in,
 * and which of those options are visible for the chosen operation. The constructor fills the
 * Conventional, Output and Other collections with AtomicOperationInfo entries. Each entry is
 * identified by its LanguageKey Type and takes its title and tip from LanguageUtil. The overridden
 * properties expose these collections and the delay settings, and call OnPropertyChanged only when
 * the new value differs. When the operation method changes, SingleSelectChangedCmd walks
 * Conventional and Output and sets IsShow on the file-specific and directory-specific entries; the
 * other change handlers, ButtonCmd and UpdateUI have empty bodies.
 */
using Stylet;
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 文件和目录操作
    /// </summary>
    public class FileAndDirectoryOperationAtomicOperation : AtomicOperationBase
    {
        #region P

        /// <summary>
        /// Backing field of Conventional, filled in the constructor with the seven main option
        /// entries.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> pr;
        /// <summary>
        /// Backing field of Advanced; the constructor does not assign it, so it stays null until
        /// the setter is used.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> ps;
        /// <summary>
        /// Backing field of Output, filled in the constructor with three single-select entries.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> pt;
        /// <summary>
        /// Backing field of Other, filled in the constructor with one input entry.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> pu;
        /// <summary>
        /// Backing field of Delay; it starts as null because no initializer or constructor step
        /// sets it.
        /// </summary>
        private string pv;
        /// <summary>
        /// Backing field of IsDelay; it starts as false.
        /// </summary>
        private bool pw;
        /// <summary>
        /// Backing field of IsShowDelay; the constructor sets it to true.
        /// </summary>
        private bool px;
        /// <summary>
        /// Backing field of DelayIsError; it starts as false.
        /// </summary>
        private bool py;

        #endregion

        #region 构造函数

        /// <summary>
        /// Builds every option entry up front, so each one exists from the start and is later only
        /// shown or hidden, never added or removed.
        /// </summary>
        public FileAndDirectoryOperationAtomicOperation()
        {
            // SingleSelectChangedCmd finds the entries by their Type, not by position, so
            // reordering this list does not change which entries get toggled.
            pr = new BindableCollection<AtomicOperationInfo>
            {
                // 操作方法
                new AtomicOperationInfo
                {
                    // SingleSelectChangedCmd reacts only to changes of the entry whose Type is
                    // OperationMethod. The Id of each item below is the LanguageKey name, which is
                    // what that method compares against.
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.OperationMethod,
                    Title=LanguageUtil.GetValue(LanguageKey.OperationMethod),
                    Tip=LanguageUtil.GetValue(LanguageKey.OperationMethodTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{ Id=LanguageKey.CopyFile.ToString(),Label=LanguageUtil.GetValue(LanguageKey.CopyFile)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.MoveFile.ToString(),Label=LanguageUtil.GetValue(LanguageKey.MoveFile)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.DeleteFile.ToString(),Label=LanguageUtil.GetValue(LanguageKey.DeleteFile)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.OpenFilPropertyWindow.ToString(),Label=LanguageUtil.GetValue(LanguageKey.OpenFilPropertyWindow)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.CreateDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.CreateDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.CopyDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.CopyDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.MoveDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.MoveDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.DeleteDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.DeleteDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.GetNumberOfSubdirectoriesInDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.GetNumberOfSubdirectoriesInDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.GetNumberOfFilesInDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.GetNumberOfFilesInDirectory)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.OpenDirectory.ToString(),Label=LanguageUtil.GetValue(LanguageKey.OpenDirectory)},
                    },
                    IsCanUseVariable=false
                },
                // 目录操作计算文件体积时是否包含子目录
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.IsIncludeSubdirectory,
                    Title=LanguageUtil.GetValue(LanguageKey.IsIncludeSubdirectory),
                    Tip=LanguageUtil.GetValue(LanguageKey.IsIncludeSubdirectoryTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{ Id=LanguageKey.Byte.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Byte)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                    }
                },
                // 文件操作计算体积状态
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.FileSizeMeasureStatus,
                    Title=LanguageUtil.GetValue(LanguageKey.FileSizeMeasureStatus),
                    Tip=LanguageUtil.GetValue(LanguageKey.FileSizeMeasureStatusTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{ Id=LanguageKey.Byte.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Byte)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                    }
                },
                // 目录操作计算体积状态
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type=LanguageKey.DirectoryMeasureStatus,
                    Title=LanguageUtil.GetValue(LanguageKey.DirectoryMeasureStatus),
                    Tip=LanguageUtil.GetValue(LanguageKey.DirectoryMeasureStatusTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{ Id=LanguageKey.Byte.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Byte)},
                        new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                    }
                },
                // 目标存在时是否覆盖
                new AtomicOperationInfo
                {
                     TemplateType=AtomicOperationType.CheckBox,
                    Type=LanguageKey.WhetherToOverrideWhenTargetExists,
                    Title=LanguageUtil.GetValue(LanguageKey.WhetherToOverrideWhenTargetExists),
                    Tip=LanguageUtil.GetValue(LanguageKey.WhetherToOverrideWhenTargetExistsTip)
                },
                // 目标不存在时候是否创建目录
                new AtomicOperationInfo
                {
                     TemplateType=AtomicOperationType.CheckBox,
                    Type=LanguageKey.CreateDirectoryIfNotExists,
                    Title=LanguageUtil.GetValue(LanguageKey.CreateDirectoryIfNotExists),
                    Tip=LanguageUtil.GetValue(LanguageKey.CreateDirectoryIfNotExistsTip)
                },
                // 失败时是否停止
                new AtomicOperationInfo
                {
                     TemplateType=AtomicOperationType.CheckBox,
                    Type=LanguageKey.StopIfFailed,
                    Title=LanguageUtil.GetValue(LanguageKey.StopIfFailed),
                    Tip=LanguageUtil.GetValue(LanguageKey.StopIfFailedTip),
                    IsChecked=true
                },
            };

            // FileSource is shown for file operations and SourceDirectory for
            // GetNumberOfFilesInDirectory and OpenDirectory. CopyType is never toggled and keeps
            // its initial visibility.
            pt = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The first and third entries carry a DefaultVariableType, File and Directory
                    // respectively; FileSource sets none.
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type= LanguageKey.CopyType,
                    Title=LanguageUtil.GetValue(LanguageKey.CopyType),
                    Tip=LanguageUtil.GetValue(LanguageKey.CopyTypeTip),
                     Items=new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo{ Id=LanguageKey.Mb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Mb)},
                         new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                     },
                     DefaultVariableType=VariableValueType.File
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.FileSource,
                    Title=LanguageUtil.GetValue(LanguageKey.FileSource),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo{ Id=LanguageKey.Mb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Mb)},
                         new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                     }
                },
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type=LanguageKey.SourceDirectory,
                    Title=LanguageUtil.GetValue(LanguageKey.SourceDirectory),
                    Tip=LanguageUtil.GetValue(LanguageKey.DirectoryTip),
                     Items=new BindableCollection<AtomicOperationItemInfo>
                     {
                         new AtomicOperationItemInfo{ Id=LanguageKey.Mb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Mb)},
                         new AtomicOperationItemInfo{ Id=LanguageKey.Kb.ToString(),Label=LanguageUtil.GetValue(LanguageKey.Kb)},
                     },
                     DefaultVariableType=VariableValueType.Directory
                }
            };

            // Other holds a single text input keyed IfNotExistsThenJump; nothing in this class
            // reads or toggles it.
            pu = new BindableCollection<AtomicOperationInfo>
            {
                // 文件或目录不存在时进行转跳
                new AtomicOperationInfo
                {
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.IfNotExistsThenJump,
                    Title=LanguageUtil.GetValue(LanguageKey.IfNotExistsThenJump)
                }
            };

            // Only IsShowDelay gets a non-default start value, true, while IsDelay and
            // DelayIsError remain false.
            px = true;
        }

        #endregion

        #region 重写属性

        /// <summary>
        /// The action is classed as FileIO; Name and Tip below are looked up through LanguageUtil
        /// on each read, not stored.
        /// </summary>
        public override ActionType ActionType => ActionType.FileIO;

        public override string Name => LanguageUtil.GetValue(LanguageKey.FileAndDirectoryOperation);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.FileAndDirectoryOperationTip);

        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // Returns the same collection instance each time, so changes to the entries' IsShow
            // are visible through this property without replacing it.
            get => pr;
            set
            {
                // Static Equals falls back to reference comparison for these collections, so
                // assigning the same instance again raises no notification, while a different
                // instance with equal contents does.
                if (Equals(pr, value)) return;
                pr = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => ps;
            set
            {
                // Same guard as Conventional: a notification is raised only when a different
                // instance, or null, replaces the current one.
                if (Equals(ps, value)) return;
                ps = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => pt;
            set
            {
                // Output is replaced only through this setter; SingleSelectChangedCmd iterates
                // whatever instance is current at that moment.
                if (Equals(pt, value)) return;
                pt = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => pu;
            set
            {
                // Same reference-based guard as the other collection properties.
                if (Equals(pu, value)) return;
                pu = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        public override string Delay
        {
            get => pv;
            set
            {
                // Ordinal comparison treats two nulls as equal, so setting null over the initial
                // null raises nothing; values differing only in case do raise a notification.
                if (string.Equals(pv, value, StringComparison.Ordinal)) return;
                pv = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        public override bool IsDelay
        {
            get => pw;
            set
            {
                // Boolean guard: writing the current value again is a no-op, so no notification is
                // raised.
                if (pw == value) return;
                pw = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        public override bool IsShowDelay
        {
            get => px;
            set
            {
                // Starts as true from the constructor, so the first assignment of true raises
                // nothing.
                if (px == value) return;
                px = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        public override bool DelayIsError
        {
            get => py;
            set
            {
                // Same guard as the other boolean settings.
                if (py == value) return;
                py = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region 重写方法
        /// <summary>
        /// Left empty: a multiple-input selection change leaves every entry's IsShow unchanged.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Left empty: the CanSingleInputSelect entries, such as FileSizeMeasureStatus, trigger no
        /// visibility change when their value changes.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Ignores every single-select change except the operation method, so a CopyType or
            // FileSource selection leaves visibility untouched. item.Item must be non-null past
            // this point, as its Id is read.
            if (Equals(LanguageKey.OperationMethod, item.Type))
            {
                // Entries not matched in the switch below (OperationMethod, IsIncludeSubdirectory,
                // StopIfFailed) keep whatever IsShow they already have.
                foreach (var c in Conventional)
                {
                    switch (c.Type)
                    {
                        case LanguageKey.FileSizeMeasureStatus:
                        case LanguageKey.WhetherToOverrideWhenTargetExists:
                            // For example, choosing DeleteFile sets both of these entries to
                            // shown, while choosing CopyDirectory sets both to hidden.
                            c.IsShow = item.Item.Id == LanguageKey.CopyFile.ToString()
                            || item.Item.Id == LanguageKey.MoveFile.ToString()
                            || item.Item.Id == LanguageKey.DeleteFile.ToString()
                            || item.Item.Id == LanguageKey.OpenFilPropertyWindow.ToString();
                            break;
                        case LanguageKey.DirectoryMeasureStatus:
                        case LanguageKey.CreateDirectoryIfNotExists:
                            // Only GetNumberOfFilesInDirectory and OpenDirectory show these
                            // entries. For CreateDirectory, CopyDirectory, MoveDirectory,
                            // DeleteDirectory and GetNumberOfSubdirectoriesInDirectory, both this
                            // pair and the file pair above end up hidden.
                            c.IsShow = item.Item.Id == LanguageKey.GetNumberOfFilesInDirectory.ToString()
                            || item.Item.Id == LanguageKey.OpenDirectory.ToString();
                            break;
                    }
                }

                // Output uses the same file rule as Conventional: FileSource is shown for copy,
                // move, delete and open-property-window.
                foreach (var c in Output)
                {
                    // CopyType has no case here, so its visibility never changes with the
                    // operation method.
                    switch (c.Type)
                    {
                        case LanguageKey.FileSource:
                            c.IsShow = item.Item.Id == LanguageKey.CopyFile.ToString()
                            || item.Item.Id == LanguageKey.MoveFile.ToString()
                            || item.Item.Id == LanguageKey.DeleteFile.ToString()
                            || item.Item.Id == LanguageKey.OpenFilPropertyWindow.ToString();
                            break;
                        case LanguageKey.SourceDirectory:
                            // Directory rule as in Conventional: choosing OpenDirectory shows
                            // SourceDirectory and hides FileSource, because both checks run on
                            // every call.
                            c.IsShow = item.Item.Id == LanguageKey.GetNumberOfFilesInDirectory.ToString()
                            || item.Item.Id == LanguageKey.OpenDirectory.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Left empty: multiple-select changes have no effect on this action's options.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        #endregion

        #region 方法
        /// <summary>
        /// Left empty: no entry in this action reacts to a button press.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        /// <summary>
        /// Left empty; in this class, visibility is recomputed only in SingleSelectChangedCmd, when
        /// the operation method changes.
        /// </summary>
        public override void UpdateUI()
        {

        }
        #endregion
    }
}
