/*
 * Keeps the list in a BindingList and wraps each change in OnChanging/OnChanged notifications on
 * the property event bus, while each read calls OnRead so dependency tracking can see it. After a
 * change, FigureOutCollectionChanges diffs a shadow copy (_PreviousValues) against the live list,
 * raises one CollectionChanged event per insert, delete or replace, and edits the shadow to match.
 * A Reset event empties the shadow, so the next diff reports every current item as an Add.
 * BeginChange/EndChange nest scopes in which single-item edits don't raise their own
 * changing/changed notifications. The BindingList's own ListChanged events are passed on through
 * the explicit IBindingList event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
	/// <summary>
	/// An property that holds a list which can't be changed without notifying subscribers of changes made to the list.
	/// </summary>
	/// <typeparam name="T">Type of element in the list</typeparam>
	public class ListPropertyBase<T>
		: PropertyBase,
		IListProperty<T>,
		IBindingList
	{
		/// <summary>
		/// Backing store for all items; its ListChanged events are passed on to IBindingList
		/// subscribers by InternalListChanged.
		/// </summary>
		private readonly BindingList<T> _InternalList = new BindingList<T>();
		/// <summary>
		/// Shadow of the list as last reported through CollectionChanged; the diff compares it with
		/// _InternalList, and it is edited step by step so event indexes stay consistent.
		/// </summary>
		private readonly List<T> _PreviousValues = new List<T>();

		/// <summary>
		/// Creates a instance of a list property base class
		/// </summary>
		/// <param name="propertyEventBus"></param>
		protected ListPropertyBase( IPropertyEventBus propertyEventBus )
			: base( propertyEventBus )
		{
			// Unhooked in Dispose; until then every BindingList change also reaches
			// IBindingList.ListChanged subscribers.
			_InternalList.ListChanged += InternalListChanged;
		}

		/// <inheritdoc />
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			if( !disposing )
			{
				return;
			}
			_InternalList.ListChanged -= InternalListChanged;
		}

		/// <inheritdoc />
		public void ClearAndAddRange( IEnumerable<T> items )
		{
			if( items == null )
			{
				throw new ArgumentNullException( nameof( items ) );
			}

			// Materialized once so Any and the later loop don't enumerate a lazy source twice.
			IList<T> listItems = items as IList<T> ?? items.ToList();

			// Empty input goes through Clear, which raises a Reset even if the list is already
			// empty.
			if( listItems.Any() == false )
			{
				Clear();
				return;
			}

			// Calls OnChanging directly rather than FireOnChanging, so the notification is sent
			// even inside a BeginChange scope.
			OnChanging();
			InternalClear();
			// The Reset empties the shadow, so the diff after adding reports each item as an Add;
			// for items [a, b] that is a Reset, then Add a, then Add b.
			OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );
			InternalAddRange( listItems );
			FigureOutCollectionChanges();
			OnChanged();
		}

		/// <summary>
		/// Protected accessor for inheritors
		/// </summary>
		protected BindingList<T> InternalList => _InternalList;

		/// <inheritdoc />
		public void AddRange( IEnumerable<T> items )
		{
			if( items == null )
			{
				throw new ArgumentNullException( nameof( items ) );
			}
			// Same single materialization as in ClearAndAddRange; empty input returns without any
			// notification.
			IList<T> listItems = items as IList<T> ?? items.ToList();

			if( listItems.Any() == false )
			{
				return;
			}

			OnChanging();
			InternalAddRange( listItems );
			FigureOutCollectionChanges();
			OnChanged();
		}

		/// <summary>
		/// Adds items one at a time, so the BindingList raises one ItemAdded ListChanged event per
		/// item.
		/// </summary>
		private void InternalAddRange( IList<T> list )
		{
			foreach( T item in list )
			{
				_InternalList.Add( item );
			}
		}

		#region ICollection

		/// <inheritdoc />
		public IEnumerator<T> GetEnumerator()
		{
			OnRead();
			return _InternalList.GetEnumerator();
		}

		/// <inheritdoc />
		/// <summary>
		/// Adds a item to the end of list and notifies all subscribers of changes
		/// </summary>
		public void Add( T item )
		{
			FireOnChanging();
			_InternalList.Add( item );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		/// <inheritdoc />
		/// <summary>
		/// Clears the list of all elements and notifies subscribers of the change
		/// </summary>
		public void Clear()
		{
			// An empty list still raises a Reset for CollectionChanged listeners, but sends no
			// changing/changed notification because nothing changed.
			if( InternalList.Count == 0 )
			{
				OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );
				return;
			}
			FireOnChanging();
			InternalClear();
			OnCollectionChanged( new NotifyCollectionChangedEventArgs( NotifyCollectionChangedAction.Reset ) );
			FireOnChanged();
		}

		private void InternalClear()
		{
			_InternalList.Clear();
		}

		/// <inheritdoc />
		public bool Contains( T item )
		{
			OnRead();
			return _InternalList.Contains( item );
		}

		/// <inheritdoc />
		public void CopyTo( T[] array, int arrayIndex )
		{
			OnRead();
			_InternalList.CopyTo( array, arrayIndex );
		}

		/// <inheritdoc />
		/// <summary>
		/// Removes a element from the list and notifies all subscribers of changes
		/// </summary>
		public bool Remove( T item )
		{
			FireOnChanging();
			bool returnValue = _InternalList.Remove( item );
			FigureOutCollectionChanges();
			FireOnChanged();
			return returnValue;
		}

		/// <inheritdoc />
		/// <summary>
		/// Returns the amount of elements contained within the list
		/// </summary>
		public int Count
		{
			get
			{
				OnRead();
				return _InternalList.Count;
			}
		}

		/// <inheritdoc />
		bool ICollection<T>.IsReadOnly => ( (ICollection<T>)_InternalList ).IsReadOnly;

		#endregion

		#region IList

		/// <inheritdoc />
		public int IndexOf( T item )
		{
			OnRead();
			return _InternalList.IndexOf( item );
		}

		/// <inheritdoc />
		/// <summary>
		/// Inserts a item at the given index in the list and notifies subscribers of any changed made
		/// </summary>
		public void Insert( int index, T item )
		{
			FireOnChanging();
			_InternalList.Insert( index, item );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		/// <inheritdoc />
		/// <summary>
		/// Removes a element at a given index from the list and notifies all subscribers of any changes made
		/// </summary>
		public void RemoveAt( int index )
		{
			FireOnChanging();
			_InternalList.RemoveAt( index );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		/// <inheritdoc />
		/// <summary>
		/// Get or sets a element at a given index. Notifies all subscribers of any changes made
		/// </summary>
		/// <param name="index">Index of element to return or update</param>
		public T this[ int index ]
		{
			get
			{
				OnRead();
				return _InternalList[ index ];
			}
			set
			{
				// For value types T both operands are boxed separately, so ReferenceEquals is
				// false and the assignment always goes ahead.
				if( ReferenceEquals( _InternalList[ index ], value ) )
				{
					return;
				}
				FireOnChanging();
				_InternalList[ index ] = value;
				FigureOutCollectionChanges();
				FireOnChanged();
			}
		}

		#endregion

		#region Nested changes

		/// <summary>
		/// Depth of open BeginChange scopes; zero means single-item edits notify on their own.
		/// </summary>
		private int _NestedChangingScopes;

		/// <summary>
		/// Starts a change scope
		/// </summary>
		protected void BeginChange()
		{
			_NestedChangingScopes++;
			// Only the outermost scope sends OnChanging, and the EndChange that brings the count
			// back to zero sends the matching OnChanged.
			if( _NestedChangingScopes == 1 )
			{
				OnChanging();
			}
		}

		/// <summary>
		/// Completes a change scope
		/// </summary>
		protected void EndChange()
		{
			_NestedChangingScopes--;
			if( _NestedChangingScopes == 0 )
			{
				OnChanged();
			}
		}

		private void FireOnChanging()
		{
			// Inside a scope the notification is left to BeginChange/EndChange, so a batch of
			// edits yields one changing/changed pair.
			if( _NestedChangingScopes == 0 )
			{
				OnChanging();
			}
		}

		private void FireOnChanged()
		{
			if( _NestedChangingScopes == 0 )
			{
				OnChanged();
			}
		}

		#endregion

		#region CollectionChanged

		/// <inheritdoc />
		public event NotifyCollectionChangedEventHandler CollectionChanged;

		/// <summary>
		/// Triggers a event on <see cref="CollectionChanged"/>
		/// </summary>
		/// <param name="e">Event args</param>
		protected virtual void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
		{
			// The shadow is emptied before handlers run, so the next diff treats every item as
			// new.
			if( e?.Action == NotifyCollectionChangedAction.Reset )
			{
				_PreviousValues.Clear();
			}
			NotifyCollectionChangedEventHandler handlers = CollectionChanged;
			if( handlers == null )
			{
				return;
			}
			// Handlers run with reads ignored, so anything they read is not recorded as a
			// dependency of a computation being tracked at that moment.
			using( PropertyEventBus.TrackReads( IgnoreReadPropertyObserver.Instance ) )
			{
				handlers.Invoke( this, e );
			}
		}

		private void FigureOutCollectionChanges()
		{
			// Diffs the shadow (old) against the live list (new); the loop then replays each step
			// onto the shadow.
			List<DiffExtensions.DiffChange<T>> collectionChanges
				= DiffExtensions.CalculateChanges<T>( _PreviousValues, _InternalList );
			// Running position in the shadow as it is rewritten; Match, Insert and Replace move it
			// forward, Delete doesn't because the next old element slides into that slot. If old
			// [a, b, c] and new [a, c] give Match, Delete, Match, then index is 1 at the Delete, b
			// is reported removed at 1, and the shadow becomes [a, c].
			int index = 0;
			foreach( DiffExtensions.DiffChange<T> collectionChange in collectionChanges )
			{
				switch( collectionChange.Operation )
				{
				case DiffLib.DiffOperation.Match:
					index++;
					break;
				case DiffLib.DiffOperation.Insert:
					// The Add event's position comes from the diff's Index, while the shadow
					// insert uses the running index.
					OnCollectionChanged( new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Add,
						collectionChange.Element,
						collectionChange.Index ) );
					_PreviousValues.Insert( index, collectionChange.Element );
					index++;
					break;
				case DiffLib.DiffOperation.Delete:
					OnCollectionChanged( new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Remove,
						_PreviousValues[ index ],
						index ) );
					_PreviousValues.RemoveAt( index );
					break;
				case DiffLib.DiffOperation.Replace:
					// The Replace event carries the new element, the shadow's old element, and the
					// running index.
					OnCollectionChanged( new NotifyCollectionChangedEventArgs(
						NotifyCollectionChangedAction.Replace, collectionChange.Element,
						_PreviousValues[ index ],
						index ) );
					_PreviousValues[ index ] = collectionChange.Element;
					index++;
					break;
				case DiffLib.DiffOperation.Modify:
					// Modify raises no event and leaves the index where it is.
					break;
				default:
					throw new ArgumentOutOfRangeException();
				}
			}
		}

		#endregion

		#region IList-implementation

		IEnumerator IEnumerable.GetEnumerator()
		{
			OnRead();
			return ( (IEnumerable)_InternalList ).GetEnumerator();
		}

		object ICollection.SyncRoot => ( (ICollection)_InternalList ).SyncRoot;

		bool ICollection.IsSynchronized => ( (ICollection)_InternalList ).IsSynchronized;

		void ICollection.CopyTo( Array array, int index )
		{
			OnRead();
			( (ICollection)_InternalList ).CopyTo( array, index );
		}

		int ICollection.Count
		{
			get
			{
				OnRead();
				return _InternalList.Count;
			}
		}

		int IList.Add( object value )
		{
			FireOnChanging();
			int returnValue = ( (IList)_InternalList ).Add( value );
			FigureOutCollectionChanges();
			FireOnChanged();
			return returnValue;
		}

		bool IList.Contains( object value )
		{
			OnRead();
			return ( (IList)_InternalList ).Contains( value );
		}

		void IList.Clear()
		{
			Clear();
		}

		int IList.IndexOf( object value )
		{
			OnRead();
			return ( (IList)_InternalList ).IndexOf( value );
		}


		void IList.Insert( int index, object value )
		{
			FireOnChanging();
			( (IList)_InternalList ).Insert( index, value );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		void IList.Remove( object value )
		{
			FireOnChanging();
			( (IList)_InternalList ).Remove( value );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		void IList.RemoveAt( int index )
		{
			FireOnChanging();
			( (IList)_InternalList ).RemoveAt( index );
			FigureOutCollectionChanges();
			FireOnChanged();
		}

		object IList.this[ int index ]
		{
			get
			{
				OnRead();
				return ( (IList)_InternalList )[ index ];
			}
			set
			{
				// The == here compares object references, so boxed values never match and always
				// count as a change.
				if( ( (IList)_InternalList )[ index ] == value )
				{
					return;
				}
				FireOnChanging();
				( (IList)_InternalList )[ index ] = value;
				FigureOutCollectionChanges();
				FireOnChanged();
			}
		}

		bool IList.IsReadOnly => ( (IList)_InternalList ).IsReadOnly;

		bool IList.IsFixedSize => ( (IList)_InternalList ).IsFixedSize;

		#endregion

		#region IBindingList

		/// <summary>
		/// Passed straight to the BindingList with no changing/changed notification and no diff;
		/// only the ListChanged event passed on reports it.
		/// </summary>
		object IBindingList.AddNew()
		{
			return ( (IBindingList)_InternalList ).AddNew();
		}

		void IBindingList.AddIndex( PropertyDescriptor property )
		{
			( (IBindingList)_InternalList ).AddIndex( property );
		}

		void IBindingList.ApplySort( PropertyDescriptor property, ListSortDirection direction )
		{
			( (IBindingList)_InternalList ).ApplySort( property, direction );
		}

		int IBindingList.Find( PropertyDescriptor property, object key )
		{
			return ( (IBindingList)_InternalList ).Find( property, key );
		}

		void IBindingList.RemoveIndex( PropertyDescriptor property )
		{
			( (IBindingList)_InternalList ).RemoveIndex( property );
		}

		void IBindingList.RemoveSort()
		{
			( (IBindingList)_InternalList ).RemoveSort();
		}

		bool IBindingList.AllowNew => ( (IBindingList)_InternalList ).AllowNew;

		bool IBindingList.AllowEdit => ( (IBindingList)_InternalList ).AllowEdit;

		bool IBindingList.AllowRemove => ( (IBindingList)_InternalList ).AllowRemove;

		bool IBindingList.SupportsChangeNotification => ( (IBindingList)_InternalList ).SupportsChangeNotification;

		bool IBindingList.SupportsSearching => ( (IBindingList)_InternalList ).SupportsSearching;

		bool IBindingList.SupportsSorting => ( (IBindingList)_InternalList ).SupportsSorting;

		bool IBindingList.IsSorted => ( (IBindingList)_InternalList ).IsSorted;

		PropertyDescriptor IBindingList.SortProperty => ( (IBindingList)_InternalList ).SortProperty;

		ListSortDirection IBindingList.SortDirection => ( (IBindingList)_InternalList ).SortDirection;

		private ListChangedEventHandler _ListChanged;

		event ListChangedEventHandler IBindingList.ListChanged
		{
			add
			{
				// Subscribers are kept here rather than on the BindingList, so InternalListChanged
				// can raise the event with this property as sender.
				_ListChanged += value;
			}
			remove
			{
				_ListChanged -= value;
			}
		}

		private void InternalListChanged( object sender, ListChangedEventArgs e )
		{
			ListChangedEventHandler handlers = _ListChanged;
			if( handlers == null )
			{
				return;
			}
			// As with CollectionChanged, reads made by ListChanged handlers are not tracked as
			// dependencies.
			using( PropertyEventBus.TrackReads( IgnoreReadPropertyObserver.Instance ) )
			{
				handlers.Invoke( this, e );
			}
		}

		#endregion
	}
}
