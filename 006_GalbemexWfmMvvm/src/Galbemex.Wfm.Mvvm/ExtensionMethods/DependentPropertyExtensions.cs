/*
 * Walks the dependency graph of dependent properties. One method tells whether a property reaches
 * another through any chain of dependencies. The other yields every property reachable that way,
 * depth first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galbemex.Wfm.Mvvm.ExtensionMethods
{
	public static class DependentPropertyExtensions
	{
		public static bool RecursiveDependsOn(this Interfaces.Implementation.IDependentProperty property, Interfaces.IProperty otherProperty)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			if (otherProperty == null)
				throw new ArgumentNullException("otherProperty");

			// A property counts as depending on itself, so the search succeeds when both arguments
			// are the same object.
			if (otherProperty == property)
				return true;
			return property.GetDependencies().Any(dependency => dependency == otherProperty || (dependency is Interfaces.Implementation.IDependentProperty && ((Interfaces.Implementation.IDependentProperty)dependency).RecursiveDependsOn(otherProperty)));
		}

		public static IEnumerable<Interfaces.IProperty> GetRecursiveDependencies(this Interfaces.Implementation.IDependentProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			foreach (var dependency in property.GetDependencies())
			{
				// Each direct dependency is yielded before its own dependencies, giving
				// depth-first pre-order; a property reached by two paths is yielded once per path.
				yield return dependency;
				var asDependent = dependency as Interfaces.Implementation.IDependentProperty;
				if (asDependent == null)
					continue;
				foreach (var p in asDependent.GetRecursiveDependencies())
					yield return p;
			}
		}
	}
}
