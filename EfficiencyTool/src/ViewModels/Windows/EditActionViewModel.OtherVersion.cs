/*
 * Gives an action-editing window a model to bind to and a set of parameterless command methods for
 * the view. The image command resolves a BasicProFeaturesViewModel from the Stylet IoC container,
 * has ServerProxy.Instance wrap it in a window and shows that window modally, so the calling
 * thread waits until the window is closed.
 */
using EfficiencyTool.Action;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Action;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.ViewServices;
using EfficiencyTool.EfficiencyWindows.ActionOperations;
using EfficiencyTool.Helpers;
using EfficiencyTool.ImageViewer;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.Services.Server;
using EfficiencyTool.Services.Server.Models;
using EfficiencyTool.Services.Windows.ActionHelpers;
using EfficiencyTool.Services.Windows.ManageActionHelpers;
using EfficiencyTool.SuperWindow;
using EfficiencyTool.ViewModels.Actions;
using EfficiencyTool.ViewModels.UserControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RegisterAndLog;
using Stylet;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;

namespace EfficiencyTool.ViewModels.Windows
{
    public class EditActionViewModel : ViewModelBase
    {
        /// <summary>
        /// Auto-property with no change notification, so bound controls are not told when the whole
        /// model is replaced.
        /// </summary>
        public EditActionModel EditAction { get; set; }

        #region Ctor
        public EditActionViewModel(ActionLibraryInfo item)
        {

        }

        public EditActionViewModel(MainActionInfo item)
        {

        }
        #endregion

        #region Center
        public void SaveCmd()
        {
            
        }

        public void DeleteCmd()
        {
            
        }

        public void ConfirmCmd()
        {
            
        }
        #endregion

        public void UpdateImageCmd()
        {
            // The view model comes from the container rather than being built here, and the true
            // flag is passed to GetWindow as is.
            var window = ServerProxy.Instance.GetWindow(IoC.Get<BasicProFeaturesViewModel>(), true);
            window.ShowDialog();
        }

        public void AddTagCmd()
        {
            
        }

        public void UploadImage()
        {
            
        }

        /// <summary>
        /// 查找相关的变量
        /// </summary>
        public void GetVariables(ref List<VariableInfoBase> variables, List<ActionList> actions)
        {
            
        }
    }
}
