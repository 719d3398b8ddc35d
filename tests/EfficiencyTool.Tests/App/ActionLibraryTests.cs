using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Linq;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.ViewModels.Windows;
using Quicker.Server.Requests.ActionLibrarys;
using Quicker.Server.Services;
using Xunit;

namespace EfficiencyTool.Tests.App
{
    /// <summary>
    /// The action library, kept by the replacement of the library server.
    /// </summary>
    public class ActionLibraryTests
    {
        public ActionLibraryTests()
        {
            AppSession.NewPanel();
        }

        [Fact]
        public void ALibraryActionIsListedAndDownloadedIntoASlotThatRunsIt()
        {
            var file = Path.Combine(TestEnvironment.NewFolder(), "library.txt");
            // The icon is served once at an address. The slot is expected to hold its bytes, not
            // the address.
            var added = ActionLibraryService.GetInstance().AddAction(new AddActionReq
            {
                Title = "From library",
                Icon = TestEnvironment.ServeOnce(new byte[] { 7, 8, 9 }, "image/png"),
                Category = ActionCategory.Contextual,
                Tags = new List<string> { "Text" },
                Actions = new List<ActionList> { AppSession.WriteFile(file, "downloaded") },
                Variables = new List<VariableInfoBase>()
            });
            var slot = AppSession.Slot(1, 6);

            AppSession.Main.FindFromActionLibraryCmd(slot);
            var library = AppSession.Main.ActionLibrary;
            // The library list loads in the background, so wait until the action just added is
            // listed.
            Assert.True(AppSession.WaitFor(() => library.ActionLibrary.Actions.Any(x => x.Id == added.Data.Id)));
            library.AddCmd(library.ActionLibrary.Actions.Single(x => x.Id == added.Data.Id));

            // The slot keeps the downloaded icon as base64 of the served bytes. The three bytes
            // here encode to four characters.
            var icon = System.Convert.ToBase64String(new byte[] { 7, 8, 9 });
            Assert.True(AppSession.WaitFor(() => slot.Title == "From library" && slot.Icon == icon), slot.Title + " " + slot.Icon);
            // The slot's stored row carries the downloaded steps as JSON, which names the step
            // type.
            Assert.Contains("WriteTextFileAction", new ActionInfoSqliteHelper().GetActionById(slot.Id).Json);
            AppSession.Main.ExcuteActionCmd(slot);
            Assert.True(AppSession.WaitFor(() => File.Exists(file) && File.ReadAllText(file) == "downloaded"));
            library.Close();
            // Closing the library clears the panel's reference to it.
            Assert.Null(AppSession.Main.ActionLibrary);
        }

        [Fact]
        public void FromThePanelALibraryActionGoesIntoTheFirstEmptySlot()
        {
            var added = ActionLibraryService.GetInstance().AddAction(new AddActionReq
            {
                Title = "Into a gap",
                Icon = TestEnvironment.ServeOnce(new byte[] { 1 }, "image/png"),
                Category = ActionCategory.Contextual,
                Tags = new List<string>(),
                Actions = new List<ActionList> { AppSession.WriteFile("x", "y") },
                Variables = new List<VariableInfoBase>()
            });
            // These are the 12 default slots that NewPanel made. Once the first is filled, the
            // test expects the next in the list to be the first empty one.
            var defaults = AppSession.Main.Main.DefaultActionInfos.SelectMany(x => x.Actions).ToList();
            AppSession.Fill(defaults[0], "ZendeLio", ActionCategory.Base, AppSession.WriteFile("x", "y"));

            AppSession.Main.ActionLibraryCmd();
            var library = AppSession.Main.ActionLibrary;
            Assert.True(AppSession.WaitFor(() => library.ActionLibrary.Actions.Any(x => x.Id == added.Data.Id)));
            library.AddCmd(library.ActionLibrary.Actions.Single(x => x.Id == added.Data.Id));

            Assert.True(AppSession.WaitFor(() => defaults[1].Title == "Into a gap"));
            // The slot already filled keeps its title; the added action does not overwrite it.
            Assert.Equal("ZendeLio", new ActionInfoSqliteHelper().GetActionById(defaults[0].Id).Title);
            library.Close();
        }

