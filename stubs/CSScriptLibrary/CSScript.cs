// Stand-in for CS-Script (CSScriptLibrary, not served by NuGet here): LoadMethod compiles the code
// with the framework's C# compiler (CodeDom).
using System;
using System.CodeDom.Compiler;
using System.Linq;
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
        /// Compiles the methods into the class DynamicClass and returns an instance of it.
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
                return Activator.CreateInstance(type);
            }
        }
    }
}
