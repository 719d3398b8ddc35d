// Stand-in for the action library server's client (the *.Server.Services namespace the callers use): the server cannot be
// reached, so the library is kept in a local store (one JSON file per action under
// StorePath/v1/actions, images under StorePath/images) that it really reads and writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Quicker.Server.Requests.ActionLibrarys;
using Quicker.Server.Responses.ActionLibrarys;

namespace Quicker.Server.Services
{
    public class ActionLibraryService
    {
        private static readonly ActionLibraryService _instance = new ActionLibraryService();
        private static readonly object _lock = new object();
        private static string _storePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EfficiencyTool", "ActionLibrary");

        public static ActionLibraryService GetInstance() => _instance;

        /// <summary>
        /// The folder of the store.
        /// </summary>
        public static string StorePath
        {
            get => _storePath;
            set => _storePath = value;
        }

        /// <summary>
        /// The store's address: an action is found at Url + "/v1/actions/" + id.
        /// </summary>
        public static string Url => new Uri(StorePath).AbsoluteUri.TrimEnd('/');

        private static string ActionsFolder => Path.Combine(StorePath, "v1", "actions");

        private static string ActionFile(string id) => Path.Combine(ActionsFolder, id);

        /// <summary>
        /// The file name of an action given by id.
        /// </summary>
        public static string GetActionFileByUrl(string id) => ActionFile(id);

        /// <summary>
        /// Counts one more download of the action stored in file.
        /// </summary>
        public static void UpdateDownloads(string file)
        {
            lock (_lock)
            {
                var action = Read(file);
                if (action != null)
                {
                    action.Downloads++;
                    Write(action);
                }
            }
        }

        public GetActionResp GetAction(string id)
        {
            ActionDetail action;
            lock (_lock)
            {
                action = string.IsNullOrEmpty(id) ? null : Read(ActionFile(id));
            }
            return action == null
                ? new GetActionResp { Code = 404, Message = "Action not found" }
                : new GetActionResp { Code = 200, Data = action };
        }

        public GetActionsResp GetActions()
        {
            var data = new ActionListData();
            lock (_lock)
            {
                if (Directory.Exists(ActionsFolder))
                {
                    data.Actions = Directory.GetFiles(ActionsFolder).Select(Read).Where(x => x != null)
                        .OrderByDescending(x => x.Downloads).ToList();
                }
            }
            return new GetActionsResp { Code = 200, Data = data };
        }

        public AddActionResp AddAction(AddActionReq req)
        {
            var action = Copy(req, new ActionDetail { Id = Guid.NewGuid().ToString("N") });
            lock (_lock)
            {
                Write(action);
            }
            return new AddActionResp { Code = 200, Data = action };
        }

        public AddActionResp UpdateAction(string id, UpdateActionReq req)
        {
            lock (_lock)
            {
                var action = string.IsNullOrEmpty(id) ? null : Read(ActionFile(id));
                if (action == null)
                {
                    return new AddActionResp { Code = 404, Message = "Action not found" };
                }
                Write(Copy(req, action));
                return new AddActionResp { Code = 200, Data = action };
            }
        }

        public Resp DeleteAction(string id)
        {
            lock (_lock)
            {
                if (string.IsNullOrEmpty(id) || !File.Exists(ActionFile(id)))
                {
                    return new Resp { Code = 404, Message = "Action not found" };
                }
                File.Delete(ActionFile(id));
                return new Resp { Code = 200 };
            }
        }

        /// <summary>
        /// Stores the image and answers its address.
        /// </summary>
        public UploadImageResp UploadImage(byte[] binary)
        {
            if (binary == null || binary.Length == 0)
            {
                return new UploadImageResp { Code = 400, Message = "No image" };
            }
            var folder = Path.Combine(StorePath, "images");
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, binary);
            return new UploadImageResp { Code = 200, Data = new UploadImageData { Url = new Uri(file).AbsoluteUri } };
        }

        private static ActionDetail Copy(AddActionReq req, ActionDetail action)
        {
            action.Title = req.Title;
            action.Icon = req.Icon;
            action.Tip = req.Tip;
            action.Sharer = req.Sharer;
            action.Tags = req.Tags ?? new List<string>();
            action.ManualLink = req.ManualLink;
            action.Downloads = req.Downloads;
            action.Version = req.Version;
            action.Hotkey = req.Hotkey;
            action.Category = req.Category;
            action.Actions = req.Actions;
            action.Variables = req.Variables;
            return action;
        }

        private static ActionDetail Read(string file)
        {
            return File.Exists(file) ? JsonConvert.DeserializeObject<ActionDetail>(File.ReadAllText(file)) : null;
        }

        private static void Write(ActionDetail action)
        {
            Directory.CreateDirectory(ActionsFolder);
            File.WriteAllText(ActionFile(action.Id), JsonConvert.SerializeObject(action, Formatting.Indented));
        }
    }
}
