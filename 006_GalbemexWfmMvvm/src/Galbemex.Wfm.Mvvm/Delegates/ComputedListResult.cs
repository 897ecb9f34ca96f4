/*
 * Builds lists of ComputedResult entries, each with its own ownership flag. CreateDelegate wraps a
 * getter so that every call builds a new list with all items marked owned. The constructors and
 * Add methods mark items owned or unowned as asked.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm.Delegates
{
	public static class ComputedListResult
	{
		public static ComputedGetter<ComputedListResult<T>> CreateDelegate<T>(Func<IEnumerable<T>> getter)
		{
			if (getter == null)
				throw new ArgumentNullException("getter");

			return () =>
			{
				var computedListResult = new ComputedListResult<T>();
				// A null result becomes an empty array, so a getter returning null yields zero
				// Values.
				computedListResult.AddOwnedValues(getter() ?? new T[0]);
				return computedListResult;
			};
		}
	}

	public class ComputedListResult<T>
	{
		public List<ComputedResult<T>> Values
		{
			get { return _Values; }
		}
		private readonly List<ComputedResult<T>> _Values = new List<ComputedResult<T>>();

		public ComputedListResult()
		{
		}

		public ComputedListResult(bool ownsValues, IEnumerable<T> values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			if (ownsValues)
				AddOwnedValues(values);
			else
				AddUnownedValues(values);
		}

		/// <summary>
		/// Calling this with no items after the flag gives an empty list.
		/// </summary>
		public ComputedListResult(bool ownsValues, params T[] values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			if (ownsValues)
				AddOwnedValues(values);
			else
				AddUnownedValues(values);
		}

		public void AddOwnedValues(IEnumerable<T> values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			foreach (var value in values)
			{
				AddOwnedValue(value);
			}
		}

		public void AddOwnedValue(T value)
		{
			// Marks the item owned even when it is not disposable, unlike the implicit conversion
			// in ComputedResult<T>.
			_Values.Add(ComputedResult.OwnedValue(value));
		}

		public void AddUnownedValues(IEnumerable<T> values)
		{
			if (values == null)
				throw new ArgumentNullException("values");

			foreach (var value in values)
			{
				AddUnownedValue(value);
			}
		}

		public void AddUnownedValue(T value)
		{
			// Unowned entries are never disposed by the property that stores them.
			_Values.Add(ComputedResult.UnownedValue(value));
		}
	}
}
