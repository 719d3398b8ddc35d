/*
 * Converts in either direction between image bytes and Base64 text, as chosen by the conversion
 * input. ImageToBase64 reads the bytes input and writes the text to every content output.
 * Base64ToImage reads the content input and writes the decoded bytes to every bytes output. A
 * missing conversion or source input ends the step without writing outputs.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 图像与Base64转换
    /// </summary>
    public class ImageAndBase64ConvertAction : ActionBase
    {
        public override ActionType ActionType { get { return ActionType.ImageAndBase64Convert; } }
        public override void Excute()
        {
            var Theconversion = InputVariables.FirstOrDefault(x => object.Equals(x.Type, LanguageKey.conversion));
            // With no conversion input, no direction can be chosen, so nothing is converted.
            if(Theconversion == null)
            {
                return;
            }

            // The conversion value's text is parsed by enum name, so a name that matches neither
            // member makes Enum.Parse throw.
            if (object.Equals(Enums.ImageAndBase64ConvertType.ImageToBase64, (Enums.ImageAndBase64ConvertType)Enum.Parse(typeof(Enums.ImageAndBase64ConvertType), Theconversion.Value.ToString())))
            {
                var inputImage = InputVariables.FirstOrDefault(x => object.Equals(x.Type, LanguageKey.bytes));
                if (inputImage == null) {
                    return;
                }

                //转换
                string base64 = Convert.ToBase64String((byte[])inputImage.Value);
                foreach (var x in OutputVariables)
                {
                    if (object.Equals(x.Type, LanguageKey.content))
                    {
                        x.Value = base64;
                    }
                }
            }
            else if (object.Equals(Enums.ImageAndBase64ConvertType.Base64ToImage, (Enums.ImageAndBase64ConvertType)Enum.Parse(typeof(Enums.ImageAndBase64ConvertType), Theconversion.Value.ToString())))
            {
                var inputString = InputVariables.FirstOrDefault(x => object.Equals(x.Type, LanguageKey.content));
                if (inputString == null){
                    return;
                }
                //转换
                byte[] msg = Convert.FromBase64String(inputString.Value.ToString());
                foreach (var x in OutputVariables)
                {
                    if (object.Equals(x.Type, LanguageKey.bytes))
                    {
                        x.Value = msg;
                    }
                }
            }
        }
    }
}
