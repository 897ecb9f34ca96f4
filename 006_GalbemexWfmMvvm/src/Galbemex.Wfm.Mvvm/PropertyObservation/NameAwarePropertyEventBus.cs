/*
 * Extends the event bus with a lookup from property to name, grouped by an owner so that all names
 * registered under one owner can be dropped together.
 */
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
	public class NameAwarePropertyEventBus : PropertyEventBus, INameAwarePropertyEventBus
	{
		private readonly Dictionary<IProperty, string> _PropertyNames = new Dictionary<IProperty, string>();
		private readonly Dictionary<IProperty, HashSet<IProperty>> _RegisteredProperties = new Dictionary<IProperty, HashSet<IProperty>>();

		public string NameOf(IProperty property)
		{
			string value;
			_PropertyNames.TryGetValue(property, out value);
			// An unknown property, or one registered with a null name, yields an empty string
			// rather than null.
			return value ?? string.Empty;
		}

		public void RegisterName(IProperty owner, IProperty property, string name)
		{
			HashSet<IProperty> hashSet;
			// Creates the owner's set on first registration; registering the same property again
			// overwrites its name.
			if (!_RegisteredProperties.TryGetValue(owner, out hashSet) || hashSet == null)
				_RegisteredProperties[owner] = new HashSet<IProperty>();
			Ensure.NotNull(_RegisteredProperties[owner]).Add(property);
			_PropertyNames[property] = name;
		}

		public void UnregisterNames(IProperty owner)
		{
			HashSet<IProperty> hashSet;
			if (!_RegisteredProperties.TryGetValue(owner, out hashSet) || hashSet == null)
				return;

			// Names are keyed by property alone, so a property also registered under another owner
			// loses its name there too.
			foreach (var p in hashSet)
				_PropertyNames.Remove(Ensure.NotNull(p));

			_RegisteredProperties.Remove(owner);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_PropertyNames.Clear();
				_RegisteredProperties.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
