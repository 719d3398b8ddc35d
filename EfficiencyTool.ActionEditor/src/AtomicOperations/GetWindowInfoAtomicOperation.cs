/*
 * Defines the editor model for a "get window info" action: which inputs, output slots and remarks
 * field it offers, and which of them are visible. The constructor builds three collections of
 * AtomicOperationInfo entries: the conventional inputs, the output variable slots and a remarks
 * entry. The overridden properties expose these collections to the rest of the editor. Every
 * setter stores a new value and raises a change notification only when the value differs.
 * SingleSelectChangedCmd is the one handler with a body. When the TargetWindow choice changes, it
 * walks Conventional and Output and sets each matching entry's IsShow from the selected item's Id.
 */
using System;
using System.Windows;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Fills in the abstract members of AtomicOperationBase for this action. Holds its collections
    /// in private fields that the overridden properties read and write.
    /// </summary>
    public class GetWindowInfoAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Each instance gets its own new collections and entry objects. The labels, titles and
        /// tips are read through LanguageUtil once, here, and stored on the entries. The Delay
        /// checkbox entry further down starts with IsChecked set to true, while the checkboxes
        /// before it leave IsChecked unset.
        /// </summary>
        public GetWindowInfoAtomicOperation()
        {
            // The first entry, TargetWindow, is the one SingleSelectChangedCmd watches. Its item
            // Ids are LanguageKey member names produced by ToString(), and the handler compares
            // them against ToString() of the same keys. Renaming an enum member therefore changes
            // both sides together.
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // IsCanUseVariable is false, so this choice is limited to the eight fixed
                    // match types listed below.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.TargetWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.Action_Match),
                    Tip = LanguageUtil.GetValue(LanguageKey.PleaseSelectAMatchType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id and the Label can come from different keys. PointedWindow is
                            // labelled with WindowUnderCursor, LastForegroundWindow with
                            // ActiveWindow, and CurrentWindow with ForegroundWindow. Only the Id
                            // is tested in SingleSelectChangedCmd, so relabelling an item does not
                            // change which entries it shows.
                            Id = LanguageKey.WindowSubject.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WindowSubject)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.PointedWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WindowUnderCursor)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.LastForegroundWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.DesktopWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DesktopWindow)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CurrentWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ForegroundWindow)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.WindowHandle.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WindowHandle)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Color.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Color)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.WindowExists.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WindowExists)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindowTitle,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowTitle),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowTitleTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Title matching offers a regex pattern or a variable. Of the four
                            // Regex/Variable match entries, only this one sets
                            // DefaultVariableType, here to String.
                            Id = LanguageKey.Regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Regex)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindowClassName,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowClassName),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowClassNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same Regex/Variable pair as the title entry, with no
                            // DefaultVariableType set. This entry's visibility follows the
                            // program-name rule in SingleSelectChangedCmd, not the title rule.
                            Id = LanguageKey.Regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Regex)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindowProgramName,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowProgramName),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowProgramNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same Regex/Variable pair again. In SingleSelectChangedCmd this entry
                            // shares one visibility rule with the class-name and progress-bar
                            // entries.
                            Id = LanguageKey.Regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Regex)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindowPath,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowPath),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowPathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Regex/Variable pair for the window path. Its visibility is handled
                            // in the same switch case as the GetCursor entry.
                            Id = LanguageKey.Regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Regex)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.GetCursor,
                    Title = LanguageUtil.GetValue(LanguageKey.GetCursor),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The cursor entry has no Tip and offers Array, GetCursor and String.
                            // Like TargetWindow it sets IsCanUseVariable to false, even though its
                            // template is CanSingleInputSelect.
                            Id = LanguageKey.Array.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Array)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.GetCursor.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.GetCursor)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.String.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.String)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.GetAllInformation,
                    Title = LanguageUtil.GetValue(LanguageKey.GetAllInformation)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.ShowProgressBar,
                    Title = LanguageUtil.GetValue(LanguageKey.ShowProgressBar)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Delay,
                    Title = LanguageUtil.GetValue(LanguageKey.Delay),
                    Tip = LanguageUtil.GetValue(LanguageKey.DelayTip),
                    IsChecked = true
                }
            };

            // Every output entry is a SingleSelect with None first and Variable second, choosing
            // whether a result is stored in a variable. Some Type keys repeat keys used in
            // Conventional: WindowTitle, WindowClassName and WindowExists. The handler walks the
            // two collections separately, so each copy follows its own collection's rule.
            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // No case in SingleSelectChangedCmd matches Variable_CoordinatesX. This
                    // entry's IsShow is therefore left as it is whichever match type is picked,
                    // while its Y counterpart is switched.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_CoordinatesX,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_CoordinatesX),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_CoordinatesXTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // None is listed before Variable in this and in every other output
                            // entry.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_CoordinatesY,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_CoordinatesY),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_CoordinatesYTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Unlike the X entry, this one sets no DefaultVariableType.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowTitle,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Title),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_TitleTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Type is WindowTitle but the displayed title comes from
                            // Variable_Title. SingleSelectChangedCmd matches on Type, so this
                            // entry falls under its first output group.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowClassName,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_ClassName),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_ClassNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Shares the WindowClassName key with the conventional class-name
                            // input. Here it is grouped with Top and Left, which also accept
                            // Global.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.PropcessID,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Pid),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_PidTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The key is spelled PropcessID. It is the key the handler's switch
                            // uses, so both must stay identical. DefaultVariableType is String.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.PropcessName,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_ProgramName),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_ProgramNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Keyed by PropcessName and titled through Variable_ProgramName, with
                            // no default variable type.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_Cursor,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Cursor),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_CursorTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Stores the cursor result. It belongs to the large output group that
                            // is hidden when WindowExists is picked.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_ForegroundWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_ForegroundWindow),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // No Tip is set for this entry. DefaultVariableType is String.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.PropcessFile,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_WindowPath),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Keyed by PropcessFile but titled with Variable_WindowPath. The
                            // handler switches on PropcessFile.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_RelativeCoordinateX,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_RelativeCoordinateX),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Relative X uses String as its default variable type, while the
                            // absolute X entry uses Int.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_RelativeCoordinateY,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_RelativeCoordinateY),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_RelativeCoordinateYTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Relative Y sets neither a Tip default nor a DefaultVariableType
                            // beyond its Tip text.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_Top,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Top),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_TopTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Top falls in the same visibility case as WindowClassName and Left.
                            // That rule is the large-group rule plus Global.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_Left,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Left),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_LeftTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Left defaults to an Int variable, while Top sets no default.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_Width,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Width),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Width has no Tip. It shares the large-group rule, not the Height
                            // rule.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Variable_Height,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable_Height),
                    Tip = LanguageUtil.GetValue(LanguageKey.Variable_HeightTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Height uses its own case in the handler, which is the large-group
                            // rule plus ProcessId.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowExists,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowExists),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowExistsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The only output with a Bool default. SingleSelectChangedCmd shows it
                            // only when WindowExists is the selected match type.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Bool
                }
            };

            // Holds a single free-text remarks entry that no handler in this class reads or
            // toggles.
            _others = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                    {
                        // SingleInput template with only Type and Title set.
                        TemplateType = AtomicOperationType.SingleInput,
                        Type = LanguageKey.Remarks,
                        Title = LanguageUtil.GetValue(LanguageKey.Remarks)
                    }
                };
        }

        /// <summary>
        /// Ties this editor model to the GetWindowInfo action type.
        /// </summary>
        public override ActionType ActionType => ActionType.GetWindowInfo;

        /// <summary>
        /// Because this is an expression-bodied getter, LanguageUtil is called on every read. The
        /// name therefore follows the current lookup, unlike the titles stored by the constructor.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GetWindowInfo);

        /// <summary>
        /// Also re-read from LanguageUtil on every access.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GetWindowInfoTip);

        /// <summary>
        /// Returns a fixed, non-localised address string for the tutorial.
        /// </summary>
        public override string TutorialUrl => "https://tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Set by the constructor and replaced only through the Conventional setter.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// SingleSelectChangedCmd iterates this property. Whatever collection the setter installs
        /// is the one its visibility rules act on.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // Equals on the two references skips the notification when the same collection (or
                // null over null) is assigned again.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // Raised after the field is updated, so listeners that read Conventional in
                // response see the new collection.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// The constructor does not assign _advanced, so Advanced returns null until something sets
        /// it. Code that enumerates Advanced must allow for that.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
            set
            {
                if (Equals(_advanced, value))
                    return;
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Built by the constructor with the output slots that SingleSelectChangedCmd shows or
        /// hides.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                // Notification follows assignment, as in the other setters.
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// The field is named _others but the property is Other. The notification uses
        /// nameof(Other), which is the name bindings see.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _others;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return _others; }
            set
            {
                if (Equals(_others, value))
                {
                    return;
                }
                _others = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// Delay is kept as a string and starts null, since the constructor does not set it.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get { return _delay; }
            set
            {
                // An ordinal comparison, so values differing only in case or culture-specific form
                // count as changes. The static string.Equals also treats two nulls as equal, so no
                // notification is raised for them.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// Starts false because the constructor does not set it. It is a separate value from the
        /// IsChecked flag on the Delay checkbox entry.
        /// </summary>
        private bool _isDelay;
        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// Starts false. The setter notifies only on an actual change.
        /// </summary>
        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// Starts false. Setting it to the value it already holds raises nothing.
        /// </summary>
        private bool _delayIsError;
        public override bool DelayIsError
        {
            get { return _delayIsError; }
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// No entry here reacts to a multiple-input selection, so the call has no effect.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Has no body. Changing the Regex/Variable choice on the title, class, program or path
        /// inputs leaves every IsShow untouched.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// Only TargetWindow changes are acted on. All output entries are also SingleSelect, but
        /// their changes fall through this test and do nothing. For example, picking Color shows
        /// every conventional case except WindowTitle, and every output case except WindowExists.
        /// Picking WindowExists reverses most of that.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // item.Item, the selected entry, is read without a null check. A selection must be
            // present when this runs.
            if (item.Type == LanguageKey.TargetWindow)
            {
                // Goes through the property rather than the field, so a collection swapped in
                // through the setter is the one that gets updated. Entries whose Type has no case
                // here, such as TargetWindow itself and Delay, keep their current IsShow.
                foreach (var conventional in Conventional)
                {
                    // Each case assigns IsShow outright from the selected Id, so a later pick can
                    // hide what an earlier pick showed.
                    switch (conventional.Type)
                    {
                        case LanguageKey.GetAllInformation:
                            // The get-all checkbox is offered for every match type except
                            // WindowExists. For example, picking PointedWindow shows it, while
                            // picking WindowExists hides it.
                            conventional.IsShow = item.Item.Id == LanguageKey.WindowSubject.ToString() || item.Item.Id == LanguageKey.PointedWindow.ToString() || item.Item.Id == LanguageKey.LastForegroundWindow.ToString() || item.Item.Id == LanguageKey.DesktopWindow.ToString() || item.Item.Id == LanguageKey.CurrentWindow.ToString() || item.Item.Id == LanguageKey.WindowHandle.ToString() || item.Item.Id == LanguageKey.Color.ToString();
                            break;
                        case LanguageKey.WindowTitle:
                            // The title input is shown when the window is matched by handle or
                            // looked up with WindowExists. Picking WindowSubject hides it.
                            conventional.IsShow = item.Item.Id == LanguageKey.WindowHandle.ToString() || item.Item.Id == LanguageKey.WindowExists.ToString() || item.Item.Id == LanguageKey.Global.ToString() || item.Item.Id == LanguageKey.ProcessId.ToString();
                            break;
                        // With PointedWindow picked, both the cursor and path inputs are hidden.
                        // With Color or WindowExists picked, both are shown.
                        case LanguageKey.GetCursor:
                        case LanguageKey.WindowPath:
                            // Of the Ids built into the TargetWindow list, only Color and
                            // WindowExists make this true.
                            conventional.IsShow = item.Item.Id == LanguageKey.Color.ToString() || item.Item.Id == LanguageKey.WindowExists.ToString();
                            break;
                        case LanguageKey.WindowProgramName:
                        case LanguageKey.WindowClassName:
                        case LanguageKey.ShowProgressBar:
                            // The program name, class name and progress-bar entries share one
                            // rule. With WindowExists selected they are shown next to the cursor,
                            // path and title inputs.
                            conventional.IsShow = item.Item.Id == LanguageKey.Color.ToString() || item.Item.Id == LanguageKey.WindowExists.ToString() || item.Item.Id == LanguageKey.Global.ToString() || item.Item.Id == LanguageKey.ProcessId.ToString();
                            break;
                    }
                }

                // Walks the Output property, so a collection replaced through its setter is the
                // one updated.
                foreach (var output in Output)
                {
                    switch (output.Type)
                    {
                        // These ten output slots share one rule: they are shown for any of the
                        // seven direct window match types and hidden when WindowExists is picked.
                        case LanguageKey.PropcessName:
                        case LanguageKey.PropcessID:
                        case LanguageKey.WindowTitle:
                        case LanguageKey.Variable_Cursor:
                        case LanguageKey.Variable_ForegroundWindow:
                        case LanguageKey.Variable_RelativeCoordinateX:
                        case LanguageKey.Variable_CoordinatesY:
                        case LanguageKey.Variable_RelativeCoordinateY:
                        case LanguageKey.PropcessFile:
                        case LanguageKey.Variable_Width:
                            // For example, picking DesktopWindow gives true here, and picking
                            // WindowExists gives false.
                            output.IsShow = item.Item.Id == LanguageKey.WindowSubject.ToString() || item.Item.Id == LanguageKey.PointedWindow.ToString() || item.Item.Id == LanguageKey.LastForegroundWindow.ToString() || item.Item.Id == LanguageKey.DesktopWindow.ToString() || item.Item.Id == LanguageKey.CurrentWindow.ToString() || item.Item.Id == LanguageKey.WindowHandle.ToString() || item.Item.Id == LanguageKey.Color.ToString();
                            break;
                        case LanguageKey.WindowExists:
                            // The Bool WindowExists output shows only for its matching selection.
                            // Any other pick hides it.
                            output.IsShow = item.Item.Id == LanguageKey.WindowExists.ToString();
                            break;
                        case LanguageKey.Variable_Top:
                        case LanguageKey.WindowClassName:
                        case LanguageKey.Variable_Left:
                            // Same as the large group with Global added. Among the Ids in the
                            // TargetWindow list, the result is the same: shown for all seven
                            // window types and hidden for WindowExists.
                            output.IsShow = item.Item.Id == LanguageKey.WindowSubject.ToString() || item.Item.Id == LanguageKey.PointedWindow.ToString() || item.Item.Id == LanguageKey.LastForegroundWindow.ToString() || item.Item.Id == LanguageKey.DesktopWindow.ToString() || item.Item.Id == LanguageKey.CurrentWindow.ToString() || item.Item.Id == LanguageKey.WindowHandle.ToString() || item.Item.Id == LanguageKey.Color.ToString() || item.Item.Id == LanguageKey.Global.ToString();
                            break;
                        case LanguageKey.Variable_Height:
                            // Same as the large group with ProcessId added. For the listed
                            // TargetWindow Ids, it is hidden only when WindowExists is picked.
                            output.IsShow = item.Item.Id == LanguageKey.WindowSubject.ToString() || item.Item.Id == LanguageKey.PointedWindow.ToString() || item.Item.Id == LanguageKey.LastForegroundWindow.ToString() || item.Item.Id == LanguageKey.DesktopWindow.ToString() || item.Item.Id == LanguageKey.CurrentWindow.ToString() || item.Item.Id == LanguageKey.WindowHandle.ToString() || item.Item.Id == LanguageKey.Color.ToString() || item.Item.Id == LanguageKey.ProcessId.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Contains no statements, so a multiple-select change leaves the entries as they are.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// No entry in this operation's collections defines a button action, and the method does
        /// nothing.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        /// <summary>
        /// Has no body. A UI refresh request does not recompute visibility. Only
        /// SingleSelectChangedCmd does that.
        /// </summary>
        public override void UpdateUI()
        {

        }
    }
}
