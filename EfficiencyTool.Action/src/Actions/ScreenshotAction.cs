/*
 * Captures a screen image for one workflow step and publishes it through the step's output
 * variables. The method reads the error switch and an optional delay, then picks a capture mode.
 * Every mode except background-window capture builds a ScreenshotView on the UI thread through the
 * Stylet dispatcher. That view either lets the user pick a region or has a rectangle cut from its
 * bitmap. Most modes also record the captured area as a "left,top,right,bottom" string. Failures
 * are rethrown only when the switch input is "True"; otherwise the step ends quietly or writes
 * whatever was captured.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Structs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.Windows;
using Stylet;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Screen = System.Windows.Forms.Screen;

namespace EfficiencyTool.Action.Actions
{
    public class ScreenshotAction : ActionBase
    {
        public override ActionType ActionType => ActionType.Screenshot;

        public override void Excute()
        {
            var quickMode = "True";
            // isThrowException is true only when the Switch input's value prints exactly as
            // "True"; a missing input or any other text makes errors silent throughout this
            // method.
            var isThrowException = quickMode.Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Switch)?.Value?.ToString());
            // The delay is resolved without throwing, and only a positive result causes a wait.
            var delay = ExpressionUtil.GetValue(InputVariables, LanguageKey.Delay, Id, VariableValueType.Basics, false).TryInt();
            if (delay > 0)
                Thread.Sleep(delay);// 避免截取弹层
            // With no ScreenshotModel input, interactive region selection is used.
            var inputModel = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.ScreenshotModel)?.Value?.ToString() ?? ScreenshotType.SelectRegion.ToString();
            byte[] image = null;
            string screenshotArea = null;
            try
            {
                ScreenshotView screenshot = null;
                // Cases match on enum member names, so the input must equal a ScreenshotType name
                // exactly; an unmatched name captures nothing and leads to the missing-image
                // handling below.
                switch (inputModel)
                {
                    case nameof(ScreenshotType.SelectRegion):
                        // Send is the synchronous Stylet dispatch, so the modal dialog finishes
                        // and image and screenshotArea are assigned before execution continues
                        // past the switch.
                        Execute.Dispatcher.Send(() =>
                        {
                            screenshot = new ScreenshotView(ScreenshotType.SelectRegion);
                            screenshot.ShowDialog();
                            image = screenshot.Image;
                            screenshotArea = $"{screenshot.ScreenshotArea.Left},{screenshot.ScreenshotArea.Top},{screenshot.ScreenshotArea.Right},{screenshot.ScreenshotArea.Bottom}";
                        });
                        break;

                    case nameof(ScreenshotType.AllScreens):
                        Execute.Dispatcher.Send(() =>
                        {
                            screenshot = new ScreenshotView(ScreenshotType.SelectRegion);
                            // The view's whole bitmap is taken without cropping, and the area
                            // comes from the view's position and size, e.g. Left -1920, Top 0,
                            // Width 3840, Height 1080 gives "-1920,0,1920,1080".
                            image = screenshot.Bmp.ToByte(false);
                            screenshotArea = $"{screenshot.Left},{screenshot.Top},{(screenshot.Width + screenshot.Left)},{(screenshot.Height + screenshot.Top)}";
                        });
                        break;

                    case nameof(ScreenshotType.HomeScreen):
                        Execute.Dispatcher.Send(() =>
                        {
                            screenshot = new ScreenshotView(ScreenshotType.SelectRegion);
                            // Primary-screen bounds are shifted into the view's coordinates by
                            // subtracting the view's origin: a primary screen at X 0 with the view
                            // at Left -1920 gives an X offset of 1920; UpdateDpi then adjusts the
                            // rectangle before cutting.
                            var int32Rect = screenshot.GetInt32Rect(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height, Screen.PrimaryScreen.Bounds.X - screenshot.Left, Screen.PrimaryScreen.Bounds.Y - screenshot.Top);
                            int32Rect = screenshot.UpdateDpi(int32Rect);
                            image = screenshot.bit.CutImage(int32Rect).ToByte();
                            // The reported area uses the adjusted rectangle, so it is in the
                            // view's coordinate space rather than raw screen coordinates.
                            screenshotArea = $"{int32Rect.X},{int32Rect.Y},{(int32Rect.X + int32Rect.Width)},{(int32Rect.Y + int32Rect.Height)}";
                        });
                        break;

                    case nameof(ScreenshotType.FixedArea):
                        // The area text comes from input and is echoed to output after ToEnSymbol;
                        // it needs at least four comma-separated parts, or indexing s[3] throws,
                        // which the catch below handles.
                        screenshotArea = ExpressionUtil.GetValue(InputVariables, LanguageKey.ScreenshotArea, Id, VariableValueType.Basics, isThrowException).ToString().ToEnSymbol();
                        var s = screenshotArea.Split(',');
                        // Each part is parsed by TryInt into a WindowRect whose Width, Height,
                        // Left and Top then position the cut, offset by the view's origin as in
                        // the primary-screen case.
                        var windowRect = new WindowRect(s[0].TryInt(), s[1].TryInt(), s[2].TryInt(), s[3].TryInt());
                        Execute.Dispatcher.Send(() =>
                        {
                            screenshot = new ScreenshotView(ScreenshotType.SelectRegion);
                            var int32Rect = screenshot.GetInt32Rect(windowRect.Width, windowRect.Height, windowRect.Left - screenshot.Left, windowRect.Top - screenshot.Top);
                            int32Rect = screenshot.UpdateDpi(int32Rect);
                            image = screenshot.bit.CutImage(int32Rect).ToByte();
                        });
                        break;

                    case nameof(ScreenshotType.WindowScreenVisibleContent):
                        // A zero or unresolved handle falls back to the current foreground window.
                        IntPtr hwnd = new IntPtr(ExpressionUtil.GetValue(InputVariables, LanguageKey.WindowHandle, Id, VariableValueType.Handle, isThrowException).TryInt());
                        if (hwnd == IntPtr.Zero)
                            hwnd = User32.GetForegroundWindow();
                        var rect = new WindowRect();
                        // An invisible window skips capture and leaves image null, so the
                        // missing-image check below decides whether to throw.
                        if (!User32.IsVisible(hwnd))
                            break;

                        User32.GetWindowRect(hwnd, ref rect);//top有一定误差
                        screenshotArea = $"{rect.Left},{rect.Top},{rect.Right},{rect.Bottom}";
                        Execute.Dispatcher.Send(() =>
                        {
                            screenshot = new ScreenshotView(ScreenshotType.SelectRegion);
                            var int32Rect = screenshot.GetInt32Rect(rect.Width, rect.Height, rect.Left - screenshot.Left, rect.Top - screenshot.Top);
                            int32Rect = screenshot.UpdateDpi(int32Rect);
                            image = screenshot.bit.CutImage(int32Rect).ToByte();
                        });
                        break;

                    case nameof(ScreenshotType.WindowSupportBackgroundDisplay):
                        hwnd = new IntPtr(ExpressionUtil.GetValue(InputVariables, LanguageKey.WindowHandle, Id, VariableValueType.Handle, isThrowException).TryInt());
                        if (hwnd == IntPtr.Zero)
                            hwnd = User32.GetForegroundWindow();
                        // This mode captures straight from the window handle without a
                        // ScreenshotView, so it needs no UI-thread dispatch; the area is read from
                        // the window rectangle afterwards.
                        image = User32.GetShotCutImage(hwnd).ToByte(true);
                        rect = new WindowRect();
                        User32.GetWindowRect(hwnd, ref rect);//top有一定误差
                        screenshotArea = $"{rect.Left},{rect.Top},{rect.Right},{rect.Bottom}";
                        break;
                }
            }
            catch
            {
                // Capture errors are swallowed unless the switch is on; image then stays null and
                // is handled next.
                if (isThrowException)
                    throw;
            }
            if (image == null)
            {
                if (isThrowException)
                    throw new Exception(LanguageUtil.GetValue(LanguageKey.LackControlImage));
                // With the switch off, a missing image ends the step without setting any outputs.
                return;
            }
            try
            {
                if (InputVariables.FirstOrDefault(x => x.Type == LanguageKey.CopyToClipboard).Value.TryBool() && image != null)
                    image.ByteToImage().SetImage(6, 50);
                foreach (var item in OutputVariables)
                {
                    switch (item.Type)
                    {
                        case LanguageKey.Result:
                            // The earlier return guarantees image is non-null here, so Result is
                            // set to true.
                            item.Value = image != null;
                            break;

                        case LanguageKey.OutImage:
                            // Expression-type outputs get the raw bytes; the Base64 round trip
                            // yields a new array with the same content.
                            if (Equals(VariableValueType.Expression, item.ValueType))
                                item.Value = Convert.FromBase64String(Convert.ToBase64String(image));
                            else if (Equals(VariableValueType.Basics, item.ValueType))
                            {
                                var folderPath = GlobalConstant.OCRFilePath;
                                if (!Directory.Exists(folderPath))
                                    Directory.CreateDirectory(folderPath);
                                // File names have one-second resolution, so two captures within
                                // the same second write the same path and the later one replaces
                                // the earlier.
                                folderPath += $"\\{DateTime.Now.ToString("yyyyMMddHHmmss")}.png";
                                File.WriteAllBytes(folderPath, image);
                                item.Value = folderPath;
                            }
                            break;

                        case LanguageKey.ScreenshotArea:
                            // For FixedArea this echoes the area text taken from input.
                            item.Value = screenshotArea;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Output errors follow the same switch rule as capture errors.
                if (isThrowException)
                    throw;
            }
        }
    }
}
