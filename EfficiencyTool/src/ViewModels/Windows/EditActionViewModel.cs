/*
 * Backs a dialog that edits an action's library metadata (name, icon, tip, manual link, download
 * count, sharer, tags) and then updates, deletes or publishes that action through
 * ActionLibraryService. One constructor loads an existing library entry with its tags preselected;
 * the other loads a local action, marks its icon for upload and fills the tag list in the
 * background. Save and confirm check the name, then on a worker thread call UploadImage first,
 * which swaps the local image path for a server URL, and stop if that upload failed. Each command
 * turns IsCanCommand off until its task ends; a successful update or delete publishes a dictionary
 * on ActionLibraryViewModelToken and then closes the window.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Models.Windows;
using Quicker.Server.Requests.ActionLibrarys;
using Quicker.Server.Responses.ActionLibrarys;
using Quicker.Server.Services;
using Stylet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// 编辑动作ViewModel
    /// </summary>
    public class EditActionViewModel : ViewModelBase
    {
        #region 字段/属性    
        /// <summary>
        /// Backing field; the setter goes through SetAndNotify, so replacing the whole model
        /// refreshes bound controls.
        /// </summary>
        private EditActionModel editAction;
        public EditActionModel EditAction
        {
            get { return editAction; }
            set { SetAndNotify(ref editAction, value, nameof(EditAction)); }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item"></param>
        public EditActionViewModel(ActionLibraryInfo item)
        {
            EditAction = new EditActionModel();
            EditAction.Id = item.Id;
            EditAction.Image = item.Image;
            EditAction.Name = item.Name;
            EditAction.Tip = item.Tip;
            // A null or empty link falls back to a fixed default guide address, so the field never
            // starts out blank.
            EditAction.ManualLink = string.IsNullOrEmpty(item.ManualLink) ? "https://guide.example/guide/how-to-use-windows-shortcuts.html" : item.ManualLink;
            // The count is kept as text for editing; SaveCmd and ConfirmCmd convert it back with
            // TryInt.
            EditAction.Downloads = item.Downloads.ToString();
            EditAction.Sharer = item.Sharer;

            // Offers one unselected entry per known global tag; when the global list is null, no
            // tags are offered.
            if (GlobalVariable.ActionTags != null)
            {
                List<EditActionTagInfo> tags = new List<EditActionTagInfo>();
                foreach (var tag in GlobalVariable.ActionTags)
                {
                    tags.Add(new EditActionTagInfo() { Tag = tag });
                }
                EditAction.Tags.AddRange(tags);
            }

            // Selects each offered tag the entry already carries. For example, global tags [a, b]
            // and entry tags [b, c] give a unselected and b selected, while c is not shown because
            // it is not in the global list.
            if (item.Tags != null)
            {
                foreach (var tag in EditAction.Tags)
                {
                    tag.IsSelected = item.Tags.Contains(tag.Tag);
                }
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="item"></param>
        public EditActionViewModel(MainActionInfo item)
        {
            EditAction = new EditActionModel();
            EditAction.Id = item.Id;
            EditAction.Image = item.Icon;
            EditAction.Name = item.Title;
            EditAction.Tip = item.Tip;
            EditAction.ManualLink = "https://guide.example/guide/how-to-use-windows-shortcuts.html";
            // The current user becomes the sharer, and Item is kept because ConfirmCmd reads its
            // Category.
            EditAction.Sharer = GlobalVariable.UserName;
            EditAction.Item = item;
            // The icon starts out as a local image, so it is flagged for upload before publishing.
            EditAction.IsUploadImage = true;

            // Runs on the thread pool so the constructor returns without waiting for the server;
            // tags show up once the task finishes, and none are preselected because a local action
            // has no library tags.
            Task.Run(() =>
            {
                // Builds the global tag list from every library action only when none is loaded
                // yet; a null list is created here before AddRange is called on it.
                if (GlobalVariable.ActionTags == null || GlobalVariable.ActionTags.Count == 0)
                {
                    var resp = ActionLibraryService.GetInstance().GetActions();
                    if (Equals(200, resp.Code))
                    {
                        if (GlobalVariable.ActionTags == null)
                        {
                            GlobalVariable.ActionTags = new List<string>();
                        }
                        foreach (var action in resp.Data.Actions)
                        {
                            if(action.Tags != null)
                            {
                                GlobalVariable.ActionTags.AddRange(action.Tags);
                            }                          
                        }
                        // Merges duplicates across actions: tags [x, y] and [y, z] become [x, y,
                        // z].
                        GlobalVariable.ActionTags = GlobalVariable.ActionTags.Distinct().ToList();
                    }
                }

                if (GlobalVariable.ActionTags != null)
                {
                    List<EditActionTagInfo> tags = new List<EditActionTagInfo>();
                    foreach (var tag in GlobalVariable.ActionTags)
                    {
                        tags.Add(new EditActionTagInfo() { Tag = tag });
                    }
                    EditAction.Tags.AddRange(tags);
                }
            });
        }
        #endregion

        #region 方法
        /// <summary>
        /// 保存命令
        /// </summary>
        public void SaveCmd()
        {
            //验证
            if (string.IsNullOrEmpty(EditAction.Name))
            {
                // An empty name raises the name error here; a download error has to be set on the
                // model already, and either flag stops the save before any server call.
                EditAction.NameIsError = true;
            }

            if (EditAction.NameIsError || EditAction.DownloadsIsError)
            { return; }

            EditAction.IsCanCommand = false;
            // The confirmation box is shown inside the task; ContinueWith turns the commands back
            // on after any outcome, including a cancel, an early return or a fault.
            Task.Run(() =>
            {
                if (ShowMessageBox(LanguageKey.Dialog_Text_11, null, MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    return;
                }

                //上传图片
                UploadImage();
                // UploadImage clears the flag only when the upload succeeds, so a flag that is
                // still set means it failed and its error has already been shown.
                if (EditAction.IsUploadImage)
                { return; }

                //修改动作
                ActionLibraryService service = ActionLibraryService.GetInstance();
                // Fetches the current server record so that version, category, variables and
                // actions, which this dialog cannot edit, are sent back unchanged.
                var detail = service.GetAction(EditAction.Id);
                if (detail.Code != 200)
                {
                    Notifier.ShowError(detail.Message);
                    return;
                }

                UpdateActionReq req = new UpdateActionReq();
                req.Title = EditAction.Name;
                req.Icon = EditAction.Image;
                req.Tip = EditAction.Tip;
                req.Downloads = EditAction.Downloads.TryInt();
                req.Sharer = EditAction.Sharer;
                req.ManualLink = EditAction.ManualLink;
                // Only the tags the user ticked are sent to the server.
                req.Tags = EditAction.Tags.Where(x => x.IsSelected).Select(y => y.Tag).ToList();
                req.Version = detail.Data.Version;
                req.Category = detail.Data.Category;
                req.Variables = detail.Data.Variables;
                req.Actions = detail.Data.Actions;
                var resp = service.UpdateAction(EditAction.Id, req);
                if (Equals(200, resp.Code))
                {
                    // The payload has the shape {"UpdateAction": {"id": Id, "data": req}}, which
                    // the library view reads to refresh the entry.
                    Dictionary<string, object> dicParam = new Dictionary<string, object>();
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic.Add("id", EditAction.Id);
                    dic.Add("data", req);
                    dicParam.Add("UpdateAction", dic);
                    EventAggregator.Publish(dicParam, EventAggregatorToken.ActionLibraryViewModelToken);
                    Close();
                }
                else
                {
                    Notifier.ShowError(resp.Message);
                }
            }).ContinueWith((e) => { EditAction.IsCanCommand = true; });
        }

        /// <summary>
        /// 删除命令
        /// </summary>
        public void DeleteCmd()
        {
            // Commands stay off until the continuation below runs, whether the user confirms or
            // cancels.
            EditAction.IsCanCommand = false;
            Task.Run(() =>
            {
                if (ShowMessageBox(LanguageKey.Dialog_Text_38, null, MessageBoxButton.OKCancel) != MessageBoxResult.OK)
                {
                    return;
                }

                var resp = ActionLibraryService.GetInstance().DeleteAction(EditAction.Id);
                if (Equals(200, resp.Code))
                {
                    Dictionary<string, object> dicParam = new Dictionary<string, object>();
                    // The payload is {"DeleteAction": Id}, so listeners can drop the entry without
                    // looking up the server again.
                    dicParam.Add("DeleteAction", EditAction.Id);
                    EventAggregator.Publish(dicParam, EventAggregatorToken.ActionLibraryViewModelToken);
                    Close();
                }
                else
                {
                    Notifier.ShowError(resp.Message);
                }
            }).ContinueWith((e) => { EditAction.IsCanCommand = true; });
        }

        /// <summary>
        /// 发布命令
        /// </summary>
        public void ConfirmCmd()
        {
            //验证
            if (string.IsNullOrEmpty(EditAction.Name))
            {
                EditAction.NameIsError = true;
            }

            if (EditAction.NameIsError || EditAction.DownloadsIsError)
            { return; }

            EditAction.IsCanCommand = false;
            Task.Run(() =>
            {
                // Any exception from the local lookup, JSON parsing or the service call is shown
                // as an error message instead of faulting the task.
                try
                {
                    //上传图片
                    UploadImage();
                    if (EditAction.IsUploadImage)
                    { return; }

                    ActionInfoSqliteHelper helper = new ActionInfoSqliteHelper();
                    // The locally stored record supplies the hotkey, the action tree JSON and any
                    // saved variables.
                    var action = helper.GetActionById(EditAction.Id);

                    //发布动作
                    AddActionReq req = new AddActionReq();
                    req.Title = EditAction.Name;
                    req.Icon = EditAction.Image;
                    req.Tip = EditAction.Tip;
                    req.Sharer = EditAction.Sharer;
                    req.Tags = EditAction.Tags.Where(x => x.IsSelected).Select(y => y.Tag).ToList();
                    req.ManualLink = EditAction.ManualLink;
                    req.Downloads = EditAction.Downloads.TryInt();
                    req.Version = "1.0.0.0";
                    req.Hotkey = action.Hotkey;
                    // Item is set only by the MainActionInfo constructor, so publishing relies on
                    // the dialog having been opened for a local action.
                    req.Category = EditAction.Item.Category;
                    req.Actions = JsonUtil.JsonToObject<List<ActionList>>(action.Json);
                    // With no saved variables, the variables are collected from the action tree
                    // instead.
                    if (string.IsNullOrEmpty(action.Variables))
                    {
                        List<VariableInfoBase> variables = new List<VariableInfoBase>();
                        GetVariables(ref variables, req.Actions);
                        req.Variables = variables;
                    }
                    else
                    {
                        req.Variables = JsonUtil.JsonToObject<List<VariableInfoBase>>(action.Variables);
                    }

                    var resp = ActionLibraryService.GetInstance().AddAction(req);
                    if (Equals(200, resp.Code))
                    {
                        Close();
                    }
                    else
                    {
                        Notifier.ShowError(resp.Message);
                    }
                }
                catch (Exception ex)
                {
                    Notifier.ShowError(ex.Message);
                }
            }).ContinueWith((e) => { EditAction.IsCanCommand = true; });
        }

        /// <summary>
        /// 更新图片命令
        /// </summary>
        public void UpdateImageCmd()
        {
            // A null path means the user cancelled the file dialog; the returned bytes are not
            // used, because UploadImage reads the image again from the path.
            var (filePath, binary) = FileUtil.SelectFile("(*.jpg;*.png)|*.jpg;*.png");
            if (filePath == null) { return; }

            // Image holds the local path until UploadImage replaces it with a URL; the flag makes
            // the next save or confirm upload it.
            EditAction.Image = filePath;
            EditAction.IsUploadImage = true;
        }

        /// <summary>
        /// 添加标签命令
        /// </summary>
        public void AddTagCmd()
        {
            var addTag = new AddTagViewModel();
            // Only a true result goes on; false or null leaves the tags as they are.
            var result = ShowDialog(addTag);
            if (result != true) { return; }

            // The tag is trimmed and then compared exactly, so " foo " is skipped when "foo"
            // exists, but "Foo" is still added.
            var tag = addTag.Tag.Trim();
            if (EditAction.Tags.FirstOrDefault(x => x.Tag == tag) == null)
            {
                EditAction.Tags.Add(new EditActionTagInfo() { Tag = tag });
            }
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 上传图片
        /// </summary>
        public void UploadImage()
        {
            // Returns at once when there is no pending image, so callers can call it every time.
            if (EditAction.IsUploadImage == false) { return; }

            // Image is still the local file path at this point and is read into bytes for the
            // upload.
            var binary = ImageUtil.ToByte((object)EditAction.Image);
            var resp = ActionLibraryService.GetInstance().UploadImage(binary);
            if (resp.Code != 200)
            {
                // On failure the flag stays set, which is what SaveCmd and ConfirmCmd check to
                // abort.
                Notifier.ShowError($"图片上传失败，失败原因【{resp.Message}】");
                return;
            }
            EditAction.Image = resp.Data.Url;
            EditAction.IsUploadImage = false;
        }

        /// <summary>
        /// 获取变量
        /// </summary>
        /// <param name="variables"></param>
        /// <param name="actions"></param>
        public void GetVariables(ref List<VariableInfoBase> variables, List<ActionList> actions)
        {
            // Walks the tree depth-first, taking each action's inputs, then its outputs, then its
            // nested steps. Unnamed variables are skipped and the first variable with a given name
            // wins. For example, action A with inputs [x], outputs [x, y] and a step B with inputs
            // [z] gives [x, y, z], with x taken from A's inputs.
            foreach (var action in actions)
            {
                foreach (var item in action.InputVariables)
                {
                    if (!string.IsNullOrEmpty(item.Name) && variables.FirstOrDefault(x => x.Name == item.Name) == null)
                    {
                        variables.Add(item);
                    }
                }

                foreach (var item in action.OutputVariables)
                {
                    if (!string.IsNullOrEmpty(item.Name) && variables.FirstOrDefault(x => x.Name == item.Name) == null)
                    {
                        variables.Add(item);
                    }
                }

                // Recurses with the same list, so names found at outer levels also block
                // duplicates in nested steps.
                if (action.AtionSteps.Count > 0)
                {
                    GetVariables(ref variables, action.AtionSteps);
                }
            }
        }
        #endregion
    }
}
