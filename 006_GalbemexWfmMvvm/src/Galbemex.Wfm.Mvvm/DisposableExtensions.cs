using System;
using System.Collections.Generic;
using System.Linq;

namespace Galbemex.Wfm.Mvvm
{
    public static class DisposableExtensions
    {
        public static void DisposeAll(this IEnumerable<IDisposable> disposables)
        {
            if (disposables == null)
                return;

            // Copy the resources to avoid "Collection was modified" exceptions
            foreach (var disposable in disposables.ToList())
                disposable?.Dispose();
        }
    }
}
