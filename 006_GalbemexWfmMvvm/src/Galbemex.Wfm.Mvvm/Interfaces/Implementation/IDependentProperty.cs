/*
 * A property that lists its dependencies and answers whether it depends on another.
 */
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm.Interfaces.Implementation {
    public interface IDependentProperty : IProperty {
        IEnumerable<IProperty> GetDependencies();
        bool DependsOn(IProperty property);
    }
}
