/*
 * Holds the editable settings of the screen-coloring action as bindable data for the action
 * editor. The constructor builds four groups of AtomicOperationInfo entries. Conventional holds a
 * mode choice plus position, size, ratio and return inputs. Output holds eleven result targets,
 * each set to a constant or a variable. Advanced starts empty, and Other holds one variable input.
 * Every property setter skips unchanged values and otherwise raises a change notification for
 * bound views. The only reactive logic is SingleSelectChangedCmd, which shows or hides the
 * Position and Size entries based on the mode picked in the first conventional entry.
 */
using System;

using Stylet;

using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
	/// <summary>
	/// Editor model for one screen-coloring step. Its backing fields are filled in the constructor
	/// without raising notifications. Assignments made later through the properties do raise them.
	/// </summary>
	public class ScreenColoringAtomicOperation : AtomicOperationBase
	{
		/// <summary>
		/// Backing store for the Conventional group. SingleSelectChangedCmd walks it to toggle
		/// entry visibility, so it must not be null when a selection change arrives.
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _conventional;
		private BindableCollection<AtomicOperationInfo> _advanced;
		/// <summary>
		/// Backing store for the output targets, where each result of the action can be routed to a
		/// constant or a variable.
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _output;
		private BindableCollection<AtomicOperationInfo> _other;
		/// <summary>
		/// Kept as raw text rather than a number. DelayIsError is a separate flag, so parsing and
		/// validity are tracked outside this field.
		/// </summary>
		private string _delay;
		private bool _isDelay;
		/// <summary>
		/// Set to true in the constructor, while _isDelay and _delayIsError keep the bool default
		/// of false and _delay stays null.
		/// </summary>
		private bool _isShowDelay;
		private bool _delayIsError;

		/// <summary>
		/// Tag that identifies this operation among the other action types.
		/// </summary>
		public override ActionType ActionType => ActionType.ScreenColoring;
		/// <summary>
		/// Recomputed through LanguageUtil on every read, so a language switch shows up the next
		/// time a binding reads it.
		/// </summary>
		public override string Name => LanguageUtil.GetValue(LanguageKey.ScreenColoringAction);
		public override string Tip => LanguageUtil.GetValue(LanguageKey.ScreenColoring_Tip);
		/// <summary>
		/// Fixed string, not localized, unlike Name and Tip.
		/// </summary>
		public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

		/// <summary>
		/// The Conventional, Advanced, Output and Other setters all follow the same
		/// guard-then-notify pattern.
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Conventional
		{
			get => _conventional;
			set
			{
				// BindableCollection does not override Equals, so this is reference equality. A
				// different collection with the same entries still replaces the field and raises a
				// notification.
				if (Equals(_conventional, value))
				{
					return;
				}
				_conventional = value;
				OnPropertyChanged(nameof(Conventional));
			}
		}

		public override BindableCollection<AtomicOperationInfo> Advanced
		{
			get => _advanced;
			set
			{
				if (Equals(_advanced, value))
				{
					return;
				}
				_advanced = value;
				OnPropertyChanged(nameof(Advanced));
			}
		}

		public override BindableCollection<AtomicOperationInfo> Output
		{
			get => _output;
			set
			{
				if (Equals(_output, value))
				{
					return;
				}
				_output = value;
				OnPropertyChanged(nameof(Output));
			}
		}

		public override BindableCollection<AtomicOperationInfo> Other
		{
			get => _other;
			set
			{
				if (Equals(_other, value))
				{
					return;
				}
				_other = value;
				OnPropertyChanged(nameof(Other));
			}
		}

		/// <summary>
		/// The view edits Delay as free text.
		/// </summary>
		public override string Delay
		{
			get => _delay;
			set
			{
				// Ordinal comparison is case- and culture-sensitive character by character. For
				// example, changing "5" to "05" counts as a change and notifies, even though both
				// may parse to the same number.
				if (string.Equals(_delay, value, StringComparison.Ordinal))
				{
					return;
				}
				_delay = value;
				OnPropertyChanged(nameof(Delay));
			}
		}

		/// <summary>
		/// This setter and the next two compare bools directly, so re-assigning the current value
		/// raises no notification.
		/// </summary>
		public override bool IsDelay
		{
			get => _isDelay;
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

		public override bool IsShowDelay
		{
			get => _isShowDelay;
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
		/// Only stores the flag. Nothing in this type sets it from the contents of Delay.
		/// </summary>
		public override bool DelayIsError
		{
			get => _delayIsError;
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
		/// Empty override. Changes in multi-input selectors have no effect on this operation's
		/// entries.
		/// </summary>
		public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// Empty override. The Position, Size and Ratio input selectors change no other entry when
		/// their choice changes.
		/// </summary>
		public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// Reacts only when the changed entry is the mode selector built first in Conventional.
		/// Selection changes from any other entry fall through and do nothing. When the type
		/// matches, item.Item must hold the chosen option, since its Id is read without a null
		/// check.
		/// </summary>
		public override void SingleSelectChangedCmd(AtomicOperationInfo item)
		{
			// Equals here boxes both enum values and compares them by value, so it matches the
			// enum member the mode selector was created with.
			if (Equals(item.Type, LanguageKey.WindowsManageOperationArtType))
			{
				// Scans every conventional entry but touches only Position and Size. Ratio and
				// Return keep whatever IsShow they had.
				foreach (var model in Conventional)
				{
					switch (model.Type)
					{
						case LanguageKey.Position:
							// Position is shown for TopLeft or Center and hidden for
							// RestoreOriginalSize or Full. For example, choosing Center gives
							// Position shown and Size hidden. The Ids compared here come from
							// nameof, like the Ids assigned in the constructor, so renaming an
							// enum member keeps both sides in step.
							model.IsShow = item.Item.Id == nameof(LanguageKey.TopLeft) || item.Item.Id == nameof(LanguageKey.Center);
							break;
						case LanguageKey.Size:
							// Size is shown only for Full. For example, choosing TopLeft hides
							// Size while keeping Position visible.
							model.IsShow = item.Item.Id == nameof(LanguageKey.Full);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Empty override. Multi-select entries trigger no follow-up changes here.
		/// </summary>
		public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// Empty override. Button presses on item options are ignored by this operation.
		/// </summary>
		public override void ButtonCmd(AtomicOperationItemInfo item)
		{
		}

		/// <summary>
		/// Empty override. There is no derived UI state to recompute, because visibility is updated
		/// directly in SingleSelectChangedCmd.
		/// </summary>
		public override void UpdateUI()
		{
		}
		/// <summary>
		/// Builds the default form. The order of entries in each group is the order they appear in.
		/// No IsShow values are set here, so Position and Size start with AtomicOperationInfo's
		/// default until a mode selection change arrives.
		/// </summary>
		public ScreenColoringAtomicOperation()
		{
			// Conventional holds five entries: the mode selector, three input selectors (Position,
			// Size and Ratio) and a Return checkbox that starts checked.
			_conventional = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The mode selector is the entry SingleSelectChangedCmd keys on. Its item Ids
					// are the values that method compares against.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.WindowsManageOperationArtType,
					Title = LanguageUtil.GetValue(LanguageKey.WindowsManageOperationArtType),
					Tip = LanguageUtil.GetValue(LanguageKey.WindowsManageOperationArtType_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// The four mode options are TopLeft, RestoreOriginalSize, Full and
							// Center. Only TopLeft, Full and Center reveal a dependent input, and
							// RestoreOriginalSize hides both Position and Size.
							Id = nameof(LanguageKey.TopLeft),
							Label = LanguageUtil.GetValue(LanguageKey.TopLeft)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.RestoreOriginalSize),
							Label = LanguageUtil.GetValue(LanguageKey.RestoreOriginalSize)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Full),
							Label = LanguageUtil.GetValue(LanguageKey.Full)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Center),
							Label = LanguageUtil.GetValue(LanguageKey.Center)
						}
					},
					IsCanUseVariable = false
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Position,
					Title = LanguageUtil.GetValue(LanguageKey.Position),
					Tip = LanguageUtil.GetValue(LanguageKey.Position_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Position can be entered as a custom value or read from a variable.
							Id = nameof(LanguageKey.Custom),
							Label = LanguageUtil.GetValue(LanguageKey.Custom)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Size,
					Title = LanguageUtil.GetValue(LanguageKey.Size),
					Tip = LanguageUtil.GetValue(LanguageKey.Size_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Size offers the same two sources as Position: a custom value or a
							// variable.
							Id = nameof(LanguageKey.Custom),
							Label = LanguageUtil.GetValue(LanguageKey.Custom)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CanSingleInputSelect,
					Type = LanguageKey.Ratio,
					Title = LanguageUtil.GetValue(LanguageKey.Ratio),
					Tip = LanguageUtil.GetValue(LanguageKey.Ratio_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo
						{
							// Ratio adds preset choices after the custom and variable options:
							// original size, horizontal, vertical, zoom, and a list of fixed
							// aspect ratios.
							Id = nameof(LanguageKey.Custom),
							Label = LanguageUtil.GetValue(LanguageKey.Custom)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.OriginalSize),
							Label = LanguageUtil.GetValue(LanguageKey.OriginalSize)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Horizontal),
							Label = LanguageUtil.GetValue(LanguageKey.Horizontal)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Vertical),
							Label = LanguageUtil.GetValue(LanguageKey.Vertical)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Zoom),
							Label = LanguageUtil.GetValue(LanguageKey.Zoom)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio4_3),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio4_3)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio16_9),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio16_9)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio16_10),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio16_10)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio1_1),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio1_1)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio3_2),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio3_2)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio2_3),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio2_3)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio3_4),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio3_4)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio9_16),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio9_16)
						},
						new AtomicOperationItemInfo
						{
							Id = nameof(LanguageKey.Ratio21_9),
							Label = LanguageUtil.GetValue(LanguageKey.Ratio21_9)
						}
					}
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.CheckBox,
					Type = LanguageKey.Return,
					Title = LanguageUtil.GetValue(LanguageKey.Return),
					Tip = LanguageUtil.GetValue(LanguageKey.Return_Tip),
					IsChecked = true
				}
			};

			// Eleven output targets, each with the same two choices, constant or variable.
			_output = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo()
				{
					// The window handle output defaults to a Number variable, while the other
					// targets that set a default use Text.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.WindowHandle,
					Title = LanguageUtil.GetValue(LanguageKey.WindowHandle),
					Tip = LanguageUtil.GetValue(LanguageKey.WindowHandle_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// In every output entry the constant option comes first and the
							// variable option second, so both lists line up in the same order.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Number
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultPosition,
					Title = LanguageUtil.GetValue(LanguageKey.ResultPosition),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultPosition_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// Position, size and ratio results default to Text variables, unlike
							// the numeric window handle.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultSize,
					Title = LanguageUtil.GetValue(LanguageKey.ResultSize),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultSize_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultRatio,
					Title = LanguageUtil.GetValue(LanguageKey.ResultRatio),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultRatio_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultState,
					Title = LanguageUtil.GetValue(LanguageKey.ResultState),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultState_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// State and name results default to Text variables as well.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultName,
					Title = LanguageUtil.GetValue(LanguageKey.ResultName),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultName_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultX,
					Title = LanguageUtil.GetValue(LanguageKey.ResultX),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultX_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// The X and Y results default to Text rather than Number, unlike the
							// window handle.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultY,
					Title = LanguageUtil.GetValue(LanguageKey.ResultY),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultY_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultWidth,
					Title = LanguageUtil.GetValue(LanguageKey.ResultWidth),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultWidth_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// Width and height results also default to Text.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultHeight,
					Title = LanguageUtil.GetValue(LanguageKey.ResultHeight),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultHeight_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					},
					DefaultVariableType = VariableValueType.Text
				},
				new AtomicOperationInfo()
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ResultColor,
					Title = LanguageUtil.GetValue(LanguageKey.ResultColor),
					Tip = LanguageUtil.GetValue(LanguageKey.ResultColor_Tip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo()
						{
							// The color output is the only target that sets no
							// DefaultVariableType, so it keeps whatever default
							// AtomicOperationInfo provides.
							Id = nameof(LanguageKey.AtomicOperationBaseOutputConstant),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputConstant)
						},
						new AtomicOperationItemInfo()
						{
							Id = nameof(LanguageKey.AtomicOperationBaseOutputVariable),
							Label = LanguageUtil.GetValue(LanguageKey.AtomicOperationBaseOutputVariable)
						}
					}
				}
			};

			// Advanced is an empty collection rather than null, so bindings and loops over it see
			// zero entries instead of failing.
			_advanced = new BindableCollection<AtomicOperationInfo>();

			// Other holds a single free-text variable input, with no tip or option list.
			_other = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo()
				{
					// SingleInput takes typed text instead of offering a list of options like the
					// selector entries.
					TemplateType = AtomicOperationType.SingleInput,
					Type = LanguageKey.Variable,
					Title = LanguageUtil.GetValue(LanguageKey.Variable),
				}
			};
			// The delay field starts visible, while the delay itself starts off and holds no text.
			_isShowDelay = true;
		}
	}
}
