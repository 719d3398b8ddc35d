using System;
using System.Reflection;
using System.Reflection.Emit;

namespace EfficiencyTool.Tests.ActionEditor
{
    /// <summary>
    /// Mono has no WPF, and a class holding a field of a WPF enum cannot be loaded there. Where
    /// PresentationFramework cannot be found, this answers for it with the enums the editor's
    /// models hold and the message-box enums the view models' methods name, so they can be
    /// tested; on Windows the real assembly is used.
    /// </summary>
    internal static class WpfValueTypes
    {
        private static Assembly _assembly;

        public static void Register()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                new AssemblyName(args.Name).Name == "PresentationFramework" ? _assembly ?? (_assembly = Build()) : null;
        }

        private static Assembly Build()
        {
            var name = new AssemblyName("PresentationFramework") { Version = new Version(4, 0, 0, 0) };
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule("PresentationFramework");
            var windowState = module.DefineEnum("System.Windows.WindowState", TypeAttributes.Public, typeof(int));
            windowState.DefineLiteral("Normal", 0);
            windowState.DefineLiteral("Minimized", 1);
            windowState.DefineLiteral("Maximized", 2);
            windowState.CreateType();
            var result = module.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int));
            result.DefineLiteral("None", 0);
            result.DefineLiteral("OK", 1);
            result.DefineLiteral("Cancel", 2);
            result.DefineLiteral("Yes", 6);
            result.DefineLiteral("No", 7);
            result.CreateType();
            var button = module.DefineEnum("System.Windows.MessageBoxButton", TypeAttributes.Public, typeof(int));
            button.DefineLiteral("OK", 0);
            button.DefineLiteral("OKCancel", 1);
            button.DefineLiteral("YesNoCancel", 3);
            button.DefineLiteral("YesNo", 4);
            button.CreateType();
            var image = module.DefineEnum("System.Windows.MessageBoxImage", TypeAttributes.Public, typeof(int));
            image.DefineLiteral("None", 0);
            image.DefineLiteral("Error", 16);
            image.DefineLiteral("Question", 32);
            image.DefineLiteral("Warning", 48);
            image.DefineLiteral("Information", 64);
            image.CreateType();
            return assembly;
        }
    }
}
