using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.ActionEditor.Factorys
{
    public class AtomicOperationFactory
    {
        /// <summary>
        /// 动作操作方法列表
        /// </summary>
        private static readonly Dictionary<ActionType, Type> _dictActionModes = new Dictionary<ActionType, Type>();

        private static readonly Assembly assembly;

        static AtomicOperationFactory()
        {
            // Only this one assembly is scanned, so operation types defined elsewhere are never
            // registered.
            assembly = Assembly.GetAssembly(typeof(AtomicOperationBase));

            // A failure while scanning the assembly is swallowed, leaving the map empty; a single
            // subclass that cannot be created is skipped, so Create returns null only for it.
            try
            {
                var actionModelType = typeof(AtomicOperationBase);
                List<Type> typeList;
                try
                {
                    typeList = assembly.GetTypes().ToList();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // Where WPF is missing (Mono), the converters and selectors fail to load; the
                    // steps still do.
                    typeList = e.Types.Where(x => x != null).ToList();
                }

                // Creates one throwaway instance of every concrete subclass only to read its
                // ActionType; each such class therefore needs a public parameterless constructor.
                // When two classes report the same ActionType, the first one found is kept.
                foreach (var type in typeList.FindAll(o => o.IsClass && !o.IsAbstract && IsParent(o, actionModelType)))
                {
                    try
                    {
                        var instance = (AtomicOperationBase)assembly.CreateInstance(type.FullName);
                        if (instance != null && !_dictActionModes.ContainsKey(instance.ActionType))
                        {
                            _dictActionModes.Add(instance.ActionType, type);
                        }
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// 已注册的操作类型
        /// </summary>
        public static IEnumerable<ActionType> ActionTypes => _dictActionModes.Keys;

        /// <summary>
        /// Returns a fresh instance for the given ActionType, or null when the type is unregistered
        /// or construction fails; callers must handle null.
        /// </summary>
        public static AtomicOperationBase Create(ActionType actionType, List<Models.Windows.VariablePoolInfo> variables, string token, ActionList data = null)
        {
            try
            {
                if (_dictActionModes.ContainsKey(actionType))
                {
                    var model = (assembly.CreateInstance(_dictActionModes[actionType].FullName) as AtomicOperationBase);
                    model.CombinationActionEditorEventAggregatorToken = token;
                    // A null list or data leaves whatever the new instance set up in its own
                    // constructor.
                    if (variables != null)
                    {
                        model.Variables = variables;
                    }

                    if (data != null)
                    {
                        model.Data = data;
                    }

                    return model;
                }
            }
            catch
            {
                // ignored
            }

            return null;
        }

        private static bool IsParent(Type sub, Type parent)
        {
            try
            {
                // A type is not its own parent, and a type with no base type (object, interfaces)
                // never qualifies.
                if (sub == null || parent == null || sub == parent || sub.BaseType == null)
                {
                    return false;
                }

                if (parent.IsInterface)
                {
                    foreach (var it in sub.GetInterfaces())
                    {
                        if (it == parent)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    // Walks the whole base chain, so grandchildren of the parent count too, not
                    // just direct subclasses.
                    do
                    {
                        if (sub.BaseType == parent)
                        {
                            return true;
                        }

                        sub = sub.BaseType;
                    } while (sub != null);
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return false;
        }
    }
}
