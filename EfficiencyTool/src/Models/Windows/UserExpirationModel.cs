/*
 * An empty bindable model with no properties of its own; it only inherits NotifyPropertyChanged.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Models.Windows
{
    public class UserExpirationModel : NotifyPropertyChanged
    {
        public UserExpirationModel()
        {

        }
    }
}
