using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Models.Windows;
using Quicker.Server.Requests.ActionLibrarys;
using Quicker.Server.Services;
using Stylet;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// The action library window: lists the library's actions, adds one to a slot of the panel and
    /// opens one for editing.
    /// </summary>
    public class ActionLibraryViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        private ActionLibraryModel _actionLibrary;

        /// <summary>
        /// Opens the library for the slot id; with no id an action goes to the first free slot.
        /// </summary>
        public ActionLibraryViewModel(string id)
        {
            ActionLibrary = new ActionLibraryModel { Id = id };
            EventAggregator.Subscribe(this, EventAggregatorToken.ActionLibraryViewModelToken);
            // Loading runs off the UI thread; changes to the bound collections are marshalled with
            // Execute.OnUIThreadSync.
            Task.Run(RefreshCmd);
        }

        /// <summary>
        /// Reloads the list of library actions that the panel keeps, without a window.
        /// </summary>
        public ActionLibraryViewModel(bool isLoadActionList)
        {
            // This instance never subscribes, so Handle receives no messages for it.
            ActionLibrary = new ActionLibraryModel();
            if (isLoadActionList)
            {
                LoadActionList();
            }
        }

        public ActionLibraryModel ActionLibrary
        {
            get => _actionLibrary;
            set => SetAndNotify(ref _actionLibrary, value);
        }

        /// <summary>
        /// Reloads the list and shows the actions whose name holds ActionName and that carry every
        /// checked tag.
        /// </summary>
        public void RefreshCmd()
        {
            ActionLibrary.Loading = true;
            try
            {
                LoadActionList();
                SearchCmd();
                // A non-200 answer keeps the previous list, yet the search still runs and Time is
                // still updated.
                ActionLibrary.Time = DateTime.Now;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
            finally
            {
                // Loading is cleared whether or not the refresh threw.
                ActionLibrary.Loading = false;
            }
        }

        public void SearchCmd()
        {
            // Matching is a case-insensitive substring test. An empty name matches every action,
            // and with no tag checked, All is true for every action.
            var name = ActionLibrary.ActionName ?? string.Empty;
            var tags = ActionLibrary.Tags.Where(x => x.IsSelected).Select(x => x.Tag).ToList();
            var actions = ActionLibraryModel.ActionList
                .Where(x => (x.Name ?? string.Empty).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(x => tags.All(x.Tags.Contains))
                .ToList();
            // The filtering above runs on the calling thread; only the swap of the bound
            // collection waits on the UI thread.
            Execute.OnUIThreadSync(() =>
            {
                ActionLibrary.Actions.Clear();
                ActionLibrary.Actions.AddRange(actions);
            });
        }

        /// <summary>
        /// Hands the action to the panel, which downloads it into the slot.
        /// </summary>
        public void AddCmd(ActionLibraryInfo item)
        {
            item.IsWait = true;
            // Id is null when the window was opened without a slot, and the pair is sent as is.
            var message = new Dictionary<string, object> { { "AddAction", (ActionLibrary.Id, item) } };
            EventAggregator.Publish(message, EventAggregatorToken.MainWindowViewModelToken);
        }

        public void EditCmd(ActionLibraryInfo item)
        {
            ShowWindow(new EditActionViewModel(item));
        }

        public void Handle(Dictionary<string, object> message)
        {
            foreach (var item in message)
            {
                switch (item.Key)
                {
                    case "UpdateAction":
                        var data = (Dictionary<string, object>)item.Value;
                        // The payload must hold both "id" and "data" keys; the dictionary indexer
                        // throws on a missing key.
                        var action = ActionLibraryModel.ActionList.FirstOrDefault(x => x.Id == data["id"]?.ToString());
                        if (action != null && data["data"] is UpdateActionReq req)
                        {
                            action.Name = req.Title;
                            action.Image = req.Icon;
                            action.Tip = req.Tip;
                            action.Downloads = req.Downloads;
                            action.Sharer = req.Sharer;
                            action.ManualLink = req.ManualLink;
                            action.Tags = req.Tags;
                        }
                        break;
                    case "DeleteAction":
                        // Re-running the search drops the removed action from the shown list as
                        // well.
                        ActionLibraryModel.ActionList.RemoveAll(x => x.Id == item.Value?.ToString());
                        SearchCmd();
                        break;
                }
            }
        }

        public void SetForegroundWindow()
        {
            Execute.Dispatcher.Send(() =>
            {
                // View must already be a loaded Window. The handle is read inside the dispatcher
                // call.
                User32.SetForegroundWindow(new WindowInteropHelper((Window)View).Handle);
            });
        }

        public override void ClosedCmd()
        {
            // Unsubscribing first stops this closing instance from handling further library
            // messages.
            EventAggregator.Unsubscribe(this, EventAggregatorToken.ActionLibraryViewModelToken);
            var message = new Dictionary<string, object> { { "ActionLibraryClosed", null } };
            EventAggregator.Publish(message, EventAggregatorToken.MainWindowViewModelToken);
            base.ClosedCmd();
        }

        /// <summary>
        /// Reads the library's actions into ActionLibraryModel.ActionList and their tags into
        /// GlobalVariable.ActionTags.
        /// </summary>
        private void LoadActionList()
        {
            var resp = ActionLibraryService.GetInstance().GetActions();
            // On failure both ActionList and the tag list stay as they were.
            if (resp.Code != 200)
            {
                return;
            }
            // Null tags become an empty list, so SelectMany below and the tag filter in SearchCmd
            // never meet null.
            ActionLibraryModel.ActionList = resp.Data.Actions.Select(x => new ActionLibraryInfo
            {
                Id = x.Id,
                Image = x.Icon,
                Name = x.Title,
                Sharer = x.Sharer,
                Downloads = x.Downloads,
                Tip = x.Tip,
                ManualLink = x.ManualLink,
                Tags = x.Tags ?? new List<string>(),
                Language = x.Language,
                Enable = x.Enable,
                Pin = x.Pin,
                IsActionOpen = x.IsActionOpen,
                IsAdmin = IsAdmin
            }).ToList();
            GlobalVariable.ActionTags = ActionLibraryModel.ActionList.SelectMany(x => x.Tags).Distinct().ToList();
            // The tag items are new objects, so checked tags are not carried over a reload.
            var tags = GlobalVariable.ActionTags.Select(x => new EditActionTagInfo { Tag = x }).ToList();
            Execute.OnUIThreadSync(() =>
            {
                ActionLibrary.Tags.Clear();
                ActionLibrary.Tags.AddRange(tags);
            });
        }
    }
}
