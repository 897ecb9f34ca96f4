/*
 * Debugging record of one event on a property. It stores the property, the event type and an
 * optional name, and builds its display string once at creation, so later changes to the property
 * do not alter it. Equality and hashing use only the property and the event type, so two events
 * that differ only by name compare equal.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.Debugging
{
	public class PropertyEvent
	{
		public PropertyEvent(IProperty property, PropertyEventType eventType)
			: this(property, eventType, string.Empty)
		{
		}

		public PropertyEvent(IProperty property, PropertyEventType eventType, string name)
		{
			if (property == null)
			{
				throw new ArgumentNullException(nameof(property));
			}

			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			Property = property;
			EventType = eventType;
			Name = name;
			// Uses the property's own debugger display when it offers one, otherwise the bracketed
			// type name, such as "[Property`1]" for a Property<bool>.
			DebuggerDisplay = (property as IDebuggerDisplay)?.GetDebuggerDisplay() ?? "[" + property.GetType().Name + "]";
		}

		public IProperty Property { get; }

		public PropertyEventType EventType { get; }

		public string Name { get; }

		public string DebuggerDisplay { get; }

		public override string ToString()
		{
			// A null, empty or whitespace name drops the name segment, giving "Type: display"
			// instead of "Type Name: display".
			if (string.IsNullOrWhiteSpace(Name))
			{
				return $"{EventType}: {DebuggerDisplay}";
			}
			return $"{EventType} {Name}: {DebuggerDisplay}";
		}

		protected bool Equals(PropertyEvent other)
		{
			return other != null && Property.Equals(other.Property) && EventType == other.EventType;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			// Requiring the exact same type keeps equality symmetric between this class and any
			// subclass.
			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((PropertyEvent)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Multiply-and-xor combination; unchecked lets the multiplication wrap instead of
				// throwing on overflow.
				return (Property.GetHashCode() * 397) ^ (int)EventType;
			}
		}
	}
}
