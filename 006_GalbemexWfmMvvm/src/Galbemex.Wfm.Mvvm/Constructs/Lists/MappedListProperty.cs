using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
	/// <summary>
	/// A property that represents a source list which has been mapped with the given MapDelegate
	/// </summary>
	/// <typeparam name="TSource">Item type of input property</typeparam>
	/// <typeparam name="TTarget">Item type of output property</typeparam>
	public sealed class MappedListProperty<TSource, TTarget>
		: SourcedListProperty<TSource, TTarget>
	{
		private readonly Func<TSource, ComputedResult<TTarget>> _MapDelegate;
		private readonly Dictionary<TSource, ComputedResult<TTarget>> _ComputedResults;

		private readonly IEqualityComparer<TSource> _SourceEqualityComparer;

		/// <summary>
		/// Creates an instance of a mapped list property
		/// </summary>
		/// <param name="propertyEventBus">Event bus to relay events through</param>
		/// <param name="sourceList">The source list</param>
		/// <param name="mapDelegate">The mapping delegate which converts an item in the source list into an item in the target list</param>
		/// <param name="sourceEqualityComparer">
		/// (Optional) A alternate implementation of comparer that checks if a given item instance is mapped to an instance of the same value previously mapped
		/// </param>
		public MappedListProperty(
			IPropertyEventBus propertyEventBus,
			IListProperty<TSource> sourceList,
			Func<TSource, ComputedResult<TTarget>> mapDelegate,
			IEqualityComparer<TSource> sourceEqualityComparer = null )
			: base( propertyEventBus, sourceList )
		{
			if( mapDelegate == null )
			{
				throw new ArgumentNullException( nameof( mapDelegate ) );
			}
			_MapDelegate = mapDelegate;
			_SourceEqualityComparer = sourceEqualityComparer ?? EqualityComparer<TSource>.Default;
			_ComputedResults = new Dictionary<TSource, ComputedResult<TTarget>>( _SourceEqualityComparer );
			InternalResetItems( sourceList );
		}

		/// <inheritdoc />
		protected override void InternalItemChanged( int newIndex, TSource changedItem )
		{
		}

		/// <inheritdoc />
		protected override void InternalMoveItem( int oldIndex, int newIndex, TSource movedItem )
		{
			throw new NotSupportedException( "Moving items is not supported" );
		}

		/// <inheritdoc />
		protected override void InternalRemoveItem( int newIndex, TSource removedItem )
		{
			RemoveAt( newIndex );
			if( IsSourceMapped( removedItem ) )
			{
				return;
			}
			UnmapItem( removedItem );
		}

		/// <inheritdoc />
		protected override void InternalAddItem( int newIndex, TSource newItem )
		{
			ComputedResult<TTarget> mappedItem = MapItem( newItem );
			Insert( newIndex, mappedItem.Value );
		}

		/// <inheritdoc />
		protected override void InternalResetItems( IEnumerable<TSource> listSource )
		{
			foreach( ComputedResult<TTarget> result in _ComputedResults.Values.ToArray() )
			{
				UnmapItem( result );
			}
			_ComputedResults.Clear();
			
			try
			{
				OnChanging();
				InternalList.RaiseListChangedEvents = false;
				InternalList.Clear();

				foreach( TSource item in listSource )
				{
					ComputedResult<TTarget> mappedItem = MapItem( item );

					Add( mappedItem.Value );
				}
			}
			finally
			{
				InternalList.RaiseListChangedEvents = true;
				InternalList.ResetBindings();
				OnChanged();
			}
		}

		private bool IsSourceMapped( TSource item )
		{
			return SourceList.Any( p => _SourceEqualityComparer.Equals( item, p ) );
		}

		private void UnmapItem( TSource item )
		{
			if( _ComputedResults.TryGetValue( item, out ComputedResult<TTarget> computedTarget ) == false )
			{
				return;
			}
			_ComputedResults.Remove( item );
			UnmapItem( computedTarget );
		}

		private void UnmapItem( ComputedResult<TTarget> computedResult )
		{
			if( !computedResult.IsDisposableOwnedByComputed )
			{
				return;
			}
			var disposable = computedResult.Value as IDisposable;
			if( disposable == null )
			{
				return;
			}
			disposable.Dispose();
		}

		private ComputedResult<TTarget> MapItem( TSource source )
		{
			if( _ComputedResults.TryGetValue( source, out ComputedResult<TTarget> existing ) )
			{
				return existing;
			}
			ComputedResult<TTarget> mappedItem = _MapDelegate( source );
			_ComputedResults[ source ] = mappedItem;
			return mappedItem;
		}

		/// <inheritdoc />
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			if( !disposing )
			{
				return;
			}
			foreach( ComputedResult<TTarget> result in _ComputedResults.Values.ToArray() )
			{
				UnmapItem( result );
			}
		}

		/// <inheritdoc />
		protected override void InternalItemReplaced( int newIndex, TSource changedItem, TSource changedToItem )
		{
			this[ newIndex ] = MapItem( changedToItem ).Value;
			if( IsSourceMapped( changedItem ) )
			{
				return;
			}
			UnmapItem( changedItem );
		}
	}

}
