/*
 * Describes, as data for the action editor, a step that sends a message to a window. The
 * conventional group holds five input fields (how to pick the window, class name, title, position
 * transform, message content) and a wait checkbox; the output group holds one window-handle field,
 * and the other group holds a remark field. These lists are built once per instance in field
 * initializers, so their titles and tips are fetched through LanguageUtil only at construction.
 * The overridden properties expose the groups and the delay settings, and each setter compares
 * first and raises a change notification only on a real change. The command handlers and UpdateUI
 * have empty bodies, so this class does nothing further when a field is edited.
 */
using System;
using System.Collections.Concurrent;
using EfficiencyTool.ActionEditor.Models.Windows;
using Stylet;
using EfficiencyTool.ActionEditor.Bases;
using Newtonsoft.Json;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 给窗口发送消息
    /// </summary>
    public class SendMessageToWindowAtomicOperation: AtomicOperationBase
    {
        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // The user picks exactly one of the three items below; IsCanUseVariable is set
                // false only on this field, while every other field leaves it at its default.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.ChooseWindow,
                Title = LanguageUtil.GetValue(LanguageKey.ChooseWindow),
                Tip = LanguageUtil.GetValue(LanguageKey.SendMessageToWindowApiTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Each Id is the enum member name produced by ToString, so it does not
                        // change with the language, unlike Label, which is the localized text for
                        // the same key.
                        Id = LanguageKey.ForegroundWindow.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ForegroundWindow)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.ByClassName.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ByClassName)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Title.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Title)
                    }
                },
                IsCanUseVariable = false,
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.ClassName,
                Title = LanguageUtil.GetValue(LanguageKey.ClassName),
                Tip = LanguageUtil.GetValue(LanguageKey.SendMessageToWindowClassNameTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Class-name field: a CanSingleInputSelect offering SystemVariable and
                        // Variate as sources, with String as its default variable type.
                        Id = LanguageKey.SystemVariable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.SystemVariable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Variate.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variate)
                    }
                },
                DefaultVariableType = VariableValueType.String
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.TitleName,
                Title = LanguageUtil.GetValue(LanguageKey.TitleName),
                Tip = LanguageUtil.GetValue(LanguageKey.SendMessageToWindowTitleTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The title field offers the same two sources as the class-name field but
                        // sets no DefaultVariableType, so it keeps whatever AtomicOperationInfo
                        // defaults to.
                        Id = LanguageKey.SystemVariable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.SystemVariable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Variate.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variate)
                    }
                }
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.WindowLocationTransform,
                Title = LanguageUtil.GetValue(LanguageKey.WindowLocationTransform),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The position-transform field has no Tip, unlike the window-choice,
                        // class-name and title fields before it.
                        Id = LanguageKey.SystemVariable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.SystemVariable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Variate.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variate)
                    }
                }
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.MessageContent,
                Title = LanguageUtil.GetValue(LanguageKey.MessageContent),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The message-content field also has no Tip; the wait checkbox after it
                        // starts checked through IsChecked.
                        Id = LanguageKey.SystemVariable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.SystemVariable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Variate.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variate)
                    }
                }
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.Wait,
                Title = LanguageUtil.GetValue(LanguageKey.Wait),
                Tip = LanguageUtil.GetValue(LanguageKey.SendMessageToWindowWaitTip),
                IsChecked = true
            }
        };

        /// <summary>
        /// 高级
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// 数据输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // The output field is a plain SingleSelect rather than CanSingleInputSelect, so
                // the user chooses among its items instead of typing a value.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.WinHandle,
                Title = LanguageUtil.GetValue(LanguageKey.WinHandle),
                Tip = LanguageUtil.GetValue(LanguageKey.ReturnWindowHandleTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Output offers GlobalVariable where the input fields offer
                        // SystemVariable; its default variable type is String, as on the
                        // class-name field.
                        Id = LanguageKey.GlobalVariable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.GlobalVariable)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Variate.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variate)
                    }
                },
                DefaultVariableType = VariableValueType.String
            }
        };

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // Remark is a free-text SingleInput with no items and no tip.
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.Remark,
                Title = LanguageUtil.GetValue(LanguageKey.Remark),
            }
        };


        /// <summary>
        /// Fixed kind of this step; there is no setter, so every instance reports
        /// SendMessageToWindow.
        /// </summary>
        public override ActionType ActionType
        {
            get
            {
                return ActionType.SendMessageToWindow;
            }
        }

        public override string Name
        {
            get
            {
                // Fetched anew on every read, whereas the field titles and tips above were fetched
                // once when the instance was built.
                return LanguageUtil.GetValue(LanguageKey.SendMessageToWindow);
            }
        }

        public override string Tip
        {
            get
            {
                // Tip is also looked up on each read, like Name.
                return LanguageUtil.GetValue(LanguageKey.SendMessageToWindowTip);
            }
        }

        public override string TutorialUrl
        {
            get
            {
                // Returns the same fixed tutorial address string on every call.
                return "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";
            }
        }

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // The static Equals(object, object) falls back to reference comparison here, so
                // assigning a different collection with identical contents still counts as a
                // change and notifies.
                if (Equals(_conventional, value))
                {
                    return;
                }
                // The field is assigned before notifying, so a handler that reads Conventional
                // during the event already sees the new collection.
                _conventional = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                OnPropertyChanged("Conventional");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            // _advanced has no initializer, so this getter returns null until a collection is
            // assigned.
            get { return _advanced; }
            set
            {
                // Assigning null while the field is still null returns here without notifying,
                // because Equals(null, null) is true.
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged("Advanced");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            // Returns the output list built at construction until a setter call replaces it.
            get { return _output; }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged("Output");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            // Returns the remark list built at construction until a setter call replaces it.
            get { return _other; }
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged("Other");
            }
        }

        /// <summary>
        /// Starts null; string.Equals(null, "") is false, so setting "" the first time notifies,
        /// and setting "" again does not.
        /// </summary>
        private string _delay;

        public override string Delay
        {
            get { return _delay; }
            set
            {
                // Ordinal comparison: "5" and " 5" count as different values and both trigger a
                // notification.
                if (string.Equals(_delay, value))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// IsDelay starts false, IsShowDelay starts true, and DelayIsError starts false.
        /// </summary>
        private bool _isDelay = false;

        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                // Comparing first means toggling to the current value raises no event, so bindings
                // receive only real changes.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged("IsDelay");
            }
        }


        private bool _isShowDelay = true;

        /// <summary>
        /// Starts true, so the delay input is offered by default while IsDelay itself starts off.
        /// </summary>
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
                OnPropertyChanged("IsShowDelay");
            }
        }

        private bool _delayIsError = false;

        /// <summary>
        /// Same compare-then-notify pattern as the other flags; setting false on a fresh instance
        /// raises nothing.
        /// </summary>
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
                OnPropertyChanged("DelayIsError");
            }
        }


        #region 命令
        /// <summary>
        /// The body is empty, so a change in a multiple input select leaves every collection and
        /// flag as it was.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// The body is empty, so picking a variable source for the class name, title, transform or
        /// message changes nothing else here.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
           
        }

    
        /// <summary>
        /// The body is empty, so switching the window choice between foreground, class name and
        /// title does not show, hide or alter the other fields.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// The body is empty, so selection changes in a multiple select leave the field lists
        /// untouched.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }


        /// <summary>
        /// The body is empty, so a button press does nothing in this class.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
            
        }

        #endregion

        /// <summary>
        /// The body is empty, so a refresh request leaves the field lists and delay settings
        /// unchanged.
        /// </summary>
        public override void UpdateUI()
        {
            
        }
    }
}
