// Stand-in for PresentationFramework and PresentationCore (WPF) under Mono, which has neither: the
// few WPF value types the tested code holds, answered only where the real assemblies cannot be found.
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace EfficiencyTool.Tests
{
    /// <summary>
    /// Mono has no WPF, and a class holding a field of a WPF enum cannot be loaded there. Where
    /// PresentationFramework cannot be found, this answers for it with the enums the editor's
    /// models and the input dialog's model hold, the message-box enums the view models' methods name and the two layout values
    /// the OCR page holds (Thickness, CornerRadius), and for PresentationCore with the two enums of
    /// the message box's optional arguments and the drop effects, so they can be tested; on Windows the real
    /// assemblies are used.
    /// </summary>
    internal static class WpfValueTypes
    {
        private static Assembly _assembly;
        private static Assembly _coreAssembly;

        /// <summary>
        /// Runs when the test assembly loads, before any test's types are laid out.
        /// </summary>
        [ModuleInitializer]
        internal static void Register()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                switch (new AssemblyName(args.Name).Name)
                {
                    case "PresentationFramework":
                        return _assembly ?? (_assembly = Build());
                    case "PresentationCore":
                        return _coreAssembly ?? (_coreAssembly = BuildCore());
                    default:
                        return null;
                }
            };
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
            var location = module.DefineEnum("System.Windows.WindowStartupLocation", TypeAttributes.Public, typeof(int));
            location.DefineLiteral("Manual", 0);
            location.DefineLiteral("CenterScreen", 1);
            location.DefineLiteral("CenterOwner", 2);
            location.CreateType();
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
            DefineFourSides(module, "System.Windows.Thickness");
            DefineFourSides(module, "System.Windows.CornerRadius");
            return assembly;
        }

        /// <summary>
        /// PresentationCore's two enums that the message box's optional arguments name, and the
        /// drop effects a drop target sets.
        /// </summary>
        private static Assembly BuildCore()
        {
            var name = new AssemblyName("PresentationCore") { Version = new Version(4, 0, 0, 0) };
            var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            var module = assembly.DefineDynamicModule("PresentationCore");
            var flow = module.DefineEnum("System.Windows.FlowDirection", TypeAttributes.Public, typeof(int));
            flow.DefineLiteral("LeftToRight", 0);
            flow.DefineLiteral("RightToLeft", 1);
            flow.CreateType();
            var alignment = module.DefineEnum("System.Windows.TextAlignment", TypeAttributes.Public, typeof(int));
            alignment.DefineLiteral("Left", 0);
            alignment.DefineLiteral("Right", 1);
            alignment.DefineLiteral("Center", 2);
            alignment.DefineLiteral("Justify", 3);
            alignment.CreateType();
            var effects = module.DefineEnum("System.Windows.DragDropEffects", TypeAttributes.Public, typeof(int));
            effects.DefineLiteral("None", 0);
            effects.DefineLiteral("Move", 2);
            effects.CreateType();
            return assembly;
        }

        /// <summary>
        /// A value of four doubles made from one uniform value or four, compared by value.
        /// </summary>
        private static void DefineFourSides(ModuleBuilder module, string name)
        {
            var type = module.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.SequentialLayout, typeof(ValueType));
            var fields = new FieldBuilder[4];
            for (var i = 0; i < 4; i++)
            {
                fields[i] = type.DefineField("_side" + i, typeof(double), FieldAttributes.Private);
            }
            var uniform = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(double) }).GetILGenerator();
            var four = type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(double), typeof(double), typeof(double), typeof(double) }).GetILGenerator();
            for (var i = 0; i < 4; i++)
            {
                uniform.Emit(OpCodes.Ldarg_0);
                uniform.Emit(OpCodes.Ldarg_1);
                uniform.Emit(OpCodes.Stfld, fields[i]);
                four.Emit(OpCodes.Ldarg_0);
                four.Emit(OpCodes.Ldarg_S, (byte)(i + 1));
                four.Emit(OpCodes.Stfld, fields[i]);
            }
            uniform.Emit(OpCodes.Ret);
            four.Emit(OpCodes.Ret);
            foreach (var equal in new[] { true, false })
            {
                var il = type.DefineMethod(equal ? "op_Equality" : "op_Inequality",
                    MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName | MethodAttributes.HideBySig,
                    typeof(bool), new Type[] { type, type }).GetILGenerator();
                var differs = il.DefineLabel();
                foreach (var field in fields)
                {
                    il.Emit(OpCodes.Ldarga_S, (byte)0);
                    il.Emit(OpCodes.Ldfld, field);
                    il.Emit(OpCodes.Ldarga_S, (byte)1);
                    il.Emit(OpCodes.Ldfld, field);
                    il.Emit(OpCodes.Bne_Un, differs);
                }
                il.Emit(equal ? OpCodes.Ldc_I4_1 : OpCodes.Ldc_I4_0);
                il.Emit(OpCodes.Ret);
                il.MarkLabel(differs);
                il.Emit(equal ? OpCodes.Ldc_I4_0 : OpCodes.Ldc_I4_1);
                il.Emit(OpCodes.Ret);
            }
            type.CreateType();
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a method the runtime calls when the assembly loads (the attribute is not in net48).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
