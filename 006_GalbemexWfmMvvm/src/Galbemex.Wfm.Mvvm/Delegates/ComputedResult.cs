using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm.Delegates
{
	public static class ComputedResult
	{
		public static ComputedResult<T> UnownedValue<T>(T value)
		{
			return new ComputedResult<T>(value, false);
		}

		public static ComputedResult<T> OwnedValue<T>(T value)
		{
			return new ComputedResult<T>(value, true);
		}

		/// <summary>
		/// Ownership follows the value: only an IDisposable result is owned, and a null result
		/// never is.
		/// </summary>
		public static Func<TSource, ComputedResult<T>> ToComputedResultFunc<TSource, T>(this Func<TSource, T> func)
		{
			if (func == null)
				throw new ArgumentNullException("func");

			return source =>
			{
				var value = func(source);
				return new ComputedResult<T>(value, value is IDisposable);
			};
		}
		public static ComputedGetter<T> ToComputedResultFunc<T>(this Func<T> func)
		{
			if (func == null)
				throw new ArgumentNullException("func");

			return () =>
			{
				var value = func();
				return new ComputedResult<T>(value, value is IDisposable);
			};
		}
	}

	public struct ComputedResult<T>
	{
		private readonly T _Value;
		private readonly bool _IsDisposableOwnedByComputed;

		/// <summary>
		/// Internal, so outside code sets ownership through OwnedValue, UnownedValue or the
		/// implicit conversion.
		/// </summary>
		internal ComputedResult(T value, bool isDisposableOwnedByComputed)
		{
			_Value = value;
			_IsDisposableOwnedByComputed = isDisposableOwnedByComputed;
		}

		public T Value
		{
			get { return _Value; }
		}

		public bool IsDisposableOwnedByComputed
		{
			get { return _IsDisposableOwnedByComputed; }
		}

		/// <summary>
		/// This operator converts an instance of <see cref="T"/>  and its ownership into a struct tha holds that value and its ownership. 
		/// This trickery is significant because we want computedResultFuncs to be able to be converted to Funcs that return
		/// a (possibly anonymous) struct type from any 'get' block that returns a value.
		/// </summary>
		/// <param name="value"></param>
		// ReSharper disable once UnusedMember.Global
		public static implicit operator ComputedResult<T>(T value)
		{
			if (value is IDisposable)
				return new ComputedResult<T>(value, true);

			// Unlike ToComputedResultFunc, the conversion also owns a sequence of disposables, so
			// PropertyBase<T> disposes each item when the value is replaced.
			if (value is IEnumerable<IDisposable>)
				return new ComputedResult<T>(value, true);

			return new ComputedResult<T>(value, false);
		}
	}
}
