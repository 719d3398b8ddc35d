// Stand-in for CS-Script (CSScriptLibrary, not served by NuGet here): LoadMethod compiles the code
// with the framework's C# compiler (CodeDom).
using System;
using System.CodeDom.Compiler;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using Microsoft.CSharp;

namespace CSScriptLibrary
{
    public static class CSScript
    {
        public static CodeDomEvaluator Evaluator { get; } = new CodeDomEvaluator();
    }

    public class CodeDomEvaluator
    {
        /// <summary>
        /// Compiles the methods into a class and returns an instance whose methods are called by
        /// name (any accessibility).
        /// </summary>
        public dynamic LoadMethod(string code)
        {
            var source = "using System; using System.Linq; using System.Collections.Generic;\npublic class DynamicClass\n{\n" + code + "\n}";
            using (var provider = new CSharpCodeProvider())
            {
                var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll" }) { GenerateInMemory = true };
                var result = provider.CompileAssemblyFromSource(parameters, source);
                if (result.Errors.HasErrors)
                {
                    throw new Exception(string.Join(Environment.NewLine, result.Errors.Cast<CompilerError>().Select(x => x.ToString())));
                }
                var type = result.CompiledAssembly.GetType("DynamicClass");
                return new MethodHost(Activator.CreateInstance(type));
            }
        }
    }

    public class MethodHost : DynamicObject
    {
        private readonly object _instance;

        public MethodHost(object instance)
        {
            _instance = instance;
        }

        public override bool TryInvokeMember(InvokeMemberBinder binder, object[] args, out object result)
        {
            var method = _instance.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == binder.Name && x.GetParameters().Length == args.Length);
            if (method == null)
            {
                result = null;
                return false;
            }
            result = method.Invoke(method.IsStatic ? null : _instance, args);
            return true;
        }
    }
}
