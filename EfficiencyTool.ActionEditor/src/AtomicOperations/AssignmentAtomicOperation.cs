/*
 * Builds the editor model for the assignment action: it reports ActionType.Assignment, takes its
 * name and tip from localized strings, and exposes four option groups plus delay settings for the
 * UI to bind to. The constructor fills three of the groups with AtomicOperationInfo rows, each
 * listing its selectable AtomicOperationItemInfo choices, and then switches on IsShowDelay. Every
 * property setter stores the new value and calls OnPropertyChanged only when it differs from the
 * current one. The change handlers and UpdateUI have empty bodies, so picking an option changes
 * nothing in this class.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
	/// <summary>
	/// 赋值 ViewModel
	/// </summary>
	public class AssignmentAtomicOperation : AtomicOperationBase
	{
		/// <summary>
		/// Backing fields for the four option groups. The constructor fills _conventional, _output
		/// and _other, but never assigns _advanced, so Advanced returns null until a caller sets
		/// it.
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _conventional;

		private BindableCollection<AtomicOperationInfo> _advanced;

		private BindableCollection<AtomicOperationInfo> _output;

		private BindableCollection<AtomicOperationInfo> _other;

		/// <summary>
		/// The delay text and its three flags are plain stores. Nothing in this class parses Delay
		/// or sets DelayIsError, so these values change only when callers write the properties.
		/// </summary>
		private string _delay;

		private bool _isDelay;

		private bool _isShowDelay;

		private bool _delayIsError;

		#region override属性

		/// <summary>
		/// 类型
		/// </summary>
		public override ActionType ActionType => ActionType.Assignment;

		/// <summary>
		/// 名称
		/// </summary>
		public override string Name => LanguageUtil.GetValue(LanguageKey.Assignment);

		/// <summary>
		/// 提示
		/// </summary>
		public override string Tip => LanguageUtil.GetValue(LanguageKey.AssignmentTip);

		/// <summary>
		/// 教程网址
		/// </summary>
		public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

		/// <summary>
		/// 常规
		/// </summary>
		public override BindableCollection<AtomicOperationInfo> Conventional
		{
			get => _conventional;
			set
			{
				// Equals here is object.Equals on two collections, which compares references.
				// Assigning a different collection with the same rows still raises a change, while
				// reassigning the current instance, or null over null, does nothing.
				if (Equals(_conventional, value))
				{
					return;
				}
				_conventional = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 高级
		/// </summary>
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
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 输出
		/// </summary>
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
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 其他
		/// </summary>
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
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 延时
		/// </summary>
		public override string Delay
		{
			get => _delay;
			set
			{
				// The ordinal comparison treats two nulls as equal and is case-sensitive. Setting
				// "ab" again is skipped, but changing "ab" to "AB" raises a change.
				if (string.Equals(_delay, value, StringComparison.Ordinal))
				{
					return;
				}
				_delay = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 是否延时
		/// </summary>
		public override bool IsDelay
		{
			get => _isDelay;
			set
			{
				// The bool setters use the same guard: OnPropertyChanged runs only when the stored
				// value actually flips.
				if (_isDelay == value)
				{
					return;
				}
				_isDelay = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 是否显示延时
		/// </summary>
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
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 延时有错误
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
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// 多选输入（ComboBox 改变事件）
		/// </summary>
		public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 单行输入（输入框 值改变事件）
		/// </summary>
		/// <param name="item"></param>
		public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 单选（ComboBox 改变事件）
		/// </summary>
		public override void SingleSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 多选（ComboBox 改变事件）
		/// </summary>
		public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
		{
		}

		/// <summary>
		/// 按钮单击
		/// </summary>
		public override void ButtonCmd(AtomicOperationItemInfo item)
		{
		}

		/// <summary>
		/// 更新UI显示内容
		/// </summary>
		public override void UpdateUI()
		{
		}

		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public AssignmentAtomicOperation()
		{
			//多选输入
			_conventional = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// Each Id comes from LanguageKey.ToString(), so it is the enum member's name;
					// for example, the second item gets Id "Delimiter" with the localized
					// Delimiter text as its Label. This row's Type is ConditionalPass, although
					// its title and tip use SpecifiedContent.
					TemplateType = AtomicOperationType.CanMultipleInputSelect,
					Type = LanguageKey.ConditionalPass,
					Title = LanguageUtil.GetValue(LanguageKey.SpecifiedContent),
					Tip = LanguageUtil.GetValue(LanguageKey.SpecifiedContentTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo {Id = LanguageKey.NUMBER753_KeyBroad.ToString(), Label = LanguageUtil.GetValue(LanguageKey.ManualInput)},
						new AtomicOperationItemInfo {Id = LanguageKey.Delimiter.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Delimiter)},
						new AtomicOperationItemInfo {Id = LanguageKey.Other.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Other)},
					},
				},
				//开关
				new AtomicOperationInfo {TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.Sign, Title = LanguageUtil.GetValue(LanguageKey.Sign), Tip = LanguageUtil.GetValue(LanguageKey.SignTip)},
			};

			//单选
			_output = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// Both Output rows offer the same Clipboard and Other choices. Only this
					// DataSource row sets DefaultVariableType, to VariableValueType.List.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.DataSource,
					Title = LanguageUtil.GetValue(LanguageKey.DataSource),
					Tip = LanguageUtil.GetValue(LanguageKey.DataSourceTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo {Id = LanguageKey.Clipboard.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Clipboard)},
						new AtomicOperationItemInfo {Id = LanguageKey.Other.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Other)},
					},
					DefaultVariableType = VariableValueType.List,
				},
				new AtomicOperationInfo
				{
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.FormatPreset,
					Title = LanguageUtil.GetValue(LanguageKey.FormatPreset),
					Tip = LanguageUtil.GetValue(LanguageKey.FormatPresetTip),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo {Id = LanguageKey.Clipboard.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Clipboard)},
						new AtomicOperationItemInfo {Id = LanguageKey.Other.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Other)},
					},
				},
			};

			//输出赋值给变量
			_other = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The pool variable that receives the result.
					TemplateType = AtomicOperationType.SingleSelect,
					Type = LanguageKey.ConditionalSuccess,
					Title = LanguageUtil.GetValue(LanguageKey.AssignToVariable),
					Items = new BindableCollection<AtomicOperationItemInfo>
					{
						new AtomicOperationItemInfo {Id = LanguageKey.Variable.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Variable)},
					},
				},
			};

			// This is set through the property rather than the field, so it raises a change
			// notification, unlike the collection fields filled directly above. Delay and IsDelay
			// keep their defaults of null and false.
			IsShowDelay = true;
		}
	}
}
