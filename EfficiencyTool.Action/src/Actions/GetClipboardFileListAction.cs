/*
 * Reads the file drop list currently on the clipboard and publishes it as a list of paths. It also
 * sets a Result flag that is true when at least one path was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using Microsoft.VisualBasic;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 获取剪贴板的文件列表
    /// </summary>
    public class GetClipboardFileListAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GetClipboardFileList;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string logical = "True";
            bool isLog = logical.Equals(InputVariables.FirstOrDefault(x => LanguageKey.EnableLog.Equals(x.Type))?.Value?.ToString());

            // Cast turns the clipboard's path collection into a List of strings that the File
            // output holds.
            List<string> fileList = ClipboardUtil.GetFileDropList().Cast<string>().ToList();

            if (0.Equals(fileList.Count) && isLog)
            {
                // With logging on, an empty clipboard list raises an exception without a message.
                // With logging off, Result is simply false and File gets the empty list.
                throw new Exception();
            }

            foreach (var output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.Result:
                        output.Value = fileList.Count > 0;
                        break;
                    case LanguageKey.File:
                        output.Value = fileList;
                        break;
                }
            }
        }
    }
}
