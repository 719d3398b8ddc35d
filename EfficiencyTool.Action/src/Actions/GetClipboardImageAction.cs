/*
 * Obtains image bytes from the clipboard, first from a copied image and, failing that, from a
 * single copied file that loads as an image. The Result output is true only when non-empty bytes
 * were obtained, and the Image output receives the bytes or null. With logging on, each way of
 * failing throws its own message. With logging off, failures just leave Result false.
 */
using System;
using System.Drawing;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 获取剪贴板图片的功能
    /// </summary>
    public class GetClipboardImageAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GetClipboardImage;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string logical = "True";
            bool isLog = logical.Equals(InputVariables.FirstOrDefault(x => LanguageKey.EnableLog.Equals(x.Type))?.Value?.ToString());

            byte[] imgByte = ImageUtil.ImageToByte(ClipboardUtil.GetImage());

            if (imgByte==null||0.Equals(imgByte.Length))
            {
                // The file fallback is reached only when the clipboard held no usable image.
                var files = ClipboardUtil.GetFileDropList();
                if (files == null || 0.Equals(files.Count))
                {
                    if (isLog)
                    {
                        throw new Exception(LanguageKey.ClipboardHasNoImage.ToString());
                    }
                }
                else
                {
                    // When several files are copied, none of them is inspected; only a lone file
                    // is tried.
                    if (files.Count > 1)
                    {
                        if (isLog)
                        {
                            throw new Exception(LanguageKey.CopyOnlyAPictureFile.ToString());
                        }
                    }
                    else
                    {
                        try
                        {
                            // Any exception while loading, such as from a file that is not an
                            // image, is caught below and counts as failure.
                            imgByte = ImageUtil.ImageToByte(System.Drawing.Image.FromFile(files[0]));
                        }
                        catch
                        {
                            if (isLog)
                            {
                                throw new Exception(LanguageKey.TheFileIsNotAPicture.ToString());
                            }
                        }
                    }
                }
            }

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.Result:
                        output.Value = imgByte != null && 0 != imgByte.Length;
                        break;
                    case LanguageKey.Image:
                        output.Value = imgByte;
                        break;
                }
            }
        }
    }
}
