/*
 * Extends the WPF combo box with four additions: a bindable Item kept in step with SelectedItem,
 * an Icon read from the selected item through the property named by DisplayIconPath, an option to
 * undo selection changes made while the drop-down is closed, and extra margin reserved on one side
 * while IsError is set. Every selection change passes through OnSelectionChanged. That method
 * first updates Item, then either reverts the change or lets the base class raise the event and
 * refreshes the icon. The private item field carries the displaced item only within one such
 * revert, including the nested call the revert causes.
 */
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Helpers;
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EfficiencyTool.Control.Controls
{
    public class ComboBox : System.Windows.Controls.ComboBox
    {
        private long timestamp;
        /// <summary>
        /// Holds the item that a blocked selection change displaced. It is set and cleared within
        /// one OnSelectionChanged call, and while it is non-null the nested call caused by the
        /// revert does not overwrite it.
        /// </summary>
        private object item;
        /// <summary>
        /// Registers a property owned by this control. The metadata gets a change callback only
        /// when one is given, so passing null yields metadata with just the default value.
        /// </summary>
        private static DependencyProperty Register<T>(string key, T defaultValue, PropertyChangedCallback propertyChangedCallback = null)
        {
            if (propertyChangedCallback == null)
            {
                return DependencyProperty.Register(key, typeof(T), typeof(ComboBox), new PropertyMetadata(defaultValue));
            }
            else
            {
                return DependencyProperty.Register(key, typeof(T), typeof(ComboBox), new PropertyMetadata(defaultValue, propertyChangedCallback));
            }
        }

        public static readonly DependencyProperty DisplayIconPathProperty = Register<string>(nameof(DisplayIconPath), null, DisplayIconPathPropertyChanged);
        public string DisplayIconPath
        {
            get { return (string)GetValue(DisplayIconPathProperty); }
            set { SetValue(DisplayIconPathProperty, value); }
        }
        private static void DisplayIconPathPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            // Re-reads the icon from the current selection whenever the path name changes.
            comboBox.UpdateIcon();
        }
        public static readonly DependencyProperty IconProperty = Register<ImageSource>(nameof(Icon), null, null);
        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty ItemProperty = Register<object>(nameof(Item), null, ItemPropertyChanged);
        public object Item
        {
            get { return (object)GetValue(ItemProperty); }
            set { SetValue(ItemProperty, value); }
        }
        private static void ItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            // This is a reference comparison. When Item was set from OnSelectionChanged it already
            // equals SelectedItem, so no second assignment happens and the two properties cannot
            // loop.
            if (comboBox.SelectedItem != e.NewValue)
            {
                comboBox.SelectedItem = e.NewValue;
            }
        }
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {
                // Item follows the first newly selected item before the check below, so even a
                // change that gets blocked passes through Item briefly.
                Item = e.AddedItems[0];
            }
            // With scroll switching off and the list closed, the change is undone instead of
            // accepted.
            if (!IsCanScrollSwitch && !IsDropDownOpen)
            {
                // Only the outermost call records the displaced item. The revert below sets
                // SelectedItem again, which re-enters this method while item is still non-null.
                if (item == null && e.RemovedItems != null && e.RemovedItems.Count > 0)
                {
                    item = e.RemovedItems[0];
                }
                // Restoring Item also restores SelectedItem through ItemPropertyChanged. An item
                // whose JSON text contains "CreateVariable" is not restored, so the new selection
                // stays while the event is still suppressed.
                if (Item != item && item != null && !Common.Utils.JsonUtil.ObjectToJson(item).Contains("CreateVariable"))
                {
                    Item = item;
                }
                item = null;
                // Returns before the base call, so the SelectionChanged event is not raised and
                // the icon is not refreshed for a blocked change.
                e.Handled = true;
                return;
            }
            base.OnSelectionChanged(e);
            // The icon is refreshed only after an accepted change.
            UpdateIcon();
        }
        /// <summary>
        /// 更新图标
        /// </summary>
        private void UpdateIcon()
        {
            try
            {
                // Without a path or a selection, the current Icon is left as it is.
                if (string.IsNullOrEmpty(DisplayIconPath) || this.SelectedItem == null)
                {
                    return;
                }
                object value = null;
                try
                {
                    // Reflection reads the property named by DisplayIconPath. If the property is
                    // missing, GetProperty returns null, the call throws, and value stays null.
                    value = this.SelectedItem.GetType().GetProperty(DisplayIconPath).GetValue(this.SelectedItem);
                }
                catch { }
                if (value is ImageSource imageSource)
                {
                    Icon = imageSource;
                }
                else if (value is string iconName)
                {
                    // A string is first decoded as Base64 image bytes. If that fails it is loaded
                    // as an absolute URI, and a relative or invalid URI throws to the outer catch,
                    // leaving Icon unchanged.
                    try
                    {
                        Icon = Common.Utils.ImageUtil.BitmapToImageSource(Common.Utils.ImageUtil.ByteToBitmap(Convert.FromBase64String(iconName)));
                    }
                    catch
                    {
                        Icon = new BitmapImage(new Uri(iconName, UriKind.Absolute));
                    }
                }
                else if (Icon != null)
                {
                    // Any other value, including null, clears the icon.
                    Icon = null;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Defaults to true, so changes made while the list is closed are accepted unless this is
        /// set to false.
        /// </summary>
        public static readonly DependencyProperty IsCanScrollSwitchProperty = Register<bool>(nameof(IsCanScrollSwitch), true);
        /// <summary>
        /// 是否可以滚动切换值
        /// </summary>
        public bool IsCanScrollSwitch
        {
            get { return (bool)GetValue(IsCanScrollSwitchProperty); }
            set { SetValue(IsCanScrollSwitchProperty, value); }
        }

        public static readonly DependencyProperty IsSpaceProperty =
                DependencyProperty.Register(nameof(IsSpace), typeof(bool), typeof(ComboBox), new PropertyMetadata(false));
        /// <summary>
        /// 是否预留异常信息空间
        /// </summary>
        public bool IsSpace
        {
            get { return (bool)GetValue(IsSpaceProperty); }
            set { SetValue(IsSpaceProperty, value); }
        }

        public static readonly DependencyProperty SpaceSizeProperty =
            DependencyProperty.Register(nameof(SpaceSize), typeof(double), typeof(ComboBox), new PropertyMetadata(0D));
        /// <summary>
        /// 预留边距
        /// </summary>
        public double SpaceSize
        {
            get { return (double)GetValue(SpaceSizeProperty); }
            set { SetValue(SpaceSizeProperty, value); }
        }

        public static readonly DependencyProperty ErrorPositionProperty =
                DependencyProperty.Register(nameof(ErrorPosition), typeof(Position), typeof(ComboBox), new PropertyMetadata(Position.Bottom));
        /// <summary>
        /// 异常信息显示位置
        /// </summary>
        public Position ErrorPosition
        {
            get { return (Position)GetValue(ErrorPositionProperty); }
            set { SetValue(ErrorPositionProperty, value); }
        }

        public static readonly DependencyProperty IsErrorProperty =
                DependencyProperty.Register(nameof(IsError), typeof(bool), typeof(ComboBox), new PropertyMetadata(ValueBoxes.FalseBox, IsErrorPropertyChanged));
        /// <summary>
        /// 是否有错误信息
        /// </summary>
        public bool IsError
        {
            get { return (bool)GetValue(IsErrorProperty); }
            set { SetValue(IsErrorProperty, ValueBoxes.BooleanBox(value)); }
        }
        private static void IsErrorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            // Acts only on a real change, because UpdateMargin adds or subtracts each time it
            // runs; calling it twice with IsError true reserves the space twice.
            if ((bool)e.NewValue != (bool)e.OldValue)
            {
                comboBox.UpdateMargin();
            }
        }
        /// <summary>
        /// 显示异常的位置
        /// </summary>
        public void UpdateMargin()
        {
            // With IsSpace false nothing is added or removed, so IsSpace must not change while an
            // error is shown, or a later subtraction will have no matching addition.
            if (!IsSpace)
            {
                return;
            }
            // Example: with Margin.Bottom 4, SpaceSize 16 and ErrorPosition Bottom, setting
            // IsError gives 20 and clearing it gives 4 again. The subtraction uses the current
            // SpaceSize and ErrorPosition, so both must stay the same while the error is shown.
            if (this.IsError)
            {
                // Thickness is a struct, so the copy is edited and then assigned back as a whole.
                Thickness newMargin = this.Margin;
                if (Equals(Position.Left, this.ErrorPosition))
                {
                    newMargin.Left += this.SpaceSize;
                }
                else if (Equals(Position.Top, this.ErrorPosition))
                {
                    newMargin.Top += this.SpaceSize;
                }
                else if (Equals(Position.Right, this.ErrorPosition))
                {
                    newMargin.Right += this.SpaceSize;
                }
                else if (Equals(Position.Bottom, this.ErrorPosition))
                {
                    newMargin.Bottom += this.SpaceSize;
                }
                this.Margin = newMargin;
            }
            else
            {
                Thickness newMargin = this.Margin;
                if (Equals(Position.Left, this.ErrorPosition))
                {
                    newMargin.Left -= this.SpaceSize;
                }
                else if (Equals(Position.Top, this.ErrorPosition))
                {
                    newMargin.Top -= this.SpaceSize;
                }
                else if (Equals(Position.Right, this.ErrorPosition))
                {
                    newMargin.Right -= this.SpaceSize;
                }
                else if (Equals(Position.Bottom, this.ErrorPosition))
                {
                    newMargin.Bottom -= this.SpaceSize;
                }
                this.Margin = newMargin;
            }
        }
    }
}
