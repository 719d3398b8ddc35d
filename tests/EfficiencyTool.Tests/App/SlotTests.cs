using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Linq;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.ViewModels.Windows;
using GongSolutions.Wpf.DragDrop;
using WindowsInput;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using Xunit;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// The panel's slots: running, the context menu, drag and drop, pages.
    /// </summary>
    public class SlotTests
    {
        /// <summary>
        /// Each test starts on a fresh panel, so slots and rows written by another test don't carry
        /// over.
        /// </summary>
        public SlotTests()
        {
            AppSession.NewPanel();
        }

        private static MainWindowViewModel Main => AppSession.Main;

        [Fact]
        public void AnExtraContextMenuLineRunsTheActionWithTheLineAsActionMenu()
        {
            var slot = AppSession.Slot(1, 0);
            var file = Path.Combine(TestEnvironment.NewFolder(), "menu.txt");
            AppSession.Fill(slot, "Write", ActionCategory.Contextual, AppSession.WriteFile(file, null, "actionMenu"));
            var helper = new ActionInfoSqliteHelper();
            // Each AttachMenu line becomes a menu item. The text before '|' is its header and the
            // text after it reaches the action as actionMenu. A line starting with "////" is not
            // shown.
            helper.UpdateStateAccessInfo(slot.Id, new StateAccessInfo { AttachMenu = "Open here|Notepad\r\n////hidden" });
            // The state goes into the cache first. Only this write-back puts it in the row that
            // RefreshAction rereads.
            helper.UpdateCacheToSQLite(slot.Id);
            Main.RefreshAction(slot.Id);

            // Opening the menu is what builds slot.ContextMenus, so the lookup below needs it
            // first.
            Main.ContextMenuOpeningCmd(slot);
            Assert.DoesNotContain(slot.ContextMenus, x => x.Header == "////hidden");
            Main.ActionMenuCmd(slot.ContextMenus.Single(x => x.Header == "Open here"));

            // The action runs apart from this call, so the file is polled for rather than read at
            // once.
            Assert.True(AppSession.WaitFor(() => File.Exists(file) && File.ReadAllText(file) == "Notepad"));
        }

        [Fact]
        public void CopyPastesACopyAndCutPastesAMove()
        {
            var source = AppSession.Slot(1, 0);
            AppSession.Fill(source, "Source", ActionCategory.Base, AppSession.WriteFile("x", "y"));
            var copy = AppSession.Slot(1, 1);
            var moved = AppSession.Slot(1, 2);
            var helper = new ActionInfoSqliteHelper();

            Main.CopyCmd(source);
            Main.PasteCmd(copy);
            Assert.Equal("Source", copy.Title);
            // The copy holds the same steps as the source, not just the same title.
            Assert.Equal(helper.GetActionById(source.Id).Json, helper.GetActionById(copy.Id).Json);

            // ShearCmd is the cut. After the paste, the source keeps its row but loses its Json
            // and title, and the panel's selected ActionInfo is cleared.
            Main.ShearCmd(source);
            Main.PasteCmd(moved);
            Assert.Equal("Source", helper.GetActionById(moved.Id).Title);
            Assert.Null(helper.GetActionById(source.Id).Json);
            Assert.Null(source.Title);
            Assert.Null(Main.Main.ActionInfo);
        }

        [Fact]
        public void DeleteEmptiesTheSlotOnlyWhenTheUserSaysYes()
        {
            var slot = AppSession.Slot(1, 0);
            AppSession.Fill(slot, "Doomed", ActionCategory.Base, AppSession.WriteFile("x", "y"));
            var helper = new ActionInfoSqliteHelper();

            // With No, DeleteCmd leaves the row as it was.
            AppSession.WindowManager.Answer = MessageBoxResult.No;
            Main.DeleteCmd(slot);
            Assert.Equal("Doomed", helper.GetActionById(slot.Id).Title);

            AppSession.WindowManager.Answer = MessageBoxResult.Yes;
            Main.DeleteCmd(slot);
            Assert.Null(slot.Title);
            Assert.Null(helper.GetActionById(slot.Id).Json);
            // Put back to No so a later test's dialog is never confirmed by this one.
            AppSession.WindowManager.Answer = MessageBoxResult.No;
        }

        [Fact]
        public void TheHotkeyDialogSavesTheHotkeyWhichRunsTheActionAndF8Aborts()
        {
            var slot = AppSession.Slot(1, 0);
            var file = Path.Combine(TestEnvironment.NewFolder(), "hotkey.txt");
            AppSession.Fill(slot, "Keyed", ActionCategory.Base, AppSession.WriteFile(file, "by key"));
            // The callback plays the user: it types F9, saves and closes the dialog as confirmed.
            AppSession.WindowManager.Dialog = vm =>
            {
                var dialog = (SetActionHotkeyViewModel)vm;
                dialog.ActionHotKey = "F9";
                dialog.SaveCmd();
                return true;
            };

            Main.ActionMenuCmd(new Models.Windows.MainActionContextMenuInfo { Id = slot.Id, Command = nameof(Main.SetActionHotkeyCmd) });

            Assert.Equal("F9", new ActionInfoSqliteHelper().GetActionById(slot.Id).Hotkey);
            var keyboard = (KeyboardEventSource)GlobalVariable.Keyboard;
            // A key down bound to an action is not passed on, so Feed returns false.
            Assert.False(keyboard.Feed(KeyCode.F9, true));
            keyboard.Feed(KeyCode.F9, false);
            Assert.True(AppSession.WaitFor(() => File.Exists(file) && File.ReadAllText(file) == "by key"));

            // F8 raises the abort flag. It is cleared after the check so later runs in the process
            // aren't aborted.
            keyboard.Feed(KeyCode.F8, true);
            keyboard.Feed(KeyCode.F8, false);
            Assert.True(EfficiencyTool.Action.Models.Variables.GlobalVariable.IsClickF8);
            EfficiencyTool.Action.Models.Variables.GlobalVariable.IsClickF8 = false;
        }

        [Fact]
        public void AReturnStepEndsTheRunWithoutAnError()
        {
            var slot = AppSession.Slot(1, 4);
            var file = Path.Combine(TestEnvironment.NewFolder(), "returned.txt");
            var stop = new ActionList { ActionType = ActionType.返回 };
            stop.InputVariables.Add(new VariableInfo { Type = LanguageKey.返回说明, ValueType = VariableValueType.String, Value = "" });
            AppSession.Fill(slot, "Returns", ActionCategory.Base, AppSession.WriteFile(file, "before"), stop);

            Main.ExcuteActionCmd(slot);

            // The step before the return still runs.
            Assert.True(AppSession.WaitFor(() => File.Exists(file)));
            // The action-error toast comes with the error in the log: none comes.
            Assert.False(AppSession.WaitFor(() => AppSession.Log().Contains("ReturnAction"), 2));
        }

        [Fact]
        public void AStepThatStopsOnFailureEndsTheRunWithTheActionError()
        {
            var slot = AppSession.Slot(1, 4);
            // The parent folder doesn't exist, so the write fails.
            var write = AppSession.WriteFile(Path.Combine(TestEnvironment.NewFolder(), "missing", "x.txt"), "text");
            // FailedStop true makes this failure end the whole run instead of moving on.
            write.InputVariables.Add(new VariableInfo { Type = LanguageKey.FailedStop, ValueType = VariableValueType.Boolean, Value = true });
            AppSession.Fill(slot, "Fails", ActionCategory.Base, write);
            // Only log text written after this point counts, so errors left by earlier tests can't
            // pass the check.
            var before = AppSession.Log().Length;

            Main.ExcuteActionCmd(slot);

            // The action-error toast comes with the error, logged where the run ends.
            Assert.True(AppSession.WaitFor(() => AppSession.Log().Substring(before).Contains("ExcuteActionImpl")));
        }

        [Fact]
        public void EscapeHidesTheOpenPanel()
        {
            // Shown first, so the assertion proves Escape hid it.
            Main.Main.IsShow = true;
            var keyboard = (KeyboardEventSource)GlobalVariable.Keyboard;
            keyboard.Feed(KeyCode.Escape, true);
            keyboard.Feed(KeyCode.Escape, false);
            Assert.False(Main.Main.IsShow);
        }

        [Fact]
        public void EachBasicTypeMadeFromTheMenuSavesARowThatRunsAndReopensWithItsValues()
        {
            var program = Path.Combine(TestEnvironment.NewFolder(), "tool.sh");
            var document = Path.Combine(TestEnvironment.NewFolder(), "notes.txt");
            var folder = TestEnvironment.NewFolder();
            var url = "https://basic.example/" + Guid.NewGuid().ToString("N");
            File.WriteAllText(program, "");
            File.WriteAllText(document, "");
            // A console of the test's own stands first on the path and writes down what it is given.
            var bin = TestEnvironment.NewFolder();
            var given = Path.Combine(bin, "given.txt");
            // The script appends its arguments to given.txt. The command case looks there for "/c
            // echo ran". Running it needs a shell and chmod.
            File.WriteAllText(Path.Combine(bin, "cmd.exe"), "#!/bin/sh\necho \"$@\" >> '" + given + "'\n");
            Process.Start("chmod", "+x \"" + Path.Combine(bin, "cmd.exe") + "\"").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            // Put first so this console is found before any other on the path.
            Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + path);
            // The system's input, which the simulated keys reach: typed characters come as Packet.
            var typed = "";
            Simulate.Target = new KeyboardEventSource { Enabled = true };
            // Typed characters carry the character in ScanCode. Any other key is written as its
            // name in brackets.
            Simulate.Target.KeyDown += (s, e) => typed += e.Data.Key == KeyCode.Packet
                ? ((char)((GlobalKeyboardEventSourceCallbackData)e.RawData).Data.ScanCode).ToString() : $"[{e.Data.Key}]";
            var keyDialogs = 0;
            AppSession.WindowManager.Dialog = vm =>
            {
                if (vm is SelectApplicationViewModel apps)
                {
                    apps.Application = new SelectApplicationInfo { Name = "Tool", Path = program };
                    return true;
                }
                var keys = ((SimulateKeysViewModel)vm).SimulateKeys;
                // The first keys dialog adds the hotkey and the second adds the text, giving
                // "HotKey Control＋C,Text ok".
                keys.ActionType = keyDialogs++ == 0 ? SimulateKeysType.HotKey : SimulateKeysType.Text;
                keys.HotKey = "Control＋C";
                keys.Text = "ok";
                ((SimulateKeysViewModel)vm).SaveCmd();
                return true;
            };
            // The OS opens no program, file, folder or browser here: the failure names the path read.
            var cases = new (string Command, ActionType Type, Action<CreateBasicActionViewModel> Fill, Func<CreateBasicActionModel, string> Value, string Expected, Func<bool> Ran)[]
            {
                (nameof(Main.RunProgramCmd), ActionType.Application, d => { }, m => m.ApplicationPath, program, () => AppSession.Log().Contains(program)),
                (nameof(Main.CreateBaseActionCmd), ActionType.Web, d => d.CreateBasicAction.Url = url, m => m.Url, url, () => AppSession.Log().Contains(url)),
                (nameof(Main.CreateBaseActionCmd), ActionType.File, d => d.CreateBasicAction.FilePath = document, m => m.FilePath, document, () => AppSession.Log().Contains(document)),
                (nameof(Main.CreateBaseActionCmd), ActionType.Folder, d => d.CreateBasicAction.FolderPath = folder, m => m.FolderPath, folder, () => AppSession.Log().Contains(folder)),
                (nameof(Main.CreateBaseActionCmd), ActionType.SendText, d => d.CreateBasicAction.SendText = "hi there", m => m.SendText, "hi there", () => typed == "hi there"),
                (nameof(Main.SimulateKeysCmd), ActionType.SimulateKeys, d => { AppSession.WaitFor(() => d.CreateBasicAction.InputOrders.Count == 1); d.AddKeyboardInputCmd(); },
                    m => string.Join(",", m.InputOrders.Select(x => x.Type + " " + x.Content)), "HotKey Control＋C,Text ok", () => typed == "hi there[Control][C]ok"),
                (nameof(Main.RunCmd), ActionType.Plugin, d => d.CreateBasicAction.Cmd = "echo ran", m => m.Cmd + m.IsShowCmdWindow, "echo ranFalse", () => File.Exists(given) && File.ReadAllText(given).Contains("/c echo ran")),
            };
            // PATH and Simulate.Target belong to the whole process, so they are put back even when
            // a case fails.
            try
            {
                for (var i = 0; i < cases.Length; i++)
                {
                    var (command, type, fill, value, expected, ran) = cases[i];
                    // Each case gets its own slot on page 2, so no case overwrites another.
                    var slot = AppSession.Slot(2, i);
                    Main.ContextMenuOpeningCmd(slot);
                    Main.ActionMenuCmd(slot.ContextMenus.Single(x => x.Command == command));
                    var dialog = (CreateBasicActionViewModel)AppSession.WindowManager.Shown.Last();
                    // The type list shows the menu's type or takes the user's choice.
                    dialog.CreateBasicAction.ActionType = type;
                    dialog.ActionTypeChangedCmd();
                    fill(dialog);
                    // The dialog fills some values after the type change, so they are waited for.
                    // The type names the failing case.
                    Assert.True(AppSession.WaitFor(() => value(dialog.CreateBasicAction) == expected), type.ToString());
                    dialog.CreateBasicAction.Title = type.ToString();
                    dialog.SaveCmd();

                    Main.ExcuteActionCmd(slot);
                    Assert.True(AppSession.WaitFor(ran), type.ToString());
                    Main.EditCmd(slot);
                    var reopened = (CreateBasicActionViewModel)AppSession.WindowManager.Shown.Last();
                    Assert.Equal(type, reopened.CreateBasicAction.ActionType);
                    Assert.Equal(expected, value(reopened.CreateBasicAction));
                    // Saved again unchanged, the row keeps its step.
                    var json = new ActionInfoSqliteHelper().GetActionById(slot.Id).Json;
                    reopened.SaveCmd();
                    Assert.Equal(json, new ActionInfoSqliteHelper().GetActionById(slot.Id).Json);
                }
            }
            finally
            {
                Simulate.Target = null;
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void ABasicDialogRefusedForAnEmptyPathSavesOnceThePathIsTyped()
        {
            var slot = AppSession.Slot(1, 3);
            var folder = TestEnvironment.NewFolder();
            Main.ContextMenuOpeningCmd(slot);
            Main.ActionMenuCmd(slot.ContextMenus.Single(x => x.Command == nameof(Main.CreateBaseActionCmd)));
            var dialog = (CreateBasicActionViewModel)AppSession.WindowManager.Shown.Last();
            dialog.CreateBasicAction.ActionType = ActionType.Folder;
            dialog.ActionTypeChangedCmd();
            dialog.CreateBasicAction.Title = "Folder";

            // With the folder path still empty, the save writes nothing to the row.
            dialog.SaveCmd();
            Assert.Null(new ActionInfoSqliteHelper().GetActionById(slot.Id).Json);

            dialog.CreateBasicAction.FolderPath = folder;
            // Raised as the path box would raise it once the user types.
            dialog.FolderPathChangedCmd();
            dialog.SaveCmd();
            Main.ExcuteActionCmd(slot);
            Assert.True(AppSession.WaitFor(() => AppSession.Log().Contains(folder)));
        }

        [Fact]
        public void EditingACompoundActionOpensTheStepEditor()
        {
            var slot = AppSession.Slot(1, 4);
            // A Contextual action with no steps at all.
            AppSession.Fill(slot, "Steps", ActionCategory.Contextual);

            Main.ActionMenuCmd(new Models.Windows.MainActionContextMenuInfo { Id = slot.Id, Command = nameof(Main.EditCmd) });

            Assert.IsType<EfficiencyTool.ActionEditor.ViewModels.Windows.CombinationActionEditorViewModel>(AppSession.WindowManager.Shown.Last());
        }

        [Fact]
        public void DroppingASlotOnAnotherSwapsThemAndTheWheelTurnsPages()
        {
            var source = AppSession.Slot(1, 0);
            AppSession.Fill(source, "Dragged", ActionCategory.Base, AppSession.WriteFile("x", "y"));
            var target = AppSession.Slot(1, 5);
            // The drop moves contents between slots; each slot keeps its own Id.
            var sourceId = source.Id;

            ((IDropTarget)Main).Drop(new DropInfo(source, target));

            var helper = new ActionInfoSqliteHelper();
            Assert.Equal("Dragged", target.Title);
            Assert.Null(source.Title);
            // The database row at the target's page and index holds the moved action too.
            Assert.Equal("Dragged", helper.GetActionsByProcessName("default2").Single(x => x.Page == 1 && x.Index == 5).Title);
            Assert.Equal(sourceId, source.Id);

            var pages = Main.Main.CurrentApplicationActionInfos;
            // Pages are counted from 1 in SubPage, so the third entry gives 3, and only that page
            // is selected.
            Main.TurnPagesCmd(pages[2]);
            Assert.Equal(3, Main.Main.SubPage);
            Assert.Equal(new[] { false, false, true }, pages.Select(x => x.IsSelected));
        }
    }
}
