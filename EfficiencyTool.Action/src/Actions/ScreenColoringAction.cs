/*
 * Obtains one colour by the mode named in the ShowControl input and writes it, in many formats, to
 * the outputs. The colour is read from the Color input, taken from a pixel of a ScreenshotView
 * bitmap at the Coordinate input, or picked by the user in a ScreenshotView dialog. The views are
 * built through the Stylet dispatcher so they run on the UI thread while this method waits. The
 * ControlType flag decides whether a missing colour throws and is passed on to each input read.
 * The colour string is then parsed once and each output is filled according to its Type.
 */
using System.Drawing;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Controls;
using EfficiencyTool.Control.Windows;

namespace EfficiencyTool.Action.Actions
{
    public class ScreenColoringAction : ActionBase
    {
        public override ActionType ActionType
        {
            get { return ActionType.ScreenColoring; }
        }


        public override void Excute()
        {

            string color = null;
            string[] coordinate = null;
            double value = 0, s = 0, b = 0;

            var isShow = "True";

            var controltype = InputVariables.FirstOrDefault(x => LanguageKey.ControlType.Equals(x.Type))?.Value?.ToString();

            // Matches only the exact string "True"; a missing ControlType, "true" or any other
            // text gives false.
            var ishow = object.Equals(isShow, controltype);
            // First throws when there is no ShowControl input; a mode other than the three below
            // leaves color null.
            var controlShowType = InputVariables.First(x => LanguageKey.ShowControl.Equals((x.Type))).Value.ToEnum<LanguageKey>();


            switch (controlShowType)
            {
                case LanguageKey.ObtainColor:

                    color = ExpressionUtil.GetValue(InputVariables, LanguageKey.Color, Id, default(VariableValueType), ishow)?.ToString();

                    break;

                case LanguageKey.BarColoring:
                    coordinate = ExpressionUtil.GetValue(InputVariables, LanguageKey.Coordinate, Id, default(VariableValueType), ishow)?.ToString().Split(',');

                    // When ishow is false, a missing or malformed coordinate leaves color empty
                    // and skips the dispatcher call below.
                    if (coordinate == null||coordinate.Length!=2)
                    {
                        if (ishow)
                        {
                            // With the flag set, a bad coordinate fails the step with an empty
                            // message.
                            throw new System.Exception("");
                        }
                        break;
                    }
                    //打来色条调制器

                    Stylet.Execute.Dispatcher.Send(() =>
                    {
                        // The view is constructed but not shown; its Bmp is sampled at the two
                        // parts of the coordinate, so "120,45" reads the pixel at x 120, y 45, and
                        // that pixel becomes a hex string.
                        var colorView = new ScreenshotView(ScreenshotType.BarColoring, false, null);
                        color = colorView.Bmp.GetPixel(coordinate.First().TryInt(), coordinate[1].TryInt()).HexConverter();
                    });



                    break;

                case LanguageKey.ScreenshotColoring:
                    Stylet.Execute.Dispatcher.Send(() =>
                    {
                        var colorView = new ScreenshotView(ScreenshotType.BarColoring, false, null);
                        // ShowDialog blocks until the user closes the view, after which its Color
                        // property holds the picked colour.
                        colorView.ShowDialog();


                        color = colorView.Color;

                    });
                    break;
            }

            // Only with the flag set does an empty colour stop the step here.
            if (string.IsNullOrEmpty(color)&&ishow)
            {
                throw new System.Exception("");
            }


            var canmap = ColorUtil.ToColor(color);

            // Outputs whose Type matches none of the cases keep their value.
            foreach (var varibleinfp in OutputVariables)
            {
                switch (varibleinfp.Type)
                {
                    case LanguageKey.ARGB:
                        // The format is read again for every ARGB output, so several such outputs
                        // all get the same format.
                        var argb = ExpressionUtil.GetValue(InputVariables, LanguageKey.ColorFormat, Id, default(VariableValueType), ishow).ToEnum<LanguageKey>();
                        switch (argb)
                        {
                            case LanguageKey.CMYKHex:
                                varibleinfp.Value = canmap.ToCMYK();
                                break;

                            case LanguageKey.HexActual:
                                varibleinfp.Value = ColorUtil.ToHexRGB(canmap);
                                break;

                            case LanguageKey.HexSystem:
                                varibleinfp.Value = ColorUtil.ToHexARGB(canmap);
                                break;

                            case LanguageKey.CSSRGBWithTransparen:
                                // Alpha is scaled to 0–1 without rounding, so A 128 prints as
                                // 0.50196…; all doubles in these strings use the current culture's
                                // number format.
                                varibleinfp.Value = $"rgba({canmap.R},{canmap.G},{canmap.B},{canmap.A/255.0})";
                                break;

                            case LanguageKey.CSSRGB:
                                varibleinfp.Value = $"rgb({ColorUtil.ToRGB(canmap)})";
                                break;

                            case LanguageKey.RGBHex:
                                varibleinfp.Value = ColorUtil.ToRGB(canmap);
                                break;

                            case LanguageKey.RGBAHex:
                                varibleinfp.Value = ColorUtil.ToRGBA(canmap);
                                break;

                            case LanguageKey.ARGBHex:
                                varibleinfp.Value = ColorUtil.ToARGB(canmap);;
                                break;

                            case LanguageKey.UnityFloatRGBA:
                                // Channels become 0–1 floats with an f suffix, e.g. red 255 gives
                                // 1f; only alpha is rounded, to seven places.
                                varibleinfp.Value = $"{canmap.R / 255.0}f,{canmap.G / 255.0}f,{canmap.B / 255.0}f,{System.Math.Round(canmap.A / 255.0, 7)}f";
                                break;

                            case LanguageKey.UnityFloatRGBAHex:
                                varibleinfp.Value = $"red:{canmap.R / 255.0},green:{canmap.G / 255.0},blue:{canmap.B / 255.0},alpha:{canmap.A / 255.0}";
                                break;

                            case LanguageKey.CSSHSLHex:
                                // Hue is in degrees, and saturation and brightness are scaled to
                                // percent; pure red #FF0000 gives hsl(0,100%,50%), since
                                // GetBrightness is the HSL lightness (max+min)/2.
                                varibleinfp.Value = $"hsl({(canmap.GetHue())},{((canmap.GetSaturation() * 100))}%,{((canmap.GetBrightness() * 100))}%)";
                                break;

                            case LanguageKey.HSLHexWithTransparency:
                                // Same as above, with saturation and lightness rounded to two
                                // places and alpha appended as a 0–1 fraction rounded to seven.
                                varibleinfp.Value = $"hsl({canmap.GetHue()},{System.Math.Round((canmap.GetSaturation() * 100), 2)}%,{System.Math.Round((canmap.GetBrightness() * 100), 2)}%,{System.Math.Round(canmap.A / 255.0, 7)})";

                                break;

                            case LanguageKey.Others:
                                varibleinfp.Value = ColorUtil.ToHSV(canmap);
                                break;
                        }
                        break;

                    case LanguageKey.Alpha:
                        varibleinfp.Value = canmap.A.TryInt();
                        break;

                    case LanguageKey.Red:
                        varibleinfp.Value = canmap.R.TryInt();
                        break;

                    case LanguageKey.Green:
                        varibleinfp.Value = canmap.G.TryInt();
                        break;

                    case LanguageKey.Blue:
                        varibleinfp.Value = canmap.B.TryInt();
                        break;

                    case LanguageKey.HueSaturationValue:
                        // ColorToHSV fills the shared value, s and b locals by reference; this
                        // output takes s, and the HSVBrightness output takes b.
                        ColorUtil.ColorToHSV(canmap, ref value, ref s, ref b);
                        varibleinfp.Value = s;
                        break;

                    case LanguageKey.HSVBrightness:
                        ColorUtil.ColorToHSV(canmap, ref value, ref s, ref b);
                        varibleinfp.Value = b;
                        break;

                    case LanguageKey.Brignhness:
                        // GetBrightness is the HSL lightness (max+min)/2, e.g. 0.5 for pure red.
                        varibleinfp.Value = canmap.GetBrightness();
                        break;

                    case LanguageKey.Saturation:
                        varibleinfp.Value = canmap.GetSaturation();
                        break;

                    case LanguageKey.Hues:
                        varibleinfp.Value = canmap.GetHue();
                        break;

                }
            }
        }
    }
}
