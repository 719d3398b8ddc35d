// Stand-in for the maker's TS.MvvmLight library: the members this project calls, handed on to
// MvvmLightLibs.
namespace TS.MvvmLight
{
    /// <summary>
    /// View-model base with property-change notice (RaisePropertyChanged).
    /// </summary>
    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
    }
}
