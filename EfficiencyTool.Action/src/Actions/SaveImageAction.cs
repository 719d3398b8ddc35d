/*
 * Writes the byte data from the ByteArray input to the file at the Path input, creating its folder
 * and any missing parent folders first and replacing any existing file, then puts the path into
 * each output of type Path.
 */
using System.IO;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    public class SaveImageAction : ActionBase
    {
        public override ActionType ActionType { get { return ActionType.SaveImage; } }

        public override void Excute()
        {
            //获取文件全路径
            var path = ExpressionUtil.GetValue(InputVariables, LanguageKey.Path, Id)?.ToString();

            // An empty or missing path ends the step without writing a file or setting outputs.
            if (string.IsNullOrEmpty(path)) return;


            var bytes = ExpressionUtil.GetValue(
                        InputVariables, LanguageKey.ByteArray, Id, VariableValueType.DynamicValue).ToByte();

            var dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllBytes(path, bytes);


            OutputVariables.ForEach(x =>
            {
                if (Equals(LanguageKey.Path, x.Type))
                {
                    x.Value = path;
                }
            });
        }
    }
}
