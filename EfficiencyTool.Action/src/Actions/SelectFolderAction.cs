/*
 * Lets the user pick a folder and writes the path and a success flag to the output variables. With
 * the no-open-dialog flag set, a selection window first offers the folders the system reports as
 * open, plus a localized Other entry. The choice, or the start folder for Other, becomes the
 * starting point of FileUtil.OpenFolder. Otherwise OpenFolder starts at the start folder directly.
 */
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Action.Bases;
using Microsoft.WindowsAPICodePack.Shell;

namespace EfficiencyTool.Action.Actions
{
    public class SelectFolderAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SelectFolderAction;

        public override void Excute()
        {
            // Matches only when the value's text is exactly "True": a bool true or the string
            // "True" qualify, while "true" or 1 do not.
            var isScript = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Variable_IsScript)?.Value?.ToString() == "True";

            var isNotShowOpenDialog = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Variable_IsNotShowOpenDialog)?.Value?.ToString() == "True";


            var defaultFolder = ExpressionUtil.GetValue(InputVariables, LanguageKey.SelectFolderAction_StartFolder, Id, failedStop: isScript)?.ToString();

            var title = ExpressionUtil.GetValue(InputVariables, LanguageKey.SelectFolderAction_Title, Id, failedStop: isScript)?.ToString();



            string selectFolder = null;

            if (isNotShowOpenDialog)
            {
                var openDirs = FileUtil.GetSystemOpenedFolderPathList();

                var otherStr = LanguageUtil.GetValue(LanguageKey.Other);
                // Appended last, because the check below compares the pick against this same
                // localized string to fall back to the start folder.
                openDirs.Add(otherStr);
                var dto = new UserSelectionModel()
                {
                    Title = title,
                    Option = openDirs
                };

                bool? result = null;

                var userSelectionViewModel = new UserSelectionViewModel(dto);
                // Send runs the dialog synchronously on the UI thread, so result is already set
                // when it is checked below.
                Stylet.Execute.Dispatcher.Send(() =>
                {
                    result = ViewModelBase.WindowManger.ShowDialog(userSelectionViewModel);
                });
                // A script stops here unless the window was confirmed, while interactive runs
                // carry on.
                if (result.GetValueOrDefault() != true && isScript)
                {
                    throw new Exception("");
                }

                if (userSelectionViewModel.UserSelection.OptionValue != otherStr)
                {
                    selectFolder = FileUtil.OpenFolder(userSelectionViewModel.UserSelection.OptionValue, title);
                }
                else
                {
                    selectFolder = FileUtil.OpenFolder(defaultFolder, title);
                }
            }
            else
            {
                selectFolder = FileUtil.OpenFolder(defaultFolder, title);
            }


            foreach (var v in OutputVariables)
            {
                switch (v.Type)
                {
                    // Success means OpenFolder returned a non-empty path.
                    case LanguageKey.IsSuccess: v.Value = !string.IsNullOrEmpty(selectFolder); break;
                    case LanguageKey.FilePath: v.Value = selectFolder; break;
                }
            }


        }
    }
}
