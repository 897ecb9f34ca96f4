using System;
using System.Collections.Generic;
using System.ComponentModel;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
	/// <summary>
	/// A base class that represents a list property that depends on another list property
	/// </summary>
	/// <typeparam name="TSource">Item type of input property</typeparam>
	/// <typeparam name="T">Item type of output property</typeparam>
	public abstract class SourcedListProperty<TSource, T>
		: ListPropertyBase<T>,
		IBindingList,
		IDependentProperty
	{
		private readonly IListProperty<TSource> _SourceList;
		private readonly List<TSource> _MirrorList = new List<TSource>();

		/// <summary>
		/// An event handler for when an element has been replaced in the internal list
		/// </summary>
		/// <param name="newIndex">New index for element in target list</param>
		/// <param name="changedItem">Changed element in source list</param>
		/// <param name="changedToItem">New element in source list</param>
		protected abstract void InternalItemReplaced( int newIndex, TSource changedItem, TSource changedToItem );

		/// <summary>
		/// An event handler for when an element has changed in the internal list
		/// </summary>
		/// <param name="newIndex">New index for element in target list</param>
		/// <param name="changedItem">Changed element in source list</param>
		protected abstract void InternalItemChanged( int newIndex, TSource changedItem );

		/// <summary>
		/// An event handler for when an element has been moved in the internal list
		/// </summary>
		/// <param name="oldIndex">Old index of element in target list</param>
		/// <param name="newIndex">New index for element in target list</param>
		/// <param name="movedItem">Moved element in source list</param>
		protected abstract void InternalMoveItem( int oldIndex, int newIndex, TSource movedItem );

		/// <summary>
		/// An event handler for when an element has been removed in the internal list
		/// </summary>
		/// <param name="newIndex">New index of element in target list</param>
		/// <param name="removedItem">Removed element in source list</param>
		protected abstract void InternalRemoveItem( int newIndex, TSource removedItem );

		/// <summary>
		/// An event handler for when an element has been added in the internal list
		/// </summary>
		/// <param name="newIndex">New index of element in target list</param>
		/// <param name="newItem">New element in source list</param>
		protected abstract void InternalAddItem( int newIndex, TSource newItem );

		/// <summary>
		/// An event handler for when the internal list and values has been reset
		/// </summary>
		/// <param name="listSource">A view to items from the source list</param>
		protected abstract void InternalResetItems( IEnumerable<TSource> listSource );

		/// <summary>
		/// Creates a instance of the source list property
		/// </summary>
		/// <param name="propertyEventBus">Event bus to relay events through</param>
		/// <param name="sourceList">The property to depend on</param>
		protected SourcedListProperty( IPropertyEventBus propertyEventBus, IListProperty<TSource> sourceList )
			: base( propertyEventBus )
		{
			if( sourceList == null )
			{
				throw new ArgumentNullException( nameof( sourceList ) );
			}
			var sourceBindingList = sourceList as IBindingList;
			if( sourceList is IBindingList == false )
			{
				throw new ArgumentException( "sourceList must implement IBindingList", nameof( sourceList ) );
			}
			_SourceList = sourceList;
			_MirrorList.AddRange( sourceList );
			sourceBindingList.ListChanged += SourceListChanged;
		}

		/// <summary>
		/// Protected accessor for inheritors
		/// </summary>
		protected IListProperty<TSource> SourceList => _SourceList;

		private void SourceListChanged( object sender, ListChangedEventArgs e )
		{
			switch( e.ListChangedType )
			{
			case ListChangedType.Reset:
				_MirrorList.Clear();
				_MirrorList.AddRange( _SourceList );
				InternalResetItems( _SourceList );
				break;
			case ListChangedType.ItemAdded:
			{
				TSource newItem = _SourceList[ e.NewIndex ];
				_MirrorList.Insert( e.NewIndex, newItem );
				if( newItem == null )
				{
					throw new InvalidOperationException( "Mvvm lists does not support null reference elements" );
				}
				InternalAddItem( e.NewIndex, newItem );
				break;
			}
			case ListChangedType.ItemDeleted:
			{
				TSource removedItem = _MirrorList[ e.NewIndex ];
				_MirrorList.RemoveAt( e.NewIndex );
				if( removedItem == null )
				{
					throw new InvalidOperationException( "Mvvm lists does not support null reference elements" );
				}
				InternalRemoveItem( e.NewIndex, removedItem );
				break;
			}
			case ListChangedType.ItemMoved:
			{
				TSource movedItem = _MirrorList[ e.OldIndex ];
				_MirrorList.RemoveAt( e.OldIndex );
				_MirrorList.Insert( e.NewIndex, movedItem );
				if( movedItem == null )
				{
					throw new InvalidOperationException( "Mvvm lists does not support null reference elements" );
				}
				InternalMoveItem( e.OldIndex, e.NewIndex, movedItem );
				break;
			}
			case ListChangedType.ItemChanged:
			{
				TSource oldItem = _MirrorList[ e.NewIndex ];
				TSource changedToItem = _SourceList[ e.NewIndex ];
				_MirrorList[ e.NewIndex ] = changedToItem;
				if( oldItem == null || changedToItem == null )
				{
					throw new InvalidOperationException( "Mvvm lists does not support null reference elements" );
				}
				if( ReferenceEquals( oldItem, changedToItem ) )
				{
					// item style object didn't fire an itemreplaced event
					InternalItemChanged( e.NewIndex, changedToItem );
				}
				else
				{
					// item style object fired an itemreplaced event
					InternalItemReplaced( e.NewIndex, oldItem, changedToItem );
				}
				break;
			}
			case ListChangedType.PropertyDescriptorAdded:
			case ListChangedType.PropertyDescriptorDeleted:
			case ListChangedType.PropertyDescriptorChanged:
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		#region IDependentProperty

		/// <inheritdoc />
		public bool DependsOn( IProperty property )
		{
			if( property == null )
			{
				throw new ArgumentNullException( nameof( property ) );
			}
			return property == _SourceList;
		}

		/// <inheritdoc />
		public IEnumerable<IProperty> GetDependencies()
		{
			yield return _SourceList;
		}

		#endregion

		/// <inheritdoc />
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			if( !disposing )
			{
				return;
			}
			( (IBindingList)_SourceList ).ListChanged -= SourceListChanged;
		}

		/// <inheritdoc />
		bool IBindingList.AllowNew => false;

		/// <inheritdoc />
		bool IBindingList.AllowEdit => false;

		/// <inheritdoc />
		bool IBindingList.AllowRemove => false;
	}
}
