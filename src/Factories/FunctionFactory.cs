/*
 * Builds a module's function list by scanning the module's own assembly and creating one instance
 * of each class that derives directly from AbsFunction, binding each instance to that module.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Module;

namespace BaseImplementModule.Commons.Factories
{
    public class FunctionFactory : AbsFunctionFactory
    {
        public override List<AbsFunction> getListFunction(AbstractModule module)
        {
            Assembly assembly = module.GetType().Assembly;
            System.Type[] types = assembly.GetTypes();
            List<AbsFunction> funcs = new List<AbsFunction>();
            if (types == null) return funcs;
            Type type=null;
            AbsFunction module_function=null;
            for (int i = 0; i < types.Length; i++)
            {
                type = types[i];
                // Only direct subclasses match, so a class deriving from another AbsFunction
                // subclass is skipped. Activator.CreateInstance throws if a matching type is
                // abstract or has no public parameterless constructor.
                if (type.BaseType == typeof(BaseImplementModule.Commons.Functions.AbsFunction))
                {
                    module_function = (BaseImplementModule.Commons.Functions.AbsFunction)Activator.CreateInstance(type);
                    module_function.Module = module;
                    funcs.Add(module_function);
                }
            }
            return funcs;
        }
    }
}
