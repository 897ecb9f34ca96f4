using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	/// <summary>
	/// A property that fires a task that computes the value of the property and updates when the task completes.
	/// </summary>
	/// <typeparam name="TInput">Data-type for the input</typeparam>
	/// <typeparam name="TOutput">Data-type for the output</typeparam>
	public class AsyncComputedProperty<TInput, TOutput>
		: PropertyBase<TOutput>,
		IReadableProperty<TOutput>,
		IComputed,
		IDependentProperty,
		IPropertyWriteObserver
	{
		private readonly Func<TInput, CancellationToken, Task<TOutput>> _TaskFactory;
		private readonly IReadableProperty<TInput> _InputProperty;
		private CancellationTokenSource _CancellationTokenSource;
		private Task<TOutput> _ComputeTask;
		private volatile int _ComputeTaskSequence;

		private readonly Disposables _Disposables = new Disposables();

		/// <summary>
		/// Creates a instance of a async computed property
		/// </summary>
		/// <param name="propertyEventBus"></param>
		/// <param name="inputProperty">Input dependency</param>
		/// <param name="taskFactory">
		/// A factory that create a task that can compute the output value based on the input value asynchonously.
		/// This method is expected to complete without throwing.
		/// </param>
		public AsyncComputedProperty(
			IPropertyEventBus propertyEventBus,
			IReadableProperty<TInput> inputProperty,
			Func<TInput, CancellationToken, Task<TOutput>> taskFactory )
			: base( propertyEventBus, default( TOutput ) )
		{
			_InputProperty = inputProperty ?? throw new ArgumentNullException( nameof( inputProperty ) );
			_TaskFactory = taskFactory ?? throw new ArgumentNullException( nameof( taskFactory ) );

			_Disposables.Register( PropertyEventBus
				.SubscribeToWrites( this, _InputProperty ) );

			( (IPropertyWriteObserver)this ).OnChanged( _InputProperty );
		}

		/// <inheritdoc />
		public TOutput PeekValue => PeekInternalValue;

		/// <inheritdoc />
		public TOutput Value => InternalValue;

		object IReadableProperty.PeekValue => PeekValue;

		object IReadableProperty.Value => Value;

		bool IDependentProperty.DependsOn( IProperty property )
		{
			return ( _InputProperty as IDependentProperty )?.DependsOn( property ) == true;
		}

		IEnumerable<IProperty> IDependentProperty.GetDependencies()
		{
			IDependentProperty dependentProperty = _InputProperty as IDependentProperty;
			return dependentProperty == null ? Enumerable.Empty<IProperty>() : dependentProperty.GetDependencies();
		}

		void IPropertyWriteObserver.OnChanging( IProperty property )
		{
		}

		void IPropertyWriteObserver.OnChanged( IProperty property )
		{
			OnPending();
			CancelIfPending();
			_ComputeTaskSequence++;
			int sequence = _ComputeTaskSequence;
			_CancellationTokenSource = new CancellationTokenSource();
			CancellationToken token = _CancellationTokenSource.Token;
			_ComputeTask = _TaskFactory.Invoke( _InputProperty.PeekValue, token );
			_ComputeTask.ContinueWith( task => SetTaskResult( sequence, task, token ), TaskScheduler.FromCurrentSynchronizationContext() );
		}

		private void SetTaskResult( int sequence, Task<TOutput> task, CancellationToken cancellationToken )
		{
			if( sequence != _ComputeTaskSequence
				|| cancellationToken.IsCancellationRequested
				|| task.Status != TaskStatus.RanToCompletion )
			{
				OnCompleted();
				return;
			}

#pragma warning disable 420
			SetValueAndOwnership( task.Result, false );
#pragma warning restore 420
			OnCompleted();
		}

		private void CancelIfPending()
		{
			if( _CancellationTokenSource == null )
			{
				return;
			}
			_ComputeTaskSequence++; // just in case
			_CancellationTokenSource.Cancel();
			_CancellationTokenSource = null;
		}

		/// <inheritdoc />
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			if( !disposing )
			{
				return;
			}
			CancelIfPending();
			_Disposables.Dispose();
		}
	}
}
