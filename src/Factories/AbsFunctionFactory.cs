/*
 * Abstract source of a module's functions: the AbstractModule constructor calls getListFunction
 * with the module and keeps the returned list.
 */
using System.Collections.Generic;

using BaseImplementModule.Commons.Functions;
using BaseImplementModule.Commons.Module;

namespace BaseImplementModule.Commons.Factories
{
    public abstract class AbsFunctionFactory
    {
        protected AbsFunctionFactory()
        {
        }

        public abstract List<AbsFunction> getListFunction(AbstractModule module);
    }
}
