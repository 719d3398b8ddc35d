using EfficiencyTool.ViewModels.Windows;
using Stylet;
using StyletIoC;

namespace EfficiencyTool
{
    /// <summary>
    /// Starts the program with LoginViewModel, the hidden window that holds the tray icon and opens
    /// the panel; message boxes are shown through MessageBoxViewModel.
    /// </summary>
    public class AppBootstrapper : Bootstrapper<LoginViewModel>
    {
        protected override void ConfigureIoC(StyletIoCBuilder builder)
        {
            builder.Bind<IMessageBoxViewModel>().To<MessageBoxViewModel>();
        }
    }
}