        [Fact]
        public void ALibraryActionIsEditedOnceTheUserConfirms()
        {
            var added = ActionLibraryService.GetInstance().AddAction(new AddActionReq
            {
                Title = "Before",
                Category = ActionCategory.Contextual,
                Tags = new List<string>(),
                Actions = new List<ActionList> { AppSession.WriteFile("x", "y") },
                Variables = new List<VariableInfoBase>()
            });
            // The slot only opens the library here; nothing is added to it.
            AppSession.Main.FindFromActionLibraryCmd(AppSession.Slot(1, 8));
            var library = AppSession.Main.ActionLibrary;
            Assert.True(AppSession.WaitFor(() => library.ActionLibrary.Actions.Any(x => x.Id == added.Data.Id)));

            library.EditCmd(library.ActionLibrary.Actions.Single(x => x.Id == added.Data.Id));
            var edit = (EditActionViewModel)AppSession.WindowManager.Shown.Last();
            edit.EditAction.Name = "After";
            // Saving asks the user to confirm, and OK plays the user's yes.
            AppSession.WindowManager.Answer = MessageBoxResult.OK;
            edit.SaveCmd();

            Assert.True(AppSession.WaitFor(() => ActionLibraryService.GetInstance().GetAction(added.Data.Id).Data.Title == "After"));
            // The edit replaces the steps rather than appending them, so there is still one step.
            Assert.Single(ActionLibraryService.GetInstance().GetAction(added.Data.Id).Data.Actions);
            // The answer is set back to No, the manager's default, so later tests are not
            // confirmed by this one.
            AppSession.WindowManager.Answer = MessageBoxResult.No;
            library.Close();
        }

        [Fact]
        public void CheckingATagNarrowsTheListToTheActionsCarryingIt()
        {
            AddActionReq Tagged(string tag) => new AddActionReq
            {
                Title = tag,
                Category = ActionCategory.Contextual,
                Tags = new List<string> { tag },
                Actions = new List<ActionList> { AppSession.WriteFile("x", "y") },
                Variables = new List<VariableInfoBase>()
            };
            var mail = ActionLibraryService.GetInstance().AddAction(Tagged("Mail")).Data.Id;
            var files = ActionLibraryService.GetInstance().AddAction(Tagged("Files")).Data.Id;
            AppSession.Main.FindFromActionLibraryCmd(AppSession.Slot(1, 9));
            var library = AppSession.Main.ActionLibrary;
            Assert.True(AppSession.WaitFor(() => library.ActionLibrary.Actions.Any(x => x.Id == files)));

            // Checking a tag does nothing on its own; the list narrows only on Search.
            library.ActionLibrary.Tags.Single(x => x.Tag == "Mail").IsSelected = true;
            library.SearchCmd();

            Assert.Contains(library.ActionLibrary.Actions, x => x.Id == mail);
            Assert.DoesNotContain(library.ActionLibrary.Actions, x => x.Id == files);
            library.Close();
        }

        [Fact]
        public void AnActionIsUploadedWithItsIconAndSteps()
        {
            var slot = AppSession.Slot(1, 7);
            AppSession.Fill(slot, "Shared", ActionCategory.Contextual, AppSession.WriteFile("x", "y"));
            slot.Icon = System.Convert.ToBase64String(new byte[] { 1, 2, 3 });

            AppSession.Main.UploadActionCmd(slot);
            var upload = (EditActionViewModel)AppSession.WindowManager.Shown.Last();
            // Confirming sends the slot's title, steps and icon to the library.
            upload.ConfirmCmd();

            Assert.True(AppSession.WaitFor(() => ActionLibraryService.GetInstance().GetActions().Data.Actions.Any(x => x.Title == "Shared")));
            var stored = ActionLibraryService.GetInstance().GetActions().Data.Actions.Single(x => x.Title == "Shared");
            Assert.Equal(ActionType.WriteTextFileAction, stored.Actions.Single().ActionType);
            // The library stores the icon as a file under a file URI, holding the bytes decoded
            // from the slot's base64.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(new System.Uri(stored.Icon).LocalPath));
        }
    }
}
