/*
 * Runs one image-editing step. It reads a mode and an input image (as bytes) from the step's input
 * variables, produces a new image byte array and writes the result and a success flag to the
 * output variables. Excute first settles the stop-on-failure flag, because every helper it calls
 * afterwards either throws or only marks failure depending on it. Most modes make a single
 * extension or ImageUtil call. NewImage instead reads a multi-line formula and replays each line
 * as a command on one ImageFactory. All failures go through Error, which shares the IsSuccess and
 * FailedStop state with the rest of the step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;

using ImageProcessor;
using ImageProcessor.Imaging;
using ImageProcessor.Imaging.Filters.EdgeDetection;
using ImageProcessor.Imaging.Filters.Photo;
using ImageProcessor.Imaging.Formats;
using ImageProcessor.Imaging.MetaData;

namespace EfficiencyTool.Action.Actions 
{
    /// <summary>
    /// Step whose kind is chosen by the ImageProcessDataMode input. Its state lives in two
    /// properties that are set during Excute: FailedStop, read from the StopIfFailed input, and
    /// IsSuccess, which only Error changes.
    /// </summary>
    public class ImageProcessingAction : ActionBase
    {
        public override ActionType ActionType => ActionType.ImageProcessingAction;

        /// <summary>
        /// Runs the selected mode once. Every mode stores its result in returnImage, and the loop
        /// at the end copies it to Output and copies IsSuccess to Status. A mode that fails, or
        /// that makes no image (Icon, unknown rotate codes, unknown modes), therefore leaves Output
        /// set to null.
        /// </summary>
        public override void Excute()
        {
            // Compares strings exactly, so a stored bool true (ToString gives "True") or the text
            // "True" turns stop mode on, while "true" or a missing StopIfFailed input leaves it
            // off. This must run before any GetValue or Error call, because they receive or read
            // FailedStop.
            FailedStop = object.Equals("True", InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.StopIfFailed, x.Type))?.Value?.ToString());

            // First throws if no ImageProcessDataMode input exists, so that input is required.
            // StopIfFailed is optional because it uses FirstOrDefault.
            var dataMode = InputVariables.First(x => object.Equals(LanguageKey.ImageProcessDataMode, x.Type)).Value.ToEnum<LanguageKey>();
            var image = ExpressionUtil.GetValue(InputVariables, LanguageKey.Image, Id, VariableValueType.Bytes, FailedStop).ToByte();

            // An empty image is treated like a missing one. Only NewImage may go on without one:
            // its formula can bring in an image with a Load command, and its factory starts empty
            // otherwise.
            if (image == null || object.Equals(0, image.Length))
            {
                if (dataMode != LanguageKey.NewImage)
                {
                    if (FailedStop)
                    {
                        // In stop mode a missing image aborts the step with an exception whose
                        // message is empty, instead of going through Error.
                        throw new Exception("");
                    }
                    else
                    {
                        // In non-stop mode the step records the failure in Status and returns, so
                        // Output keeps whatever value it already had.
                        Error();
                        // Only Status is written here. In this path Error cannot throw, because
                        // FailedStop is false.
                        foreach (var outPut in OutputVariables.Where(x => object.Equals(LanguageKey.Status, x.Type)))
                        {
                            outPut.Value = IsSuccess;
                        }

                        return;
                    }
                }
            }

            // The null default is what reaches Output for every branch that never assigns it. img
            // and size are scratch values shared by the Zoom and Resolution branches.
            byte[] returnImage = null;
            Bitmap img = null;
            Size size = new Size();

            switch (dataMode)
            {
                case LanguageKey.Grayscale:
                    returnImage = image.Brightness(MatrixFilters.GreyScale);
                    break;

                case LanguageKey.Invert:
                    returnImage = image.Brightness(MatrixFilters.Invert);
                    break;

                case LanguageKey.Zoom:
                    // The percentage is relative to the current size: 100 keeps it, 50 halves each
                    // side. A value that TryDouble cannot read comes back as the -1 passed in, and
                    // so lands in the error branch below.
                    var zoomValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.Percentage, Id, VariableValueType.Decimal, FailedStop).TryDouble(-1);

                    if (zoomValue < 1)
                    {
                        // Anything under 1 percent fails with the text looked up for OCR_GT, with
                        // XXX replaced by the value. For example -1 puts "-1" into the message. No
                        // image is produced.
                        Error(LanguageUtil.GetValue(LanguageKey.OCR_GT).Replace("XXX", zoomValue.ToString()));
                    }
                    else if (object.Equals(100d, zoomValue))
                    {
                        // Exactly 100 skips decoding and re-encoding and passes the same byte
                        // array through unchanged.
                        returnImage = image;
                    }
                    else
                    {
                        // The bitmap is decoded only to read its dimensions. It is disposed
                        // straight away, and the resize works from the original bytes.
                        img = image.ByteToBitmap();
                        // Each side is scaled by the percentage, and Convert.ToInt32 rounds half
                        // to even. For example 640x480 at 150 gives 960x720, and a 333-pixel width
                        // at 50 gives 166.5, which rounds to 166.
                        size = new Size(Convert.ToInt32(img.Width * zoomValue / 100), Convert.ToInt32(img.Height * zoomValue / 100));
                        img.Dispose();
                        returnImage = image.UpdateSize(size);
                    }

                    break;

                case LanguageKey.Resolution:
                    // Width comes from the Size input and height from the Height input. A value
                    // that is missing or cannot be read becomes -1 and so counts as "not given" in
                    // the checks below.
                    var width = ExpressionUtil.GetValue(InputVariables, LanguageKey.Size, Id, VariableValueType.Decimal, FailedStop).TryDouble(-1);
                    var heighth = ExpressionUtil.GetValue(InputVariables, LanguageKey.Height, Id, VariableValueType.Decimal, FailedStop).TryDouble(-1);
                    img = image.ByteToBitmap();

                    // Neither side given: the size stays the same, but the bytes still pass
                    // through UpdateSize.
                    if (width <= 0 && heighth <= 0)
                    {
                        size = new Size(img.Width, img.Height);
                    }
                    else if (width <= 0 && heighth > 0)
                    {
                        // Only height given: width follows the aspect ratio. For example 800x600
                        // with height 300 gives 800*300/600 = 400, so 400x300.
                        size = new Size(Convert.ToInt32(img.Width * heighth / img.Height), Convert.ToInt32(heighth));
                    }
                    else if (width > 0 && heighth <= 0)
                    {
                        // Only width given: height follows the aspect ratio. For example 800x600
                        // with width 200 gives 200x150.
                        size = new Size(width.TryInt(), Convert.ToInt32(img.Height * width / img.Width));
                    }
                    else
                    {
                        // Both given: the image is fitted inside a width-by-height box with its
                        // ratio kept. It is fitted to the height first, and then fitted to the
                        // width if it is still too wide. For example 800x600 in a 200x300 box
                        // first gives 400x300; since 400 > 200 the size becomes 200x150.
                        size = new Size(Convert.ToInt32(img.Width * heighth / img.Height), Convert.ToInt32(heighth));

                        if (size.Width > width)
                        {
                            size = new Size(Convert.ToInt32(width), Convert.ToInt32(img.Height * width / img.Width));
                        }
                    }

                    // The bitmap was only needed for its dimensions, so it is released before the
                    // resize re-reads the original bytes.
                    img.Dispose();

                    returnImage = image.UpdateSize(size);
                    break;

                case LanguageKey.Copy:
                    returnImage = image.Copy();
                    break;

                case LanguageKey.RotateFlip:
                    // Codes 0–7 and 99 are recognised. 0 passes the input through unchanged. 1–3
                    // rotate by 90, 180 or 270 degrees. 6 only flips. 4, 5 and 7 rotate first and
                    // then call Flip with true. 99 defers to ImageUtil.AutoRotate. Any other code
                    // matches no case, sets no image and does not mark failure, so Output ends up
                    // null.
                    var rotateType = ExpressionUtil.GetValue(InputVariables, LanguageKey.RotateFlipType, Id, VariableValueType.Integer, FailedStop).TryInt();

                    switch (rotateType)
                    {
                        case 0:
                            returnImage = image;
                            break;

                        case 1:
                            returnImage = ImageUtil.Rotate(image, 90f);
                            break;

                        case 2:
                            returnImage = ImageUtil.Rotate(image, 180f);
                            break;

                        case 3:
                            returnImage = ImageUtil.Rotate(image, 270f);
                            break;

                        case 4:
                            returnImage = ImageUtil.Flip(ImageUtil.Rotate(image, 180f), true);
                            break;

                        case 5:
                            returnImage = ImageUtil.Flip(ImageUtil.Rotate(image, 270f), true);
                            break;

                        case 6:
                            returnImage = ImageUtil.Flip(image, true);
                            break;

                        case 7:
                            returnImage = ImageUtil.Flip(ImageUtil.Rotate(image, 90f), true);
                            break;

                        case 99:
                            returnImage = ImageUtil.AutoRotate(image);
                            break;

                        default:
                            break;
                    }

                    break;

                case LanguageKey.NewImage:
                    // The raw formula text goes through GetExpression before parsing, so any
                    // expression handling happens before the text is split into commands.
                    var formula = InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.Formula, x.Type))?.Value?.ToString();
                    formula = ExpressionUtil.GetExpression(Id, formula, FailedStop);

                    // Both the stream and the factory are disposed when the block exits, including
                    // when Error throws in stop mode.
                    using (var ms = new System.IO.MemoryStream())
                    using (ImageFactory factory = new ImageFactory(preserveExifData: false))
                    {
                        if (image != null && image.Length > 0)
                        {
                            factory.Load(image);
                        }

                        // Commands are separated only by "\r\n", and blank lines are dropped.
                        // Lines separated by a bare "\n" stay joined as one command.
                        var actionsList = formula.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                        for (int index = 0; index < actionsList.Length; index++)
                        {
                            var action = actionsList[index];

                            // Stops at the first command after one that failed in non-stop mode.
                            // Commands already applied stay applied, and the partly edited image
                            // is still saved below. In stop mode Error has already thrown.
                            if (!IsSuccess)
                            {
                                break;
                            }

                            // A line of more than two characters that starts with "//" is a
                            // comment. A line that is exactly "//" reaches the switch as operation
                            // "//", matches no case and is ignored as well.
                            if (action.Length > 2 && object.Equals("//", action.Substring(0, 2)))
                            {
                                continue;
                            }

                            // Each line has the form Name:argument. For example "Brightness:20"
                            // gives ["Brightness", "20"]. Most commands read only actions[1].
                            // Load, Overlay and Save rejoin everything after the name, so their
                            // values may contain ':'.
                            var actions = action.ToEnSymbol().Split(':');
                            var operation = actions.First();

                            switch (operation)
                            {
                                case "Alpha":
                                    factory.Alpha(actions[1].TryInt());
                                    break;

                                case "AutoRotate":
                                    factory.AutoRotate();
                                    break;

                                case "BackgroundColor":
                                    factory.BackgroundColor(actions[1].ToColor());
                                    break;

                                case "BitDepth":
                                    factory.BitDepth(actions[1].TryInt());
                                    break;

                                case "Brightness":
                                    factory.Brightness(actions[1].TryInt());
                                    break;

                                case "Constrain":

                                    // Expects "width,height". For example "800,600" constrains the
                                    // image to 800x600.
                                    var constrains = actions[1].Split(',');

                                    if (object.Equals(2, constrains.Length) && int.TryParse(constrains.First(), out var constrainSize1) && int.TryParse(constrains.Last(), out var constrainSize2))
                                    {
                                        factory.Constrain(new Size(constrainSize1, constrainSize2));
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Contrast":
                                    factory.Contrast(actions[1].TryInt());
                                    break;

                                case "Crop":

                                    // Expects "left,top,width,height". For example "10,20,300,200"
                                    // keeps a 300x200 area whose top-left corner is at (10,20).
                                    var crops = actions[1].Split(',');

                                    if (crops.Length != 4)
                                    {
                                        Error();
                                    }
                                    else if (int.TryParse(crops[0], out var cropLeft) && int.TryParse(crops[1], out var cropTop) && int.TryParse(crops[2], out var cropSize1) && int.TryParse(crops[3], out var cropSize2))
                                    {
                                        factory.Crop(new Rectangle(cropLeft, cropTop, cropSize1, cropSize2));
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "DetectEdges":
                                    // Expects "filterIndex;greyscale". The index chooses from
                                    // EdgeFilters: for example "8;true" runs SobelEdgeFilter with
                                    // greyscale set.
                                    var detectEdgesActions = actions[1].Split(';');

                                    if (detectEdgesActions.Length != 2)
                                    {
                                        Error();
                                    }

                                    if (int.TryParse(detectEdgesActions.First(), out var detectEdgeskey) && bool.TryParse(detectEdgesActions.Last(), out var isGreyscale))
                                    {
                                        factory.DetectEdges(EdgeFilters[detectEdgeskey], isGreyscale);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "EntropyCrop":

                                    // The threshold must fit a byte, 0–255. For example "300"
                                    // fails the parse and reports an error.
                                    if (byte.TryParse(actions[1], out var entropyCrop))
                                    {
                                        factory.EntropyCrop(entropyCrop);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Filter":

                                    // The number chooses from Filters: for example "Filter:9"
                                    // applies the Sepia matrix.
                                    if (int.TryParse(actions[1], out var filterKey))
                                    {
                                        factory.Filter(Filters[filterKey]);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Flip":

                                    if (bool.TryParse(actions[1], out var isFlip))
                                    {
                                        factory.Flip(isFlip);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Format":
                                    // Keys are matched case-sensitively against the lowercase
                                    // names in Formats. "png" is accepted, but "PNG" is reported
                                    // as an error.
                                    if (Formats.ContainsKey(actions[1]))
                                    {
                                        factory.Format(Formats[actions[1]]);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Gamma":

                                    if (float.TryParse(actions[1], out var gammaValue))
                                    {
                                        factory.Gamma(gammaValue);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "GaussianBlur":

                                    if (int.TryParse(actions[1], out var gaussianValue))
                                    {
                                        factory.GaussianBlur(gaussianValue);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "GaussianSharpen":

                                    if (int.TryParse(actions[1], out var gaussian2Value))
                                    {
                                        factory.GaussianSharpen(gaussian2Value);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Hue":

                                    // Accepts either "degrees" or "degrees;bool". The one-part
                                    // form calls the single-argument Hue overload, and the
                                    // two-part form passes the flag as well.
                                    var hues = actions[1].Split(';');

                                    if (object.Equals(1, hues.Length))
                                    {
                                        if (int.TryParse(hues.First(), out var hueRotation))
                                        {
                                            factory.Hue(hueRotation);
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else if (object.Equals(2, hues.Length))
                                    {
                                        if (int.TryParse(hues.First(), out var hue2Rotation) && bool.TryParse(hues.Last(), out var isRotateImage))
                                        {
                                            factory.Hue(hue2Rotation, isRotateImage);
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Load":
                                    // Rejoining restores colons that the first split removed. For
                                    // example "Load:C:\a.png" splits into ["Load", "C", "\a.png"]
                                    // and becomes "C:\a.png" again. The loaded bytes replace the
                                    // current image. loadImg is declared in this case but shares
                                    // the switch block's scope, so Mask and Overlay assign and
                                    // reuse it.
                                    var loadImg = actions.SubList(1).Join(":").ToByte();

                                    if (loadImg == null || object.Equals(0, loadImg.Length))
                                    {
                                        Error();
                                        // This break, like those in the Mask case, leaves only the
                                        // command switch, and the loop moves on to the next
                                        // formula line.
                                        break;
                                    }
                                    else
                                    {
                                        factory.Load(loadImg);
                                    }

                                    break;

                                case "Mask":

                                    // Argument is "image" or "image;x,y". With the point form the
                                    // mask is applied once, at the position.
                                    var masks = actions[1].Split(';');

                                    if (object.Equals(1, masks.Length) || object.Equals(2, masks.Length))
                                    {
                                        // Unlike Load and Overlay, Mask reads only actions[1], so
                                        // a mask value is cut at its first ':'.
                                        loadImg = masks.First().ToByte();

                                        if (loadImg == null || object.Equals(0, loadImg.Length))
                                        {
                                            Error();
                                            break;
                                        }
                                        else if (object.Equals(1, masks.Length))
                                        {
                                            factory.Mask(loadImg.ByteToImage());
                                        }

                                        if (!object.Equals(2, masks.Length))
                                        {
                                            break;
                                        }

                                        // This point is reached only with a usable mask image.
                                        var maskPoints = masks[1].Split(',');

                                        if (object.Equals(2, maskPoints.Length))
                                        {
                                            if (int.TryParse(maskPoints[0], out var maskX) && int.TryParse(maskPoints[1], out var maskY))
                                            {
                                                factory.Mask(loadImg.ByteToImage(), new Point(maskX, maskY));
                                            }
                                            else
                                            {
                                                Error();
                                            }
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Overlay":

                                    // Expects "image;x,y;w,h;opacity", where everything after the
                                    // image is optional. For example "logo;10,20;100,50;80" places
                                    // the layer at (10,20), sizes it 100x50 and sets opacity 80.
                                    // Parts that are left out keep the ImageLayer defaults.
                                    var overlayInfo = new ImageLayer();

                                    // The command's whole tail is rejoined first, so an image
                                    // value containing ':' survives before the ';' split.
                                    var layerInfos = actions.SubList(1).Join(":").Split(';');

                                    if (layerInfos.Length > 0)
                                    {
                                        loadImg = layerInfos.First().ToByte();

                                        if (loadImg == null || object.Equals(0, loadImg.Length))
                                        {
                                            Error();
                                        }
                                        else
                                        {
                                            overlayInfo.Image = loadImg.ByteToImage();
                                        }
                                    }

                                    // An empty position part, as in "logo;;100,50", is skipped
                                    // rather than reported, so the size can be given without a
                                    // position.
                                    if (layerInfos.Length > 1 && !string.IsNullOrEmpty(layerInfos[1]))
                                    {
                                        var positions = layerInfos[1].Split(',');
                                        if (object.Equals(2, positions.Length))
                                        {
                                            if (int.TryParse(positions[0], out var overlayPositionX) && int.TryParse(positions[1], out var overlayPositionY))
                                            {
                                                overlayInfo.Position = new Point(overlayPositionX, overlayPositionY);
                                            }
                                            else
                                            {
                                                Error();
                                            }
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }

                                    if (layerInfos.Length > 2 && !string.IsNullOrEmpty(layerInfos[2]))
                                    {
                                        var sizes = layerInfos[2].Split(',');
                                        if (object.Equals(2, sizes.Length))
                                        {
                                            if (int.TryParse(sizes[0], out var overlaySize1X) && int.TryParse(sizes[1], out var overlaySize1Y))
                                            {
                                                overlayInfo.Size = new Size(overlaySize1X, overlaySize1Y);
                                            }
                                            else
                                            {
                                                Error();
                                            }
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }

                                    // Unlike position and size, an empty opacity part is not
                                    // skipped. It fails the int parse and reports an error.
                                    if (layerInfos.Length > 3)
                                    {
                                        if (int.TryParse(layerInfos[3], out var layerOpacity))
                                        {
                                            overlayInfo.Opacity = layerOpacity;
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }

                                    factory.Overlay(overlayInfo);
                                    break;

                                case "Pixelate":
                                    if (int.TryParse(actions[1], out var pixelateSize))
                                    {
                                        factory.Pixelate(pixelateSize);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Quality":
                                    if (int.TryParse(actions[1], out var quality))
                                    {
                                        factory.Quality(quality);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "ReplaceColor":
                                    var colors = actions[1].Split(';');

                                    // Expects "targetColor;replacementColor;fuzziness". The try
                                    // block turns any exception from ToColor, Convert.ToInt32 or
                                    // the factory call into Error. In stop mode that exception is
                                    // rethrown from inside the catch.
                                    if (object.Equals(3, colors.Length))
                                    {
                                        try
                                        {
                                            factory.ReplaceColor(colors[0].ToColor(), colors[1].ToColor(), Convert.ToInt32(colors[2]));
                                        }
                                        catch
                                        {
                                            Error();
                                        }
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Reset":
                                    factory.Reset();
                                    break;

                                case "Resize":
                                    var resizes = actions[1].Split(',');

                                    // Expects "width,height" and resizes to exactly that size.
                                    // ResizeEx takes a mode and an anchor as well.
                                    if (object.Equals(2, resizes.Length) && int.TryParse(resizes.First(), out var resize1) && int.TryParse(resizes.Last(), out var resize2))
                                    {
                                        factory.Resize(new Size(resize1, resize2));
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "ResizeEx":
                                    // Expects "w,h;mode;anchor;compand". For example
                                    // "400,300;Pad;Center;false" is converted with ToEnum into
                                    // ResizeMode and AnchorPosition. Only the size and the compand
                                    // flag are checked here.
                                    var resizeExs = actions[1].Split(';');

                                    if (object.Equals(4, resizeExs.Length))
                                    {
                                        var resizeSize = resizeExs[0].Split(',');

                                        if (object.Equals(2, resizeSize.Length) && int.TryParse(resizeSize.First(), out var resizeSize1) && int.TryParse(resizeSize.Last(), out var resizeSize2) && bool.TryParse(resizeExs[3], out var resizeCompand))
                                        {
                                            factory.Resize(new ResizeLayer(new Size(resizeSize1, resizeSize2), resizeExs[1].ToEnum<ResizeMode>(), resizeExs[2].ToEnum<AnchorPosition>(), resizeCompand));
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Resolution":

                                    var resolution = actions[1].Split(',');

                                    // Expects "horizontal,vertical" and always uses inch as the
                                    // unit. For example "300,300" sets 300 by 300 per inch.
                                    if (object.Equals(2, resolution.Length) && int.TryParse(resolution.First(), out var resolution1) && int.TryParse(resolution.Last(), out var resolution2))
                                    {
                                        factory.Resolution(resolution1, resolution2, PropertyTagResolutionUnit.Inch);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Rotate":

                                    if (float.TryParse(actions[1], out var rotateAngle))
                                    {
                                        factory.Rotate(rotateAngle);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "RoundedCorners":
                                    // Accepts either a radius alone, which is passed to the radius
                                    // overload, or a radius followed by four booleans. In the
                                    // five-part form they are handed in that order to
                                    // RoundedCornerLayer. Any other number of parts is reported as
                                    // an error.
                                    var roundeds = actions[1].Split(';');

                                    if (object.Equals(1, roundeds.Length))
                                    {
                                        if (int.TryParse(roundeds[0], out var roundeRadius))
                                        {
                                            factory.RoundedCorners(roundeRadius);
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else if (object.Equals(5, roundeds.Length))
                                    {
                                        if (int.TryParse(roundeds[0], out var roundeRadius2) && bool.TryParse(roundeds[1], out var roundeTopLeft) && bool.TryParse(roundeds[2], out var roundeTopRight) && bool.TryParse(roundeds[3], out var roundeBottomRight) && bool.TryParse(roundeds[4], out var roundeBottomLeft))
                                        {
                                            factory.RoundedCorners(new RoundedCornerLayer(roundeRadius2, roundeTopLeft, roundeTopRight, roundeBottomRight, roundeBottomLeft));
                                        }
                                        else
                                        {
                                            Error();
                                        }
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Saturation":

                                    if (int.TryParse(actions[1], out var saturationPercentage))
                                    {
                                        factory.Saturation(saturationPercentage);
                                    }
                                    else
                                    {
                                        Error();
                                    }

                                    break;

                                case "Save":
                                    // Writes the image as it is at this point to the rejoined
                                    // path, so "Save:C:\out.png" keeps its drive colon. Later
                                    // commands keep working on the same factory, and the final
                                    // stream save below still happens.
                                    factory.Save(actions.SubList(1).Join(":"));
                                    break;

                                case "Tint":
                                    factory.Tint(actions[1].ToColor());
                                    break;

                                case "Vignette":

                                    // "Vignette:" with an empty argument uses the default
                                    // vignette. Any other argument is read as a colour.
                                    if (string.IsNullOrEmpty(actions[1]))
                                    {
                                        factory.Vignette();
                                    }
                                    else
                                    {
                                        factory.Vignette(actions[1].ToColor());
                                    }

                                    break;

                                case "Watermark":
                                    // Fields are separated by ';' and their meaning depends on
                                    // their position: 0 font family, 1 size, 2 colour, 3 style, 4
                                    // opacity, 5 "x,y", 6 drop shadow, 7 vertical, 8
                                    // right-to-left, 9 text. For example
                                    // "Arial;24;;Bold;;10,10;;;;Hello" sets family, size, style
                                    // text Bold, position (10,10) and text "Hello".
                                    var watermarkInfo = new TextLayer();

                                    var watermarks = actions[1].Split(';');

                                    for (int wmIndex = 0; wmIndex < watermarks.Length; wmIndex++)
                                    {
                                        // Stops reading fields after a failed one in non-stop
                                        // mode. The layer built so far is still applied below.
                                        if (!IsSuccess)
                                        {
                                            break;
                                        }

                                        var watermark = watermarks[wmIndex];

                                        // Empty fields are how a caller skips a setting and keeps
                                        // the TextLayer default.
                                        if (string.IsNullOrEmpty(watermark))
                                        {
                                            continue;
                                        }

                                        switch (wmIndex)
                                        {
                                            case 0:
                                                watermarkInfo.FontFamily = new FontFamily(watermark);
                                                break;

                                            case 1:
                                                if (int.TryParse(watermark, out var watermarkFontSize))
                                                {
                                                    watermarkInfo.FontSize = watermarkFontSize;
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 2:
                                                watermarkInfo.FontColor = watermark.ToColor();
                                                break;

                                            case 3:
                                                watermarkInfo.Style = watermark.ToEnum<FontStyle>();
                                                break;

                                            case 4:
                                                if (int.TryParse(watermark, out var watermarkOpacity))
                                                {
                                                    watermarkInfo.Opacity = watermarkOpacity;
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 5:
                                                var watermarkPosition = watermark.Split(',');
                                                if (object.Equals(2, watermarkPosition.Length))
                                                {
                                                    if (int.TryParse(watermarkPosition[0], out var watermarkPositionX) && int.TryParse(watermarkPosition[1], out var watermarkPositionY))
                                                    {
                                                        watermarkInfo.Position = new Point(watermarkPositionX, watermarkPositionY);
                                                    }
                                                    else
                                                    {
                                                        Error();
                                                    }
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 6:
                                                if (bool.TryParse(watermark, out var watermarkDropShadow))
                                                {
                                                    watermarkInfo.DropShadow = watermarkDropShadow;
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 7:
                                                if (bool.TryParse(watermark, out var watermarkVertical))
                                                {
                                                    watermarkInfo.Vertical = watermarkVertical;
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 8:
                                                if (bool.TryParse(watermark, out var watermarkRightToLeft))
                                                {
                                                    watermarkInfo.RightToLeft = watermarkRightToLeft;
                                                }
                                                else
                                                {
                                                    Error();
                                                }

                                                break;

                                            case 9:
                                                watermarkInfo.Text = watermark;
                                                break;

                                            // Pieces past index 9 are ignored. Because the
                                            // argument was split on ';' and read only from
                                            // actions[1], the watermark text is cut at its first
                                            // ';' or ':'.
                                            default:
                                                break;
                                        }
                                    }

                                    factory.Watermark(watermarkInfo);
                                    break;

                                default:
                                    // Unknown command names are ignored without reporting an
                                    // error.
                                    break;
                            }
                        }

                        // Encodes the final image into memory in the factory's current format,
                        // which an earlier Format command may have changed. The bytes become this
                        // mode's output.
                        factory.Save(ms);
                        returnImage = ms.ToArray();
                    }

                    break;

                case LanguageKey.Icon:
                    // The icon is written through SaveIco using the Path and FileName inputs.
                    // returnImage stays null, so Output receives null while Status reflects
                    // IsSuccess.
                    var savePath = ExpressionUtil.GetValue(InputVariables, LanguageKey._Path, Id, VariableValueType.String, FailedStop)?.ToString();
                    var iconFileName = ExpressionUtil.GetValue(InputVariables, LanguageKey.FileName, Id, VariableValueType.String, FailedStop)?.ToString();
                    image.SaveIco(iconFileName, savePath);
                    break;

                case LanguageKey.SuperPosition:
                    using (var ms = new System.IO.MemoryStream())
                    using (ImageFactory factory = new ImageFactory(preserveExifData: false))
                    {
                        // The Layer input supplies the image that is drawn on top of the input
                        // image.
                        var overlay = ExpressionUtil.GetValue(InputVariables, LanguageKey.Layer, Id, VariableValueType.Bytes, FailedStop).ToByte();
                        var point = ExpressionUtil.GetValue(InputVariables, LanguageKey.CursorPositionEx, Id, VariableValueType.String, FailedStop)?.ToString();

                        // CursorPositionEx must be "x,y" or "x,y,w,h". For example "10,20,50,50"
                        // places the layer at (10,20) and sizes it 50x50. Any other form is
                        // reported as an error.
                        var points = point.Split(',');

                        var overlayInfo = new ImageLayer
                        {
                            Image = overlay.ByteToImage()
                        };

                        if (object.Equals(2, points.Length) && int.TryParse(points[0], out var overlayPositionX) && int.TryParse(points[1], out var overlayPositionY))
                        {
                            overlayInfo.Position = new Point(overlayPositionX, overlayPositionY);
                        }
                        else if (object.Equals(4, points.Length) && int.TryParse(points[0], out var overlayPositionX2) && int.TryParse(points[1], out var overlayPositionY2) && int.TryParse(points[2], out var overlayPositionX3) && int.TryParse(points[3], out var overlayPositionY3))
                        {
                            overlayInfo.Position = new Point(overlayPositionX2, overlayPositionY2);
                            overlayInfo.Size = new Size(overlayPositionX3, overlayPositionY3);
                        }
                        else
                        {
                            Error();
                        }

                        // In non-stop mode a bad position ends the mode here. The break leaves the
                        // mode switch, the using blocks dispose, and the output loop then writes a
                        // false Status and a null Output.
                        if (!IsSuccess)
                        {
                            break;
                        }

                        // The input image is loaded, the layer is drawn onto it and the result is
                        // encoded into memory in one chain.
                        factory.Load(image).Overlay(overlayInfo).Save(ms);
                        returnImage = ms.ToArray();
                    }

                    break;

                default:
                    break;
            }

            // Only Status and Output are written. Other output variables keep their values.
            foreach (var outPut in OutputVariables)
            {
                switch (outPut.Type)
                {
                    case LanguageKey.Status:
                        outPut.Value = IsSuccess;
                        break;

                    case LanguageKey.Output:
                        outPut.Value = returnImage;
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Each read builds a new dictionary with new filter objects. Keys 0–8 are the indexes that
        /// "DetectEdges" accepts.
        /// </summary>
        private Dictionary<int, IEdgeFilter> EdgeFilters => new Dictionary<int, IEdgeFilter>
        {
            [0] = new KayyaliEdgeFilter(),
            [1] = new KirschEdgeFilter(),
            [2] = new Laplacian3X3EdgeFilter(),
            [3] = new Laplacian5X5EdgeFilter(),
            [4] = new LaplacianOfGaussianEdgeFilter(),
            [5] = new PrewittEdgeFilter(),
            [6] = new RobertsCrossEdgeFilter(),
            [7] = new ScharrEdgeFilter(),
            [8] = new SobelEdgeFilter(),
        };

        /// <summary>
        /// Keys 0–9 are the indexes that "Filter" accepts. For example 3 is GreyScale and 9 is
        /// Sepia.
        /// </summary>
        private Dictionary<int, IMatrixFilter> Filters => new Dictionary<int, IMatrixFilter>
        {
            [0] = MatrixFilters.BlackWhite,
            [1] = MatrixFilters.Comic,
            [2] = MatrixFilters.Gotham,
            [3] = MatrixFilters.GreyScale,
            [4] = MatrixFilters.HiSatch,
            [5] = MatrixFilters.Invert,
            [6] = MatrixFilters.Lomograph,
            [7] = MatrixFilters.LoSatch,
            [8] = MatrixFilters.Polaroid,
            [9] = MatrixFilters.Sepia
        };

        /// <summary>
        /// Keys are lowercase and case-sensitive. "jpeg" and "jpg" both map to JpegFormat.
        /// </summary>
        private Dictionary<string, ISupportedImageFormat> Formats => new Dictionary<string, ISupportedImageFormat>
        {
            ["bmp"] = new BitmapFormat(),
            ["jpeg"] = new JpegFormat(),
            ["jpg"] = new JpegFormat(),
            ["gif"] = new GifFormat(),
            ["png"] = new PngFormat(),
            ["tiff"] = new TiffFormat(),
        };

        /// <summary>
        /// The single failure path for the step. In stop mode it throws with the given message,
        /// which is empty by default. Otherwise it clears IsSuccess and returns, so the caller
        /// carries on and Status later reports the failure.
        /// </summary>
        private void Error(string msg = "")
        {
            if (FailedStop)
            {
                throw new Exception(msg);
            }

            IsSuccess = false;
        }

        /// <summary>
        /// Set once at the start of Excute from the StopIfFailed input. Error reads it, and so does
        /// every GetValue call, which receives it as an argument.
        /// </summary>
        private bool FailedStop { get; set; }

        /// <summary>
        /// Starts true, and only Error ever sets it, always to false. So once one check fails, the
        /// step stays failed for the rest of Excute.
        /// </summary>
        bool IsSuccess { get; set; } = true;
    }
}
