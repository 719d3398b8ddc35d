using System;
using System.Reflection;
using System.Reflection.Emit;

namespace EfficiencyTool.Tests.ActionEditor
{
    /// <summary>
    /// Mono has no WPF, and a class holding a field of a WPF enum cannot be loaded there. Where
    /// PresentationFramework cannot be found, this answers for it with the enums the editor's
    /// models hold, so their view models can be tested; on Windows the real assembly is used.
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
            return assembly;
        }
    }
}
