/*
 * Builds the editor model for the break action: it reports ActionType.Break, takes its name and
 * tip from localized strings, and exposes the same four option groups and delay settings as
 * AssignmentAtomicOperation. Only the Other group is filled, in the constructor, with a single row
 * titled AssignToVariable; Conventional, Advanced and Output stay null. Each setter stores the
 * value and calls OnPropertyChanged only when it differs from the current one. All change handlers
 * and UpdateUI have empty bodies.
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
	/// 中断动作 ViewModel
	/// </summary>
	public class BreakAtomicOperation : AtomicOperationBase
	{
		/// <summary>
		/// Of these four fields, only _other is assigned in this class; the others stay null until
		/// a caller sets the matching property.
		/// </summary>
		private BindableCollection<AtomicOperationInfo> _conventional;

		private BindableCollection<AtomicOperationInfo> _advanced;

		private BindableCollection<AtomicOperationInfo> _output;

		private BindableCollection<AtomicOperationInfo> _other;

		private string _delay;

		private bool _isDelay;

		private bool _isShowDelay;

		private bool _delayIsError;

		#region override属性

		/// <summary>
		/// 类型
		/// </summary>
		public override ActionType ActionType => ActionType.Break;

		/// <summary>
		/// 名称
		/// </summary>
		public override string Name => LanguageUtil.GetValue(LanguageKey.Break);

		/// <summary>
		/// 提示
		/// </summary>
		public override string Tip => LanguageUtil.GetValue(LanguageKey.BreakTip);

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
				// object.Equals compares the collections by reference, so a different collection
				// instance raises a change even when its rows match.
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
				// With ordinal comparison, null to null is skipped, and any change in letter case
				// counts as a change.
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
				// The bool setters skip OnPropertyChanged when the value is unchanged.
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
		public BreakAtomicOperation()
		{
			//输出赋值给变量
			_other = new BindableCollection<AtomicOperationInfo>
			{
				new AtomicOperationInfo
				{
					// The Assignment action fills this group with a single-select Variable choice,
					// but here it is a single-input row with no Items. Its Type and Title both use
					// the AssignToVariable key.
					TemplateType = AtomicOperationType.SingleInput,
					Type = LanguageKey.AssignToVariable,
					Title = LanguageUtil.GetValue(LanguageKey.AssignToVariable),
				},
			};

			// This is set through the property, so the change is announced. Delay stays null and
			// IsDelay stays false.
			IsShowDelay = true;
		}
	}
}
