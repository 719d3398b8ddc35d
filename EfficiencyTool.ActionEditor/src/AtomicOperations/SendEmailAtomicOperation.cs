/*
 * Describes one editable atomic operation whose ActionType is SendEmail. Its settings are exposed
 * as four groups of AtomicOperationInfo entries (Conventional, Advanced, Output, Other) plus a set
 * of delay flags, and each property calls OnPropertyChanged only when its value really changes.
 * The constructor does all the setup: it builds the Conventional, Output and Other groups, with
 * titles, tips and choice labels resolved through LanguageUtil, and turns on IsShowDelay. The
 * selection, button and UpdateUI overrides have empty bodies, so choices made on the entries never
 * reshape these groups after construction.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Fills in the abstract members of AtomicOperationBase with fixed metadata and backing fields.
    /// Every property setter below follows the same pattern: return early on an equal value,
    /// otherwise store it and make one OnPropertyChanged call naming that property.
    /// </summary>
    public class SendEmailAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Constant for every instance, and it does not depend on any entry the constructor builds.
        /// </summary>
        public override ActionType ActionType => ActionType.SendEmail;
        /// <summary>
        /// Resolved through LanguageUtil on every read, so Name follows a later language switch.
        /// The Title, Tip and Label strings built in the constructor keep the text that was looked
        /// up when the instance was created.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.EnableEmailAtomicOperationEditorViewTitle);
        /// <summary>
        /// Also looked up on each read, but with its own language key, so its text can differ both
        /// from Name and from the Tip of any entry built below.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.User);

        /// <summary>
        /// A fixed string that is not passed through LanguageUtil, so it stays the same whatever
        /// language is active.
        /// </summary>
        public override string TutorialUrl => "https://www.tools.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Conventional;

        /// <summary>
        /// The getter hands out the field itself, so callers share and can change the same
        /// collection. Adding or removing items is reported by the collection's own change events,
        /// not by this setter.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return _Conventional;
            }
            set
            {
                // Static object.Equals returns true when both sides are null or are the same
                // reference. Assigning the current collection again, or null over null, therefore
                // returns here without a notification.
                if (Equals(_Conventional, value))
                {
                    return;
                }
                _Conventional = value;
                // Notifies only after the field is updated, so a listener that reads Conventional
                // in response already sees the new collection.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// 高级项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Advanced;

        /// <summary>
        /// Uses the same early-return and notify pattern as Conventional. The constructor below
        /// assigns nothing to _Advanced, so Advanced reads null until a setter call gives it a
        /// collection.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return _Advanced;
            }
            set
            {
                if (Equals(_Advanced, value))
                {
                    return;
                }
                _Advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// 输出项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Output;

        /// <summary>
        /// Holds the single LoopType entry built in the constructor; replacing it follows the same
        /// equality check as Conventional.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return _Output;
            }
            set
            {
                if (Equals(_Output, value))
                {
                    return;
                }
                _Output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// 其他项
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Other;

        /// <summary>
        /// Holds the single Print entry from the constructor; assigning the same reference again is
        /// ignored, just as for Conventional.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return _Other;
            }
            set
            {
                if (Equals(_Other, value))
                {
                    return;
                }
                _Other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        private string _Delay;
        /// <summary>
        /// Delay is kept as text rather than as a number, and its field starts null because the
        /// constructor never sets it.
        /// </summary>
        public override string Delay
        {
            get { return _Delay; }
            set
            {
                // string.Equals compares ordinally and case-sensitively and treats two nulls as
                // equal. Setting "25" over "25" is ignored, while " 25" over "25" still notifies.
                if (string.Equals(_Delay, value))
                {
                    return;
                }
                _Delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _IsDelay;

        /// <summary>
        /// A plain bool comparison. IsDelay starts false because the constructor leaves its field
        /// at the default.
        /// </summary>
        public override bool IsDelay
        {
            get { return _IsDelay; }
            set
            {
                if (_IsDelay == value)
                {
                    return;
                }
                _IsDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool _IsShowDelay;

        /// <summary>
        /// Starts true because the constructor writes the backing field directly. That write
        /// bypasses this setter, so no OnPropertyChanged call is made for the initial value.
        /// </summary>
        public override bool IsShowDelay
        {
            get
            {
                return _IsShowDelay;
            }
            set
            {
                if (_IsShowDelay == value)
                {
                    return;
                }
                _IsShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        private bool _DelayIsError;

        /// <summary>
        /// Starts false and nothing in this class changes it, so any true value arrives through
        /// this setter from outside.
        /// </summary>
        public override bool DelayIsError
        {
            get
            {
                return _DelayIsError;
            }
            set
            {
                if (_DelayIsError == value)
                {
                    return;
                }
                _DelayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// All four selection handlers have empty bodies. Choosing Predefined, Custom or any other
        /// item in an entry therefore adds, removes or changes no other entry of this operation.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        /// <summary>
        /// Also empty, so a button press on any item leaves this operation's collections and flags
        /// unchanged.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Calling UpdateUI changes no collection or flag. The groups keep exactly what the
        /// constructor or the last setter call put in them.
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds the groups in a fixed order: the Conventional list, then the Success checkbox
        /// appended to it, then Output, then Other, and finally the delay visibility flag. Fields
        /// are assigned directly, so none of these steps calls OnPropertyChanged.
        /// </summary>
        public SendEmailAtomicOperation()
        {
            // Fourteen entries, all of template CanSingleInputSelect. Each takes its Type from a
            // LanguageKey and its Title and Tip from LanguageUtil at this moment, and each offers
            // at least the Predefined and Custom choices.
            _Conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // Each entry gets its own new Items collection. Two entries that both offer
                    // Predefined and Custom share no AtomicOperationItemInfo object, so changing
                    // an item in one leaves the other's items untouched.
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindwosShortcut,
                    Title = LanguageUtil.GetValue(LanguageKey.WindwosShortcut),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowsShortcutAtomicOperationTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){ new AtomicOperationItemInfo{
                            // Id is the enum member's name: LanguageKey.Predefined gives
                            // "Predefined", the same in every language, while Label holds the
                            // translated text. Code that matches a chosen item should therefore
                            // compare Id, not Label.
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo{
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WAIT_TIME,
                    Title = LanguageUtil.GetValue(LanguageKey.WAIT_TIME),
                    Tip = LanguageUtil.GetValue(LanguageKey.QuicklyAddContentTip1),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // This WAIT_TIME entry is the only one of the fourteen that sets
                            // InputValue and DefaultVariableType. Its input starts as the text
                            // "25" with a NUMBER type, so the default is stored as a string even
                            // though the declared type is numeric.
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    },
                    InputValue = "25",
                    DefaultVariableType=VariableValueType.NUMBER
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.InputMethod,
                    Title = LanguageUtil.GetValue(LanguageKey.InputMethod),
                    Tip = LanguageUtil.GetValue(LanguageKey.InputMethodTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // InputMethod is the only entry with more than two choices: Predefined
                            // and Custom are followed by CopyAndPaste and CH_EN, giving four items
                            // in that order.
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.CopyAndPaste.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.CopyAndPaste)
                        }, new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.CH_EN.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.CH_EN)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MultipleAddPressKey,
                    Title = LanguageUtil.GetValue(LanguageKey.MultipleAddPressKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.TriggerPleaseChoose),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // From MultipleAddPressKey through FaceDetection, the remaining eleven
                            // entries repeat the Predefined and Custom pair and set neither
                            // InputValue nor DefaultVariableType, so those values start at
                            // AtomicOperationInfo's own defaults.
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MultipleAddKeyboard,
                    Title = LanguageUtil.GetValue(LanguageKey.MultipleAddKeyboard),
                    Tip = LanguageUtil.GetValue(LanguageKey.MultipleAddKeyboardInputInfo),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MultipleClickMouse,
                    Title = LanguageUtil.GetValue(LanguageKey.MultipleClickMouse),
                    Tip = LanguageUtil.GetValue(LanguageKey.MultipleClickMouseTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseWheelUpDown,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseWheelUpDown),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseWheelUpDownAtomicOperationTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseMove,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseMove),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseMoveAtomicOperationTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseDown,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseDown),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseDownAtomicOperationTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseUp,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseUp),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseUpAtomicOperationTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.CURSOR_MAP_COORDINATE,
                    Title = LanguageUtil.GetValue(LanguageKey.CURSOR_MAP_COORDINATE),
                    Tip = LanguageUtil.GetValue(LanguageKey.CursorMapCoordinateTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.CaptureImage,
                    Title = LanguageUtil.GetValue(LanguageKey.CaptureImage),
                    Tip = LanguageUtil.GetValue(LanguageKey.CaptureImageTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.TimeBase,
                    Title = LanguageUtil.GetValue(LanguageKey.TimeBase),
                    Tip = LanguageUtil.GetValue(LanguageKey.TimeBaseTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.CanSingleInputSelect,
                    Type= LanguageKey.FaceDetection,
                    Title = LanguageUtil.GetValue(LanguageKey.FaceDetection),
                    Tip = LanguageUtil.GetValue(LanguageKey.FaceDetectionTip),
                    Items= new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Predefined.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Predefined)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                }
            };
            // Goes through the Conventional getter, so it must stay after the assignment of
            // _Conventional above; placed earlier, it would throw a NullReferenceException on the
            // null field. It makes the checkbox the fifteenth and last Conventional entry, checked
            // from the start.
            Conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.Success,
                Title = LanguageUtil.GetValue(LanguageKey.Success),
                Tip = LanguageUtil.GetValue(LanguageKey.SuccessSetTip),
                IsChecked = true
            });
            // Output holds a single entry. It is a SingleSelect rather than CanSingleInputSelect,
            // and its DefaultVariableType is STRING instead of the NUMBER used by WAIT_TIME.
            _Output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType=AtomicOperationType.SingleSelect,
                    Type = LanguageKey.LoopType,
                    Title = LanguageUtil.GetValue(LanguageKey.LoopType),
                    Tip = LanguageUtil.GetValue(LanguageKey.CycleSetTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>(){
                        new AtomicOperationItemInfo
                        {
                            // Offers NumberOfCycle first and Custom second. No IsChecked or
                            // InputValue is set, so this code marks neither choice as selected.
                            Id=LanguageKey.NumberOfCycle.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NumberOfCycle)
                        },new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Custom.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    },
                    DefaultVariableType=VariableValueType.STRING
                }
            };
            // Other holds one Print entry. It sets no Tip and no Items, so both keep
            // AtomicOperationInfo's defaults.
            _Other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                     TemplateType=AtomicOperationType.SingleInput,
                     Type = LanguageKey.Print,
                     Title = LanguageUtil.GetValue(LanguageKey.Print),
                }
            };
            // Set last and through the field. IsShowDelay starts true, while IsDelay and
            // DelayIsError stay false and Delay stays null.
            _IsShowDelay = true;
        }
    }
}
