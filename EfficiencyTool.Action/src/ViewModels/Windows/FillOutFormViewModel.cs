using System.IO;
using System.Linq;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// The form of a run: its fields are read from the form file (a JSON list of FillOutFormInfo);
    /// OK writes each field's input into the run variable the field names.
    /// </summary>
    public class FillOutFormViewModel : ViewModelBase
    {
        public FillOutFormViewModel(string id, string filename)
        {
            FillOutForm = new FillOutFormModel { Id = id };
            if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
            {
                FillOutForm.Forms = new BindableCollection<FillOutFormInfo>(JsonUtil.JsonToObject<FillOutFormInfo[]>(File.ReadAllText(filename)));
            }
        }

        public FillOutFormModel FillOutForm { get; }

        public void ConfirmCmd()
        {
            if (GlobalVariable.ActionGlobalVariables.TryGetValue(FillOutForm.Id, out var run))
            {
                foreach (var form in FillOutForm.Forms.Where(x => !string.IsNullOrEmpty(x.ActionVariable)))
                {
                    run.Variables.Where(x => x.Name == form.ActionVariable).ToList().ForEach(x => x.Value = form.InputValue);
                }
            }
            RequestClose(true);
        }

        public void CancelCmd()
        {
            RequestClose(false);
        }
    }
}
