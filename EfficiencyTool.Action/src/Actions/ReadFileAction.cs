/*
 * Reads a file named by an input expression, either as text in a chosen encoding or as raw bytes,
 * and writes the content and a success flag into the output variables. Every failure, including a
 * missing file, ends in one catch. With the exception switch on, the failure is rethrown with only
 * its message. Otherwise the success flag is set to false.
 */
using System;
using System.IO;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Utils;

namespace EfficiencyTool.Action.Actions {
    public class ReadFileAction : ActionBase {
        public override ActionType ActionType => ActionType.读取文件;

        public override void Excute() {
            // This is read before the try so the catch can use it. Only the exact string "True"
            // turns it on, and a missing switch counts as off.
            var isThrowException = "True".Equals(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.处理异常)?.Value?.ToString());
            try {
                string? path = ExpressionUtil.GetValue(InputVariables, LanguageKey.文件路径, Id)?.ToString();
                // A missing file is turned into an exception here so it takes the same path as
                // read errors below.
                if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path)) {
                    throw new Exception(LanguageUtil.GetValue(LanguageKey.Action_ReadFile_FileNotExist));
                }
                var type = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.读取方式).Value.ToEnum<LanguageKey>();
                switch (type) {
                    case LanguageKey.文本:
                        var encoding = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.编码).Value.ToString().ToEncoding();
                        var content = File.ReadAllText(path, encoding);
                        foreach (var item in OutputVariables) {
                            switch (item.Type) {
                                case LanguageKey.是否成功:
                                    item.Value = true;
                                    break;
                                case LanguageKey.文本内容:
                                    item.Value = content;
                                    break;
                            }
                        }
                        break;
                    case LanguageKey.二进制:
                        // The bytes are stored as the array itself and are not converted to text.
                        var bytes = File.ReadAllBytes(path);
                        foreach (var item in OutputVariables) {
                            switch (item.Type) {
                                case LanguageKey.是否成功:
                                    item.Value = true;
                                    break;
                                case LanguageKey.字节:
                                    item.Value = bytes;
                                    break;
                            }
                        }
                        break;
                }
            } catch (Exception ex) {
                if (isThrowException) {
                    throw new Exception(ex.Message);
                }
                // On failure only the success flag is touched. Content outputs keep whatever they
                // held before.
                foreach (var item in OutputVariables) {
                    switch (item.Type) {
                        case LanguageKey.是否成功:
                            item.Value = false;
                            break;
                    }
                }
            }
        }
    }
}
