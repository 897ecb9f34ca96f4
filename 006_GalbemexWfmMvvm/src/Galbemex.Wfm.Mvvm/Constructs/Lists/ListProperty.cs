/*
 * Provides a list property backed by a BindingList that can also be read and written as untyped
 * object arrays. An optional factory supplies objects for BindingList.AddNew. Writing an array
 * passes the changes computed between the current items and the given ones to ApplyChanges.
 */
using System;
using System.Linq;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
    using System.Diagnostics;

    [DebuggerDisplay("{GetDebuggerDisplay()}")]
    public class ListProperty<T> : ListPropertyBase<T>, IReadableList, IWritableList
    {
        public ListProperty(IPropertyEventBus propertyEventBus)
            : base(propertyEventBus)
        {
        }

        /// <param name="addNew">Method that creates a new T-object. Executed when BindingList.AddNew is called.</param>
        public ListProperty(IPropertyEventBus propertyEventBus, Func<T> addNew)
            : this(propertyEventBus)
        {
            InternalList.AddingNew +=
                (s, e) =>
                {
                    if (e == null)
                    {
                        return;
                    }
                    var newObject = addNew();
                    // A factory returning null is treated as an error rather than letting AddNew
                    // continue without an object.
                    if (newObject == null)
                    {
                        throw new InvalidOperationException(String.Format("AddNew failed to create object og type {0}", typeof(T)));
                    }
                    e.NewObject = newObject;
                };
        }

        object[] IReadableList.GetItems()
        {
            // Returns a new array with each item boxed to object.
            return InternalList.Select(item => (object) item).ToArray();
        }

        void IWritableList.SetItems(object[] items)
        {
            if (items == null) { throw new ArgumentNullException(nameof(items)); }
            // Each item is cast to T, so an element of another type throws before any change is
            // applied.
            this.ApplyChanges(this.CalculateChanges(items.Select(item => (T) item).ToList()));
        }
    }
}
