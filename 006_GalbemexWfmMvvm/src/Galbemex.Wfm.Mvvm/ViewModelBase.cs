using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Galbemex.Wfm.Mvvm.Constructs.Annotations;
using Galbemex.Wfm.Mvvm.Constructs.Commands;
using Galbemex.Wfm.Mvvm.Constructs.ComputedProperties;
using Galbemex.Wfm.Mvvm.Constructs.Lists;
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.Constructs.Signals;
using Galbemex.Wfm.Mvvm.Constructs.Triggers;
using Galbemex.Wfm.Mvvm.Constructs.Validation;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.ExtensionMethods;
using Galbemex.Wfm.Mvvm.HelperModels;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm
{
    /// <summary>
    /// Provides a base for view models in an MVVM, where a view model is
    /// an object that exposes properties and commands through which a GUI
    /// will react and interplay.
    /// </summary>
    public abstract class ViewModelBase : DisposableMvvmBase, INotifyPropertyChanged, IProperty, IDataErrorInfo
    {
        #region Fields and defaults

        /// <summary>
        /// This is the defer, in milliseconds, for ComputedList overloads given no Defer, Throttle
        /// or delayer. Defer.FromMilliseconds(1) batches a burst of source changes before the list
        /// is recomputed.
        /// </summary>
        private const int DefaultComputedListDeferral = 1;

        // The disposables collection keeps track of properties and other
        // objects created within the view model that should be disposed
        // when the view model is disposed.
        private readonly DisposablesCollection _Disposables = new DisposablesCollection();

        // A reference to the context within which the view model is operating.
        private readonly IOwnerContext _OwnerContext;

        // Event-related properties.
        private readonly ViewModelBaseEvents _Events;

        // All properties container.
        internal readonly ViewModelProperties Properties;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new view model instance with the given context (optional).
        /// </summary>
        protected ViewModelBase(IOwnerContext ownerContext = null)
        {
            // Properties must exist before _Events is built, because the events object receives
            // the container. The _Disposables field initializer has already run at this point, so
            // Disposables.Register is usable here.
            Properties = new ViewModelProperties();
            // Only a context created here is registered for disposal. A context passed in by the
            // caller stays owned by the caller and may be shared with other view models.
            _OwnerContext = ownerContext ?? Disposables.Register(new OwnerContext());

            _Events = new ViewModelBaseEvents(this,
                _OwnerContext.PropertyEventBus,
                Properties);

            // The bus is notified only after every field is assigned, so a bus that inspects the
            // new view model sees its properties container and events wired up.
            _OwnerContext.PropertyEventBus.OnCreating(this);
        }

        #endregion

        #region Disposables

        /// <summary>
        /// Gets the collection of disposables.
        /// </summary>
        protected DisposablesCollection Disposables => _Disposables;

        /// <summary>
        /// Gets the owner context.
        /// </summary>
        protected IOwnerContext OwnerContext => _OwnerContext;

        #endregion

        /// <summary>
        /// Gets the property event bus for the view model.
        /// </summary>
        IPropertyEventBus IProperty.PropertyEventBus => OwnerContext.PropertyEventBus;

        #region Defer / Throttle

        /// <summary>
        /// Completes any running deferral actions; this effectively adds the last part of the
        /// value publishing, without waiting for the delay.
        /// </summary>
        protected void CompleteNow()
        {
            // Only properties implementing IDelayedProperty are affected. Plain properties are
            // skipped.
            foreach (var item in Properties.GetProperties().OfType<IDelayedProperty>())
            {
                item.CompleteNow();
            }
        }

        #endregion

        #region PropertyChanged / events

        /// <summary>
        /// Raised when this view model model changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // The handlers are stored by the events object, not by this class, so _Events.Dispose
            // releases them.
            add => _Events.PropertyChanged += value;
            remove => _Events.PropertyChanged -= value;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Registers the read on the specified property with an owner context. Should only be used for properties that do not
        /// provide notifications of property updates (such as system clock values).
        /// </summary>
        /// <param name="property">The property that should be signalled as 'read'.</param>
        protected void RegisterRead(IProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // This is for sources without change notifications. Reporting the read to the bus lets
            // dependents that read this property be tracked as though the read came from a
            // notifying property.
            _OwnerContext.PropertyEventBus.OnRead(property);
        }

        /// <summary>
        /// Disposes the view model.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The base class runs its disposal first. When called from a finalizer (disposing is
            // false) the method returns before touching names, events, disposables or properties,
            // because those are managed objects that may already have been finalized.
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            // Names are removed while the event bus is still reachable. If the owner context was
            // created by this view model, it sits in _Disposables and is only released two lines
            // further down.
            UnregisterNames();
            _Events.Dispose();
            // Releases everything added to Disposables: the subscriptions from
            // WhenChanging/WhenChanged, the delayers made from Defer and Throttle values, and the
            // owner context if this view model created it. A context supplied by the caller is
            // never added here, so it outlives the view model.
            _Disposables.Dispose();
            Properties.Dispose();

            // The bus is told about the disposal last, after everything the view model holds has
            // been released. Listeners therefore never see a half-disposed view model still
            // reported as alive.
            _OwnerContext.PropertyEventBus.OnDisposed(this);
        }

        #endregion

        #region Expose

        /// <summary>
        /// Exposes an existing property under the given name.
        /// </summary>
        /// <returns></returns>
        /// <param name="name"></param>
        /// <param name="property"></param>
        /// <typeparam name="T"></typeparam>
        protected T Expose<T>(string name, T property)
            where T : IProperty
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // This is the only path here that registers with ViewModelExposesProperty. Every
            // factory method below registers with ViewModelOwnsProperty.
            return RegisterProperty(property, name, PropertyOwnership.ViewModelExposesProperty);
        }

        #endregion

        #region IDataErrorInfo implementation

        string IDataErrorInfo.this[string columnName] {
            get {
                // A null column name or a name that no registered property carries returns an
                // empty string. WPF and WinForms bindings read this as "no error" rather than
                // failing.
                if (columnName == null || !Properties.TryGetPropertyByName(columnName, out var property))
                {
                    return string.Empty;
                }

                // The messages are collected from every registered annotator whose current
                // annotation is an Error or Missing and which depends on the looked-up property.
                // Annotators that do not implement IDependentProperty are skipped, so they never
                // contribute here. Info-type or null annotations are also dropped. The query is
                // rebuilt on every read, so it always reflects the annotators' current values.
                var errors = Properties.GetProperties()
                    .OfType<IAnnotator>()
                    .Select(annotator => new
                    {
                        annotator,
                        annotation = annotator.Value,
                    })
                    .Where(d => d.annotation != null)
                    .Where(d => d.annotation.Type == AnnotationType.Error
                        || d.annotation.Type == AnnotationType.Missing)
                    .Select(d => new
                    {
                        d.annotator,
                        d.annotation,
                        dependentAnnotator = d.annotator as IDependentProperty,
                    })
                    .Where(d => d.dependentAnnotator != null)
                    .Where(d => d.dependentAnnotator.DependsOn(property))
                    .Select(d => d.annotation)
                    .Select(annotation => annotation.Message);

                // Messages are joined with newlines. For example, two matching annotators with
                // messages "Required" and "Too long" give "Required" + Environment.NewLine + "Too
                // long". When nothing matches, string.Join of an empty sequence gives an empty
                // string, which means "valid".
                return string.Join(Environment.NewLine, errors);
            }
        }

        /// <summary>
        /// Errors are only reported per property through the indexer. The object-level error is
        /// always empty.
        /// </summary>
        string IDataErrorInfo.Error => string.Empty;

        #endregion

        #region Name registration

        internal void RegisterName(IProperty property, string name)
        {
            // Registration of names is an optional feature; if we have a
            // config supporting it, it will be through the property event
            // bus interface.
            if (OwnerContext.PropertyEventBus is INameAwarePropertyEventBus nameAware)
            {
                // The name is prefixed with the runtime type of the derived view model. For
                // example, a subclass OrderViewModel registering "Total" gives
                // "OrderViewModel.Total". A bus without INameAwarePropertyEventBus makes this a
                // no-op.
                nameAware.RegisterName(this, property, GetType().Name + "." + name);
            }
        }

        internal void UnregisterNames()
        {
            (OwnerContext.PropertyEventBus as INameAwarePropertyEventBus)
                ?.UnregisterNames(this);
        }

        #endregion

        #region Register

        /// <summary>
        /// Registers an existing property under the given name in the
        /// view model, and returns the property.
        /// </summary>
        /// <returns></returns>
        protected T RegisterProperty<T>(T property, string name, PropertyOwnership ownership)
            where T : IProperty
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // Every property is added to the container, even with an empty name, so unnamed
            // properties are still disposed with the view model and still reached by CompleteNow
            // and the error lookup.
            Properties.Register(property, name, ownership);

            // Null, empty or whitespace-only names skip name registration and the OnExposed
            // notification. Such a property is tracked but never announced under a name.
            if (!string.IsNullOrWhiteSpace(name))
            {
                // Name registration happens before OnExposed, and both use the same composed
                // "TypeName.name" string.
                RegisterName(property, name);

                OwnerContext.PropertyEventBus.OnExposed(
                    property,
                    GetType().Name + "." + name);
            }

            return property;
        }

        /// <summary>
        /// Registers an existing property in the view model, and returns the
        /// property.
        /// </summary>
        /// <returns></returns>
        protected T RegisterProperty<T>(T property, PropertyOwnership ownership)
            where T : IProperty
        {
            return RegisterProperty(property, string.Empty, ownership);
        }

        #endregion

        #region Exposure: Activity

        /// <summary>
        /// Exposes a property with the given type, that provides activity functionality.
        /// </summary>
        protected IActivityProperty Activity(params IProperty[] properties)
        {
            return Activity(string.Empty, properties);
        }

        /// <summary>
        /// Exposes a property with the given type under the given name, that provides
        /// activity functionality.
        /// </summary>
        protected IActivityProperty Activity(string name, params IProperty[] properties)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The tracked properties are passed as they are, and an empty array is accepted here.
            return RegisterProperty(
                new ActivityProperty(
                    this.OwnerContext.PropertyEventBus,
                    properties),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Asynchronous computing

        /// <summary>
        /// Exposes a property that provides asynchronous computing with a delayed start.
        /// </summary>
        protected IReadableProperty<T> AsyncComputed<TAsyncInput, TAsyncOutput, T>(
            Defer deferStartBy,
            Func<TAsyncInput> inputGetter,
            Func<TAsyncInput, CancellationToken, Task<TAsyncOutput>> taskFactory,
            Func<TAsyncOutput, ComputedResult<T>> propertyValue)
        {
            return AsyncComputed(
                string.Empty,
                deferStartBy,
                inputGetter,
                taskFactory,
                propertyValue);
        }

        /// <summary>
        /// Exposes a property with the given name that provides asynchronous computing
        /// with a delayed start.
        /// </summary>
        protected IReadableProperty<T> AsyncComputed<TAsyncInput, TAsyncOutput, T>(
            string name,
            Defer deferStartBy,
            Func<TAsyncInput> inputGetter,
            Func<TAsyncInput, CancellationToken, Task<TAsyncOutput>> taskFactory,
            Func<TAsyncOutput, ComputedResult<T>> propertyValue)
        {
            if (taskFactory == null)
            {
                throw new ArgumentNullException(nameof(taskFactory));
            }

            if (propertyValue == null)
            {
                throw new ArgumentNullException(nameof(propertyValue));
            }

            // The delayer is created from deferStartBy and tied to the view model's lifetime. It
            // delays re-evaluation of the input before a new task is started.
            var delayer = Disposables.RegisterPossibleDisposable(deferStartBy.CreateDelayer());

            // The input property is handed to the async property rather than registered in the
            // container itself. Its value is wrapped as an unowned value, so the input object is
            // only observed, never taken over.
            var inputProperty = new DelayedComputedProperty<TAsyncInput>(
                this.OwnerContext.PropertyEventBus,
                () => ComputedResult.UnownedValue(inputGetter()),
                delayer);

            // The async property is registered without a name, so only the final computed property
            // below is exposed under the given name.
            var internalAsync = RegisterProperty(
                new AsyncComputedProperty<TAsyncInput, TAsyncOutput>(
                    OwnerContext.PropertyEventBus,
                    inputProperty,
                    taskFactory),
                PropertyOwnership.ViewModelOwnsProperty);

            // The caller's propertyValue maps the raw async output to the exposed value on each
            // recompute. Reading internalAsync.Value inside the getter is what ties the outer
            // computed to the async result.
            return Computed<T>(name, () => propertyValue(internalAsync.Value));
        }

        #endregion

        #region Exposure: Changing / Changed / Hooks

        /// <summary>
        /// Performs an action before a property changes its value. This method is
        /// a shorthand for subscribing to a PropertyChanging event, with the limitation
        /// that it is not possible to unsubscribe the hook (it will automatically
        /// be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="property">The property that should fire the change event.</param>
        /// <param name="changingAction">The action that should be fired on changing.</param>
        protected void WhenChanging(
            IProperty property,
            Action changingAction)
        {
            // The null second argument subscribes only the changing action. The returned
            // subscription is kept in Disposables, which is why the hook cannot be removed before
            // the view model is disposed.
            this._Disposables.Register(property.Subscribe(changingAction, null));
        }

        /// <summary>
        /// Performs an action before any of the provided properties changes its value. This method is
        /// a shorthand for subscribing to a PropertyChanging event, with the limitation
        /// that it is not possible to unsubscribe the hook (it will automatically
        /// be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="properties">The properties that should fire the change event.</param>
        /// <param name="changingAction">The action that should be fired on changing.</param>
        protected void WhenChanging(
            IProperty[] properties,
            Action changingAction)
        {
            // Each call registers a new unnamed DependentSignal over the given properties. That
            // signal stays in the view model until disposal.
            WhenChanging(Signal(properties), changingAction);
        }

        /// <summary>
        /// Performs an action when a property changes its value. This method is
        /// a shorthand for subscribing to a PropertyChanged event, with the limitation
        /// that it is not possible to unsubscribe the hook (it will automatically
        /// be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="property">The property that should fire the change event.</param>
        /// <param name="changedAction">The action that should be fired on change.</param>
        protected void WhenChanged(
            IProperty property,
            Action changedAction)
        {
            // The subscription lives until the view model is disposed.
            this._Disposables.Register(property.Subscribe(changedAction));
        }

        /// <summary>
        /// Performs an action when any of the provided properties change its value. 
        /// This method is a shorthand for subscribing to a PropertyChanged event, with
        /// the limitation that it is not possible to unsubscribe the hook (it will 
        /// automatically be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="properties">The properties that should fire the change event.</param>
        /// <param name="changedAction">The action that should be fired on change.</param>
        protected void WhenChanged(
            IProperty[] properties,
            Action changedAction)
        {
            WhenChanged(Signal(properties), changedAction);
        }

        /// <summary>
        /// Performs an action with a defer delay when any of the provided properties change its value. 
        /// This method is a shorthand for subscribing to a PropertyChanged event, with
        /// the limitation that it is not possible to unsubscribe the hook (it will 
        /// automatically be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="properties">The properties that should fire the change event.</param>
        /// <param name="deferBy">The amount of time to defer the action.</param>
        /// <param name="changedAction">The action that should be fired on change.</param>
        protected void WhenChanged(
            IProperty[] properties,
            Defer deferBy,
            Action changedAction)
        {
            // The action hangs off two registered signals. The first fires on any property change,
            // and the second replays it after the defer delay.
            var innerSignal = Signal(properties);
            var delayedSignal = Signal(innerSignal, deferBy);

            WhenChanged(delayedSignal, changedAction);
        }

        /// <summary>
        /// Performs an action with a throttle delay when any of the provided properties change its value. 
        /// This method is a shorthand for subscribing to a PropertyChanged event, with
        /// the limitation that it is not possible to unsubscribe the hook (it will 
        /// automatically be unsubscribed once the view model is disposed).
        /// </summary>
        /// <param name="properties">The properties that should fire the change event.</param>
        /// <param name="throttleBy">The amount of time to throttle the action.</param>
        /// <param name="changedAction">The action that should be fired on change.</param>
        protected void WhenChanged(
            IProperty[] properties,
            Throttle throttleBy,
            Action changedAction)
        {
            // This is the same chain as the deferred version, but the second signal uses the
            // throttle delayer.
            var innerSignal = Signal(properties);
            var delayedSignal = Signal(innerSignal, throttleBy);

            WhenChanged(delayedSignal, changedAction);
        }

        /// <summary>
        /// Performs an action on the signal.
        /// </summary>
        /// <param name="signal">The signal to act on.</param>
        /// <param name="signaledAction">The action that should be fired once the signal is fired.</param>
        protected void On(
            ISignal signal,
            Action signaledAction)
        {
            if (signal == null)
            {
                throw new ArgumentNullException(nameof(signal));
            }

            if (signaledAction == null)
            {
                throw new ArgumentNullException(nameof(signaledAction));
            }

            // The single signal goes through the array overload of WhenChanged. Each call
            // therefore also registers a DependentSignal wrapping it.
            var properties = new[]
            {
                signal,
            };

            WhenChanged(properties, signaledAction);
        }

        #endregion

        #region Exposure: Commands

        /// <summary>
        /// Exposes a simple delegate command.
        /// </summary>
        protected ICommand Command(
            string name,
            Action executeAction)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(
                new Command(
                    this._OwnerContext.PropertyEventBus,
                    executeAction),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a simple delegate command with an executable state.
        /// </summary>
        protected ICommand Command(
            string name,
            Action executeAction,
            IReadableProperty<bool> canExecuteProperty)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The command reads its executable state from the caller's property. That property is
            // not re-registered here.
            return RegisterProperty(
                new ComputedCommand(
                    this._OwnerContext.PropertyEventBus,
                    executeAction,
                    canExecuteProperty),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a simple delegate command with an executable 
        /// state (exposed as a property with the given name with 
        /// the suffix ".CanExecute").
        /// </summary>
        protected ICommand Command(
           string name,
           Action executeAction,
           Func<bool> canExecutePredicate)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The predicate is checked before ToComputedResultFunc, which as an extension method
            // would otherwise receive a null delegate without failing at the call.
            if (canExecutePredicate == null)
            {
                throw new ArgumentNullException(nameof(canExecutePredicate));
            }

            // Create a new computed property for the can-execute test, and register
            // it with a custom name:

            var canExecuteTest = Computed(canExecutePredicate.ToComputedResultFunc());
            // The can-execute computed was registered unnamed, so it gets no OnExposed call. On a
            // name-aware bus it still gets a readable name with the suffix. For example, "Save" in
            // EditorViewModel becomes "EditorViewModel.Save.CanExecute".
            RegisterName(canExecuteTest, $"{name}.CanExecute");

            // Forward to the base method that exposes the command, but create it also
            // with the name.

            var command = RegisterProperty(
                new ComputedCommand(
                    this._OwnerContext.PropertyEventBus,
                    executeAction,
                    canExecuteTest),
                name,
                PropertyOwnership.ViewModelOwnsProperty);

            return command;
        }

        /// <summary>
        /// Exposes a command delayer that can call back on one of the provided commands
        /// after a defer or trigger condition has been met. This is useful when validating
        /// commands that may perform unwanted actions (like deleting an entry) and the command
        /// should be re-validated (and re-executed) in case of errors (failed validation).
        /// </summary>
        protected ICommandDelayer CommandDelayer()
        {
            return CommandDelayer(string.Empty);
        }

        /// <summary>
        /// Exposes a command delayer that can call back on one of the provided commands
        /// after a defer or trigger condition has been met. This is useful when validating
        /// commands that may perform unwanted actions (like deleting an entry) and the command
        /// should be re-validated (and re-executed) in case of errors (failed validation).
        /// </summary>
        protected ICommandDelayer CommandDelayer(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The command delayer is registered like any owned property, so a non-empty name
            // exposes it.
            return RegisterProperty(new CommandDelayer(
                this._OwnerContext.PropertyEventBus),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Computed

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IReadableProperty<T> Computed<T>(Func<T> getter)
        {
            // The null check must precede ToComputedResultFunc, because an extension method call
            // on a null delegate reaches the method instead of failing at the call site.
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IReadableProperty<T> Computed<T>(ComputedGetter<T> getter)
        {
            return Computed(string.Empty, getter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IReadableProperty<T> Computed<T>(string name, Func<T> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IReadableProperty<T> Computed<T>(string name, ComputedGetter<T> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(new ComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IProperty<T> Computed<T>(Func<T> getter, ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IProperty<T> Computed<T>(
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            return Computed(string.Empty, getter, setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IProperty<T> Computed<T>(string name, Func<T> getter, ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. 
        /// </summary>
        protected IProperty<T> Computed<T>(
            string name,
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(new WritableComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                setter),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(Defer deferBy, Func<T> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(deferBy, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(Defer deferBy, ComputedGetter<T> getter)
        {
            return Computed(string.Empty, deferBy, getter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(string name, Defer deferBy, Func<T> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, deferBy, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            string name,
            Defer deferBy,
            ComputedGetter<T> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // A new delayer is made per property and registered for disposal with the view model.
            // Two properties built from the same Defer value therefore never share timing state.
            var delayer = Disposables.RegisterPossibleDisposable(deferBy.CreateDelayer());
            return RegisterProperty(new DelayedComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IProperty<T> Computed<T>(Defer deferBy, Func<T> getter, ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(deferBy, getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            Defer deferBy,
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            return Computed(string.Empty, deferBy, getter, setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            string name,
            Defer deferBy,
            Func<T> getter,
            ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, deferBy, getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property can be deferred by a defer timeout; see <see cref="Defer"/> for more
        /// information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            string name,
            Defer deferBy,
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // This gets a separate delayer per property, as for the read-only deferred version.
            var delayer = Disposables.RegisterPossibleDisposable(deferBy.CreateDelayer());
            return RegisterProperty(new DelayedWritableComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                setter,
                delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(Throttle throttleBy, Func<T> getter)
        {
            return Computed(throttleBy, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(Throttle throttleBy, ComputedGetter<T> getter)
        {
            return Computed(string.Empty, throttleBy, getter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(string name, Throttle throttleBy, Func<T> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, throttleBy, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            string name,
            Throttle throttleBy,
            ComputedGetter<T> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The Throttle value produces its own delayer, disposed with the view model.
            var delayer = Disposables.RegisterPossibleDisposable(throttleBy.CreateDelayer());
            return RegisterProperty(new DelayedComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            Throttle throttleBy,
            Func<T> getter,
            ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(throttleBy, getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            Throttle throttleBy,
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            return Computed(string.Empty, throttleBy, getter, setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            string name,
            Throttle throttleBy,
            Func<T> getter,
            ComputedSetter<T> setter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, throttleBy, getter.ToComputedResultFunc(), setter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property is deferred by a throttle setting; see <see cref="Throttle"/> for
        /// more information.
        /// </summary>
        protected IProperty<T> Computed<T>(
            string name,
            Throttle throttleBy,
            ComputedGetter<T> getter,
            ComputedSetter<T> setter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // This gets a separate delayer per property, as for the read-only throttled version.
            var delayer = Disposables.RegisterPossibleDisposable(throttleBy.CreateDelayer());
            return RegisterProperty(new DelayedWritableComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                setter,
                delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property will only recalculate according to the provided delayer.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            IDelayer delayer,
            Func<T> getter)
        {
            return Computed(string.Empty, delayer, getter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property will only recalculate according to the provided delayer.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            string name,
            IDelayer delayer,
            Func<T> getter)
        {
            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            return Computed(name, delayer, getter.ToComputedResultFunc());
        }

        /// <summary>
        /// Exposes a property with the given type, that calculates its value based on a delegate
        /// call. The property will only recalculate according to the provided delayer.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            IDelayer delayer,
            ComputedGetter<T> getter)
        {
            return Computed(string.Empty, delayer, getter);
        }

        /// <summary>
        /// Exposes a property with the given type and name, that calculates its value based on a delegate
        /// call. The property will only recalculate according to the provided delayer.
        /// </summary>
        protected IReadableProperty<T> Computed<T>(
            string name,
            IDelayer delayer,
            ComputedGetter<T> getter)
        {
            // Only the name is checked here. The getter is passed to DelayedComputedProperty as it
            // is.
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The caller supplies the delayer, and it is not added to Disposables here.
            return RegisterProperty(new DelayedComputedProperty<T>(
                _OwnerContext.PropertyEventBus,
                getter,
                delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: ComputedList

        /// <summary>
        /// Exposes a list with the given type that will be deferred by 1ms to evaluate results
        /// (useful for filtering large list events).
        /// </summary>
        protected IListProperty<T> ComputedList<T>(Func<IEnumerable<T>> getter)
        {
            return ComputedList(string.Empty, getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be deferred by 1ms to evaluate results
        /// (useful for filtering large list events).
        /// </summary>
        protected IListProperty<T> ComputedList<T>(string name, Func<IEnumerable<T>> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            // The getter runs inside the lambda on every recompute. Each run fills a fresh
            // ComputedListResult with the returned items as owned values, so no result is reused
            // between evaluations.
            return ComputedList(name, () =>
            {
                var computedListResult = new ComputedListResult<T>();

                computedListResult.AddOwnedValues(getter());

                return computedListResult;
            });
        }

        /// <summary>
        /// Exposes a list with the given type that will be deferred by 1ms to evaluate results
        /// (useful for filtering large list events).
        /// </summary>
        protected IListProperty<T> ComputedList<T>(Func<ComputedListResult<T>> getter)
        {
            return ComputedList(
                string.Empty,
                Defer.FromMilliseconds(DefaultComputedListDeferral),
                getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be deferred by 1ms to evaluate results
        /// (useful for filtering large list events).
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            string name,
            Func<ComputedListResult<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // This inner computed, deferred by DefaultComputedListDeferral milliseconds, is
            // registered unnamed. It is then given the name "name.Internal" on a name-aware bus.
            // For example, "Items" in OrderViewModel becomes "OrderViewModel.Items.Internal". The
            // Defer, Throttle and IDelayer overloads below do not add this internal name.
            var existingComputedList = Computed(
                Defer.FromMilliseconds(DefaultComputedListDeferral),
                getter);

            RegisterName(existingComputedList, $"{name}.Internal");

            // The list property wraps the deferred computed. A null equalityComparer is passed on
            // unchanged as the default.
            return RegisterProperty(new ComputedListProperty<T>(
                this.OwnerContext.PropertyEventBus,
                existingComputedList,
                equalityComparer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a list with the given type that will be deferred by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(Defer deferBy, Func<IEnumerable<T>> getter)
        {
            return ComputedList(string.Empty, deferBy, getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be deferred by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(string name, Defer deferBy, Func<IEnumerable<T>> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            // This works the same as the default-deferral wrapper, except the caller's Defer
            // replaces the 1 ms default.
            return ComputedList(name, deferBy, () =>
            {
                var computedListResult = new ComputedListResult<T>();

                computedListResult.AddOwnedValues(getter());

                return computedListResult;
            });
        }

        /// <summary>
        /// Exposes a list with the given type that will be deferred by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            Defer deferBy,
            Func<ComputedListResult<T>> getter)
        {
            return ComputedList(string.Empty, deferBy, getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be deferred by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            string name,
            Defer deferBy,
            Func<ComputedListResult<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(new ComputedListProperty<T>(
                this.OwnerContext.PropertyEventBus,
                Computed(deferBy, getter),
                equalityComparer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a list with the given type that will be throttled by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(Throttle throttleBy, Func<IEnumerable<T>> getter)
        {
            return ComputedList(string.Empty, throttleBy, getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be throttled by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(string name, Throttle throttleBy, Func<IEnumerable<T>> getter)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (getter == null)
            {
                throw new ArgumentNullException(nameof(getter));
            }

            // This works the same as the default-deferral wrapper, except recomputation is
            // throttled by the caller's setting.
            return ComputedList(name, throttleBy, () =>
            {
                var computedListResult = new ComputedListResult<T>();

                computedListResult.AddOwnedValues(getter());

                return computedListResult;
            });
        }

        /// <summary>
        /// Exposes a list with the given type that will be throttled by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            Throttle throttleBy,
            Func<ComputedListResult<T>> getter)
        {
            return ComputedList(string.Empty, throttleBy, getter);
        }

        /// <summary>
        /// Exposes a list with the given type and name that will be throttled by the provided amount
        /// of time to evaluate results.
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            string name,
            Throttle throttleBy,
            Func<ComputedListResult<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(new ComputedListProperty<T>(
                this.OwnerContext.PropertyEventBus,
                Computed(throttleBy, getter),
                equalityComparer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a computed list with the given type
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            IDelayer delayer,
            Func<IEnumerable<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            return ComputedList(string.Empty, delayer, getter, equalityComparer);
        }

        /// <summary>
        /// Exposes a computed list with the given type and name
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            string name,
            IDelayer delayer,
            Func<IEnumerable<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The wrapped getter is evaluated on each recompute. The caller's comparer is
            // forwarded to the list property.
            return ComputedList(name, delayer, () =>
            {
                var computedListResult = new ComputedListResult<T>();

                computedListResult.AddOwnedValues(getter());

                return computedListResult;
            }, equalityComparer);
        }

        /// <summary>
        /// Exposes a computed list with the given type
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            IDelayer delayer,
            Func<ComputedListResult<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            return ComputedList(string.Empty, delayer, getter, equalityComparer);
        }

        /// <summary>
        /// Exposes a computed list with the given type and name
        /// </summary>
        protected IListProperty<T> ComputedList<T>(
            string name,
            IDelayer delayer,
            Func<ComputedListResult<T>> getter,
            IEqualityComparer<T> equalityComparer = null)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The delayer is used as given and is not added to Disposables here, unlike the Defer
            // and Throttle overloads, which create their own.
            return RegisterProperty(new ComputedListProperty<T>(
                this.OwnerContext.PropertyEventBus,
                Computed(delayer, getter),
                equalityComparer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: List

        /// <summary>
        /// Exposes an empty list.
        /// </summary>
        protected IListProperty<T> List<T>()
        {
            return List<T>(string.Empty);
        }

        /// <summary>
        /// Exposes an empty list with the given name.
        /// </summary>
        protected IListProperty<T> List<T>(string name)
        {
            // An empty sequence gives a list with no initial items.
            return List(name, Enumerable.Empty<T>());
        }

        /// <summary>
        /// Exposes an empty list with the given name.
        /// </summary>
        protected IListProperty<T> List<T>(string name, Func<T> addNew)
        {
            return List(name, Enumerable.Empty<T>(), addNew);
        }

        /// <summary>
        /// Exposes a list with the provided collection.
        /// </summary>
        protected IListProperty<T> List<T>(IEnumerable<T> collection)
        {
            return List(string.Empty, collection);
        }

        /// <summary>
        /// Exposes a list with the provided collection and name.
        /// </summary>
        protected IListProperty<T> List<T>(string name, IEnumerable<T> collection)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The items are added before registration, so the list already holds its initial
            // contents when it is named and announced.
            var targetList = new ListProperty<T>(_OwnerContext.PropertyEventBus);
            targetList.AddRange(collection);

            return RegisterProperty(
                targetList,
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a list with the provided collection and name.
        /// </summary>
        protected IListProperty<T> List<T>(string name, IEnumerable<T> collection, Func<T> addNew)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // addNew is handed to the list property, and the initial items are added before
            // registration.
            var targetList = new ListProperty<T>(_OwnerContext.PropertyEventBus, addNew);
            targetList.AddRange(collection);

            return RegisterProperty(
                targetList,
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Property

        /// <summary>
        /// Exposes a property of the given type.
        /// </summary>
        protected IProperty<T> Property<T>()
        {
            return Property<T>(string.Empty);
        }

        /// <summary>
        /// Exposes a property with the given name and the given
        /// type.
        /// </summary>
        protected IProperty<T> Property<T>(string name, T initialValue = default)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // If no initial value is given, the property starts at default(T), for example 0 for
            // int or null for reference types.
            return RegisterProperty(
                new Property<T>(
                    this.OwnerContext.PropertyEventBus,
                    initialValue),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a readable property with the given name with the given
        /// type, that is reflecting the value of a source property.
        /// </summary>
        protected IReadableProperty<T> Reflect<T>(
            string name,
            INotifyPropertyChanged source,
            string sourcePropertyName)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (sourcePropertyName == null)
            {
                throw new ArgumentNullException(nameof(sourcePropertyName));
            }

            // The reflected property observes the source by the given property name. Only the
            // wrapper is owned by the view model, not the source.
            return RegisterProperty(
                new ReflectedProperty<T>(
                    this.OwnerContext.PropertyEventBus,
                    source,
                    sourcePropertyName),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a readable property with the given type, 
        /// that is reflecting the value of a source property.
        /// </summary>
        protected IReadableProperty<T> Reflect<T>(
            INotifyPropertyChanged source,
            string sourcePropertyName)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (sourcePropertyName == null)
            {
                throw new ArgumentNullException(nameof(sourcePropertyName));
            }

            // There is no name, so this property is tracked for disposal but never exposed under a
            // name.
            return RegisterProperty(
                new ReflectedProperty<T>(
                    this.OwnerContext.PropertyEventBus,
                    source,
                    sourcePropertyName),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Signals

        /// <summary>
        /// Creates a simple signal.
        /// </summary>
        protected ISignal Signal()
        {
            // Overload resolution prefers Signal(string) in its normal form over Signal(string,
            // params IProperty[]) expanded with zero properties. This call therefore creates a
            // plain Signal, not a DependentSignal. The same holds for any call passing only a
            // name.
            return Signal(string.Empty);
        }

        /// <summary>
        /// Creates a simple signal with the provided name.
        /// </summary>
        protected ISignal Signal(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(
                new Signal(
                    this._OwnerContext.PropertyEventBus),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a simple clock with the given interval and
        /// auto start behavior.
        /// </summary>
        protected IPeriodicSignal Signal(
            TimeSpan interval,
            bool autoStart = true)
        {
            return Signal(string.Empty, interval, autoStart);
        }

        /// <summary>
        /// Exposes a simple clock with the given interval and
        /// auto start behavior.
        /// </summary>
        protected IPeriodicSignal Signal(
            string name,
            TimeSpan interval,
            bool autoStart = true)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The periodic signal receives the whole owner context, not just the bus. With
            // autoStart left at true, it begins ticking as soon as it is created.
            return RegisterProperty(
                new PeriodicSignal(
                    _OwnerContext,
                    interval,
                    autoStart),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a signal that can be fired when any one of the
        /// provided properties change. This is sometimes handy if
        /// several properties depend on the state of a third, and
        /// when that third property (using manual change notifications)
        /// changes, the last property changed can be manually triggered
        /// to fire for all depending properties.
        /// </summary>
        protected ISignal Signal(params IProperty[] properties)
        {
            // The array is passed straight through in normal form. An empty properties array still
            // produces a DependentSignal, just one with nothing to follow.
            return Signal(string.Empty, properties);
        }

        /// <summary>
        /// Exposes a signal that can be fired when any one of the
        /// provided properties change. This is sometimes handy if
        /// several properties depend on the state of a third, and
        /// when that third property (using manual change notifications)
        /// changes, the last property changed can be manually triggered
        /// to fire for all depending properties.
        /// </summary>
        protected ISignal Signal(string name, params IProperty[] properties)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(
                new DependentSignal(
                    this.OwnerContext.PropertyEventBus,
                    properties),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a signal that can be fired when a specified source
        /// signal changes, with a defer timeout.
        /// </summary>
        protected ISignal Signal(IProperty source, Defer deferBy)
        {
            return Signal(string.Empty, source, deferBy);
        }

        /// <summary>
        /// Exposes a signal that can be fired when a specified source
        /// signal changes, with a defer timeout.
        /// </summary>
        protected ISignal Signal(string name, IProperty source, Defer deferBy)
        {
            // The delayer is registered for disposal before the signal that uses it.
            var delayer = Disposables.RegisterPossibleDisposable(deferBy.CreateDelayer());

            return RegisterProperty(
                new DelayedSignal(
                    this.OwnerContext.PropertyEventBus,
                    source,
                    delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a signal that can be fired when a specified source
        /// signal changes, with a throttle timeout.
        /// </summary>
        protected ISignal Signal(IProperty source, Throttle throttleBy)
        {
            return Signal(string.Empty, source, throttleBy);
        }

        /// <summary>
        /// Exposes a signal with the provided name, that can be fired 
        /// when a specified source signal changes, with a throttle timeout.
        /// </summary>
        protected ISignal Signal(string name, IProperty source, Throttle throttleBy)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The throttle delayer is owned by the view model's Disposables.
            var delayer = Disposables.RegisterPossibleDisposable(throttleBy.CreateDelayer());

            return RegisterProperty(
                new DelayedSignal(
                    this.OwnerContext.PropertyEventBus,
                    source,
                    delayer),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: SingleSelect

        /// <summary>
        /// Exposes a single-select behavior on a list property, that will
        /// keep a property updated with the selected item.
        /// </summary>
        protected void SingleSelect<T>(
            IListProperty<T> listProperty,
            IProperty<T> selectedProperty)
        {
            // The selection behaviour is registered unnamed and is not returned. It stays active
            // until the view model is disposed.
            RegisterProperty(new SingleSelectViewModel<T>(
                this.OwnerContext,
                listProperty,
                selectedProperty),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a single-select behavior on a list property, that will
        /// keep a property updated with the selected item. When no item in 
        /// is selected in the list, the default value is set.
        /// </summary>
        protected void SingleSelect<T>(
            IListProperty<T> listProperty,
            IProperty<T> selectedProperty,
            Func<T> provideDefaultValue)
        {
            if (provideDefaultValue == null)
            {
                throw new ArgumentNullException(nameof(provideDefaultValue));
            }

            // The named argument skips the equality comparer position, leaving it at its default.
            RegisterProperty(new SingleSelectViewModel<T>(
                this.OwnerContext,
                listProperty,
                selectedProperty,
                provideDefaultValue: provideDefaultValue),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a single-select behavior on a listproperty, that will
        /// keep a property updated with the selcted item, using a custom
        /// equality comparer. This is useful if the elements in the list
        /// do not implement IEquatable and a standard equals comparison
        /// fails for elements that should be equal.
        /// </summary>
        protected void SingleSelect<T>(
            IListProperty<T> listProperty,
            IProperty<T> selectedProperty,
            IEqualityComparer<T> equalityComparer)
        {
            if (equalityComparer == null)
            {
                throw new ArgumentNullException(nameof(equalityComparer));
            }

            RegisterProperty(new SingleSelectViewModel<T>(
                this.OwnerContext,
                listProperty,
                selectedProperty,
                equalityComparer),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a single-select behavior on a list property, that will
        /// keep a property updated with the selected item, using a custom
        /// equality comparer. This is useful if the elements in the list
        /// do not implement IEquatable and a standard equals comparison
        /// fails for elements that should be equal. When no item in 
        /// is selected in the list, the default value is set.
        /// </summary>
        protected void SingleSelect<T>(
            IListProperty<T> listProperty,
            IProperty<T> selectedProperty,
            IEqualityComparer<T> equalityComparer,
            Func<T> provideDefaultValue)
        {
            if (equalityComparer == null)
            {
                throw new ArgumentNullException(nameof(equalityComparer));
            }

            if (provideDefaultValue == null)
            {
                throw new ArgumentNullException(nameof(provideDefaultValue));
            }

            RegisterProperty(new SingleSelectViewModel<T>(
                this.OwnerContext,
                listProperty,
                selectedProperty,
                equalityComparer,
                provideDefaultValue),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Trigger

        /// <summary>
        /// Exposes a trigger property that calls the provided trigger action
        /// when called the first time after a property update.
        /// </summary>
        protected void Trigger(Action triggerAction)
        {
            // Triggers are registered unnamed and not returned, so the caller cannot reach them
            // after this call. They live until disposal.
            RegisterProperty(new Trigger(
                _OwnerContext.PropertyEventBus,
                triggerAction),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a trigger property that calls the provided trigger action
        /// when called the first time after a property update, using a defer.
        /// </summary>
        protected void Trigger(Defer deferBy, Action triggerAction)
        {
            // The delayer is created from the Defer value and disposed with the view model.
            var delayer = Disposables.RegisterPossibleDisposable(deferBy.CreateDelayer());

            RegisterProperty(new DelayedTrigger(
                _OwnerContext.PropertyEventBus,
                triggerAction,
                delayer),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a trigger property that calls the provided trigger action
        /// when called the first time after a property update, using the provided
        /// delayer.
        /// </summary>
        protected void Trigger(Defer deferBy, IDelayer delayer, Action triggerAction)
        {
            // The supplied delayer is used as it is and is not added to Disposables here.
            RegisterProperty(new DelayedTrigger(
                _OwnerContext.PropertyEventBus,
                triggerAction,
                delayer),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a trigger property that calls the provided trigger action
        /// when called the first time after a property update, using a throttle.
        /// </summary>
        protected void Trigger(Throttle throttleBy, Action triggerAction)
        {
            // The throttle delayer is created here and disposed with the view model.
            var delayer = Disposables.RegisterPossibleDisposable(throttleBy.CreateDelayer());

            RegisterProperty(new DelayedTrigger(
                _OwnerContext.PropertyEventBus,
                triggerAction,
                delayer),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes a trigger property that calls the provided trigger action
        /// when called the first time after a property update, using the provided
        /// delayer.
        /// </summary>
        internal void Trigger(Throttle throttleBy, IDelayer delayer, Action triggerAction)
        {
            // The supplied delayer is used as it is and is not added to Disposables here.
            RegisterProperty(new DelayedTrigger(
                _OwnerContext.PropertyEventBus,
                triggerAction,
                delayer),
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion

        #region Exposure: Validator / Annotator

        /// <summary>
        /// Exposes a validator property backed by a set of validation parameters, 
        /// to check that the provided validation setting is valid.
        /// </summary>
        protected IValidator Validator(IValidatorParameters parameters)
        {
            return Validator(parameters.Expression);
        }

        /// <summary>
        /// Exposes a validator property backed by a boolean expression, 
        /// to check that the provided validation setting is valid.
        /// </summary>
        protected IValidator Validator(Func<bool> validExpression)
        {
            var validator = new Validator(
                _OwnerContext.PropertyEventBus,
                validExpression);

            // The name is built from the delegate's Method.Name. For example, a method group
            // IsEmailValid in SignupViewModel becomes "SignupViewModel.Validator(IsEmailValid)".
            // The validator itself is registered unnamed, so it is not announced through
            // OnExposed.
            RegisterName(validator, $"Validator({validExpression.Method.Name})");

            return RegisterProperty(validator, PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes an annotator property backed by a set of annotator parameters.
        /// </summary>
        protected IAnnotator Annotator(IAnnotatorParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            return Annotator(parameters.Name, parameters.AnnotationProvider);
        }

        /// <summary>
        /// Exposes an annotator property with the given name, backed by an active expression,
        /// a type and a message provider.
        /// </summary>
        protected IAnnotator Annotator(
            string name,
            Func<bool> activeExpression,
            AnnotationType type,
            AnnotationMessageProvider messageProvider)
        {
            // activeExpression is evaluated on every annotator evaluation. messageProvider is only
            // called while the expression is true. An inactive annotator yields null, meaning no
            // annotation.
            return
                RegisterProperty(new Annotator(
                    _OwnerContext.PropertyEventBus,
                    () => activeExpression()
                        ? new Annotation(type, messageProvider())
                        : null),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes an annotator property backed by an active expression,
        /// a type and a message provider.
        /// </summary>
        protected IAnnotator Annotator(
            Func<bool> activeExpression,
            AnnotationType type,
            AnnotationMessageProvider messageProvider)
        {
            return Annotator(string.Empty, activeExpression, type, messageProvider);
        }

        /// <summary>
        /// Exposes an annotator property with the given name, backed by an active expression
        /// and a type, and message.
        /// </summary>
        protected IAnnotator Annotator(
            string name,
            Func<bool> activeExpression,
            AnnotationType type,
            string message)
        {
            // The fixed message is captured in a closure, so it is returned unchanged every time
            // the annotator is active.
            return Annotator(
                name,
                activeExpression,
                type,
                () => message);
        }

        /// <summary>
        /// Exposes an annotator property backed by an active expression, a type and a message.
        /// </summary>
        protected IAnnotator Annotator(
            Func<bool> activeExpression,
            AnnotationType type,
            string message)
        {
            return Annotator(
                string.Empty,
                activeExpression,
                type,
                () => message);
        }

        /// <summary>
        /// Exposes an annotator property backed by an annotation provider.
        /// </summary>
        protected IAnnotator Annotator(Func<IAnnotation> annotationProvider)
        {
            return Annotator(string.Empty, annotationProvider);
        }

        /// <summary>
        /// Exposes an annotator property with the given name, backed by an annotation provider.
        /// </summary>
        protected IAnnotator Annotator(
            string name,
            Func<IAnnotation> annotationProvider)
        {
            return
                RegisterProperty(new Annotator(
                    _OwnerContext.PropertyEventBus,
                    annotationProvider),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        /// <summary>
        /// Exposes an annotated validator property backed by a set of annotated validator parameters.
        /// </summary>
        protected IAnnotatedValidator AnnotatedValidator(
            IAnnotatedValidatorParameters parameters)
        {
            // The casts route one parameters object to both the validator and the annotator
            // overloads.
            return AnnotatedValidator(
                (IValidatorParameters)parameters,
                (IAnnotatorParameters)parameters);
        }

        protected IAnnotatedValidator AnnotatedValidator(
            IValidatorParameters validatorParameters,
            IAnnotatorParameters annotatorParameters)
        {
            // The validator must exist before the annotator, because the annotation closure reads
            // validator.IsValid.
            var validator = Validator(validatorParameters);
            // The provider is read once at creation. Replacing AnnotationProvider on the
            // parameters object later has no effect on this annotator.
            var annotationProvider = annotatorParameters.AnnotationProvider;
            // An annotation is produced only while the validator is invalid. A valid state yields
            // null, which the error lookup ignores.
            var annotator = Annotator(
                annotatorParameters.Name,
                annotationProvider: () =>
                    validator.IsValid ? null : annotationProvider());

            // The wrapper object is not registered itself. Its validator and annotator already
            // are, and they are disposed with the view model.
            return new AnnotatedValidator(validator, annotator);
        }

        #endregion

        #region Mapping

        protected IListProperty<T> FilteredList<T>(
            IListProperty<T> sourceList,
            Func<T, bool> filterDelegate)
        {
            return FilteredList(
                string.Empty,
                sourceList,
                filterDelegate);
        }

        protected IListProperty<T> FilteredList<T>(
            string name,
            IListProperty<T> sourceList,
            Func<T, bool> filterDelegate)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The filtered list is built over the caller's source list and is disposed with the
            // view model.
            return RegisterProperty(
                new FilteredListProperty<T>(
                    _OwnerContext.PropertyEventBus,
                    sourceList,
                    filterDelegate),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        protected IListProperty<T> ProjectedList<TSource, T>(
            IListProperty<TSource> sourceList,
            Func<TSource, T> selectDelegate)
        {
            return ProjectedList<TSource, T>(string.Empty, sourceList, selectDelegate);
        }

        protected IListProperty<T> ProjectedList<TSource, T>(
            string name,
            IListProperty<TSource> sourceList,
            Func<TSource, T> selectDelegate)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            // The plain selector is converted to the ComputedResult form, so both ProjectedList
            // shapes end in the same MappedListProperty.
            return RegisterProperty(
                new MappedListProperty<TSource, T>(
                    _OwnerContext.PropertyEventBus,
                    sourceList,
                    selectDelegate.ToComputedResultFunc()),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        protected IListProperty<T> ProjectedList<TSource, T>(
            IListProperty<TSource> sourceList,
            Func<TSource, ComputedResult<T>> selectDelegate)
        {
            return ProjectedList<TSource, T>(string.Empty, sourceList, selectDelegate);
        }

        protected IListProperty<T> ProjectedList<TSource, T>(
            string name,
            IListProperty<TSource> sourceList,
            Func<TSource, ComputedResult<T>> selectDelegate)
        {
            if (name == null)
            {
                throw new ArgumentNullException(nameof(name));
            }

            return RegisterProperty(
                new MappedListProperty<TSource, T>(
                    _OwnerContext.PropertyEventBus,
                    sourceList,
                    selectDelegate),
                name,
                PropertyOwnership.ViewModelOwnsProperty);
        }

        #endregion
   }
}
