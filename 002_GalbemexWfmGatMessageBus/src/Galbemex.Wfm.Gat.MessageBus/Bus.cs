using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// An implementation of a messaging pump that supports auto subscription to instances of <see cref="ISubscriber{T}"/>. Subscribers
    /// unsubscribe when the disposable returned by the subscription is disposed
    /// </summary>
    public class Bus : IBus, IDisposable
    {
        /// <summary>
        /// Dispatch and queries take the read scope on this lock. Subscribe, Unsubscribe and
        /// Dispose take the write scope.
        /// </summary>
        private readonly ReaderWriterLockSlim _Lock = new ReaderWriterLockSlim();
        /// <summary>
        /// Keyed by the exact type given when subscribing. A key exists only while its set holds
        /// entries, because Unsubscribe drops a set once it becomes empty.
        /// </summary>
        private readonly Dictionary<Type, HashSet<SubscriberEntry>> _Subscribers = new Dictionary<Type, HashSet<SubscriberEntry>>();

        /// <summary>
        /// Static: the type-set cache and its lock are shared by every Bus instance, including
        /// Default.
        /// </summary>
        private static readonly ReaderWriterLockSlim _TypeLock = new ReaderWriterLockSlim();
        private static readonly Dictionary<Type, Type[]> _TypeSet = new Dictionary<Type, Type[]>();
        /// <summary>
        /// Resolved on the first AutoSubscribe by GetGenericSubscriptionMethod and reused after
        /// that.
        /// </summary>
        private static MethodInfo _SubscriptionMethod;

        /// <summary>
        /// Gets the default instance of the bus
        /// </summary>
        public static Bus Default { get; } = new Bus();

        internal void ClearSubscribers()
        {
            _Subscribers.Clear();
        }

        private void DispatchMessageToSubscribers(object message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            // A message is dispatched once for each type in its type set, in the set's order.
            // Subscribers to an interface therefore run before those to the concrete class, and
            // base classes come last. Priority only orders subscribers within one type. Failures
            // from all types are gathered and thrown together, only after every subscriber has
            // been tried.
            var exceptions = GetTypeSetForMessageType(message.GetType())
                .SelectMany(messageType => DispatchToMessageByType(message, messageType),
                            (messageType, exception) => exception)
                .ToList();
            if (exceptions.Any())
                throw new AggregateException(exceptions);
        }

        /// <summary>
        /// Type sets are built once per message type and then cached for the life of the process.
        /// </summary>
        private Type[] GetTypeSetForMessageType(Type messageType)
        {
            Type[] types;
            // Every lookup takes the upgradeable read, which only one thread can hold at a time.
            // The check, the build and the store therefore happen without another thread building
            // the same entry.
            using (_TypeLock.UpgradeableReadScope())
            {
                if (_TypeSet.TryGetValue(messageType, out types))
                    return types;
                types = CreateTypeSetForMessageType(messageType);
                // ReaderWriterLockSlim allows a thread holding the upgradeable read to enter the
                // write lock without recursion support.
                using (_TypeLock.WriteScope())
                    _TypeSet[messageType] = types;
            }
            return types;
        }

        /// <summary>
        /// Walks from the message type up its base chain. At each level it first adds interfaces
        /// not seen yet, then the type itself. Example: for B : A, where A implements I, the result
        /// is [I, B, A, Object]. For classes and structs the last element is Object; for an
        /// interface type it is that interface.
        /// </summary>
        private Type[] CreateTypeSetForMessageType(Type messageType)
        {
            var expandedTypes = new List<Type>();
            var typeFollower = messageType;
            var knownTypes = new HashSet<Type>();
            while (typeFollower != null)
            {
                foreach (var interfaceType in typeFollower.GetTypeInfo()
                                                          .GetInterfaces())
                {
                    // GetInterfaces already includes interfaces inherited from base types, so
                    // without this check they would be added again at every level.
                    if (knownTypes.Contains(interfaceType))
                        continue;
                    knownTypes.Add(interfaceType);
                    expandedTypes.Add(interfaceType);
                }
                if (knownTypes.Contains(typeFollower) == false)
                {
                    knownTypes.Add(typeFollower);
                    expandedTypes.Add(typeFollower);
                }
                typeFollower = typeFollower.GetTypeInfo()
                                           .BaseType;
            }
            return expandedTypes.ToArray();
        }

        private IEnumerable<Exception> DispatchToMessageByType(object message, Type type)
        {
            var disposableMessage = message as IDisposable;

            SubscriberEntry[] entries;
            // Entries are copied under the read lock and dispatched after it is released. A
            // handler may therefore subscribe or unsubscribe, which needs the write lock, and
            // changes made meanwhile do not affect this dispatch.
            using (_Lock.ReadScope())
            {
                if (!_Subscribers.TryGetValue(type, out var subscriberEntries))
                {
                    // A disposable message with no subscribers is disposed only when the walk
                    // reaches the last type of its set and no type in the set has subscribers, so
                    // it is disposed once at the end.
                    var typeSet = GetTypeSetForMessageType(message.GetType());
                    if (type == typeSet[typeSet.Length - 1] && !typeSet.Any(_Subscribers.ContainsKey))
                        disposableMessage?.Dispose();
                    return Enumerable.Empty<Exception>();
                }

                entries = subscriberEntries.ToArray();
            }

            // Higher Priority comes first because second is compared with first. Example:
            // priorities 1, 10 and 5 dispatch as 10, 5, 1. Array.Sort is not stable, so entries
            // with equal priority have no defined order.
            Array.Sort(entries, (first, second) => Comparer<int>.Default.Compare(second.NotNull().Priority, first.NotNull().Priority));

            // The list is only allocated on the first failure.
            List<Exception> capturedExceptions = null;
            DisposableTracker tracker = null;
            // Only disposable messages get a tracker, created with the number of entries; for
            // other messages every entry receives null.
            if (disposableMessage != null)
                tracker = new DisposableTracker(disposableMessage, entries.Length);

            foreach (var entry in entries)
            {
                // A throwing subscriber does not stop the rest. Its exception is kept and reported
                // after the loop.
                try
                {
                    entry.Dispatch(message, tracker);
                }
                catch (Exception ex)
                {
                    if (capturedExceptions == null)
                        capturedExceptions = new List<Exception>();
                    capturedExceptions.Add(ex);
                }
            }

            return capturedExceptions ?? Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Returns true if there are at least one subscriber to the message type
        /// </summary>
        /// <typeparam name="T">The type of the message the bus will dispatch</typeparam>
        /// <returns>True if there are one or more subscribers to <typeparamref name="T"/></returns>
        public bool HasSubscribers<T>()
        {
            // Any type in the set counts. A subscriber to a base class or interface of T, or to
            // Object, makes this true.
            var types = GetTypeSetForMessageType(typeof(T));
            using (_Lock.ReadScope())
            {
                foreach (var t in types)
                {
                    if (_Subscribers.ContainsKey(t))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Asynchronously publish a message of the type <typeparamref name="T"/> into
        /// the bus. This method will lazy-generate the actual message if there is any
        /// subscribers to the bus registered for the given message type
        /// </summary>
        /// <typeparam name="T">Type of message to publish</typeparam>
        /// <param name="messageGenerator">
        /// A function that will generate an instance of the <typeparamref name="T"/> for dispatch
        /// if there is at least one subscriber to the bus
        /// </param>
        public Task PublishAsync<T>(Func<T> messageGenerator)
        {
            if (messageGenerator == null)
                throw new ArgumentNullException(nameof(messageGenerator));

            // The check uses the static type T. If only a subtype of T has subscribers, the
            // generator is never invoked, even when it would return that subtype.
            if (HasSubscribers<T>())
                return PublishAsync(messageGenerator());

            // With no subscribers the generator is never called, and an already completed task is
            // returned.
            var completionSource = new TaskCompletionSource<bool>();
            completionSource.SetResult(true);
            return completionSource.Task;
        }

        /// <summary>
        /// Publish a message of the type <typeparamref name="T"/> into
        /// the bus. This method will lazy-generate the actual message if there is any
        /// subscribers to the bus registered for the given message type
        /// </summary>
        /// <typeparam name="T">Type of message to publish</typeparam>
        /// <param name="messageGenerator">
        /// A function that will generate an instance of the <typeparamref name="T"/> for dispatch
        /// if there is at least one subscriber to the bus
        /// </param>
        public void Publish<T>(Func<T> messageGenerator)
        {
            if (messageGenerator == null)
                throw new ArgumentNullException(nameof(messageGenerator));

            if (HasSubscribers<T>())
                Publish(messageGenerator());
        }

        /// <summary>
        /// This method asynchronously pushes an instance of a message into the bus, so registered subscribers can react to the
        /// message. Subscribers to the same type of message receive it in order of descending priority
        /// </summary>
        /// <param name="message">
        /// The message to publish to the bus - may not be null
        /// </param>
        public Task PublishAsync(object message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            // Dispatch runs on the default task scheduler. An AggregateException from subscribers
            // faults the returned task instead of reaching the caller directly.
            return Task.Factory.StartNew(() => DispatchMessageToSubscribers(message));
        }

        /// <summary>
        /// This method pushes an instance of a message into the bus, so registered subscribers can react to the
        /// message. Subscribers to the same type of message receive it in order of descending priority
        /// </summary>
        /// <param name="message">
        /// The message to publish to the bus - may not be null
        /// </param>
        public void Publish(object message)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            DispatchMessageToSubscribers(message);
        }

        /// <summary>
        /// Auto-subscribes an instance of <paramref name="instance"/> to the bus, using reflection
        /// to determine which messages should be sent into it according to the types of message
        /// that must be handled according to the interface ISubscriber{T}
        /// </summary>
        /// <param name="instance">The instance of an object that will be subscribed into the bus</param>
        /// <returns>A disposable that allows the subscriber to be deregistered from the bus</returns>
        public IDisposable AutoSubscribe(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            var subscriptions = new List<IDisposable>();
            var subscriptionMethod = GetGenericSubscriptionMethod();
            try
            {
                // Creates one subscription for each closed ISubscriber<T> the runtime type
                // implements, including those inherited from base classes.
                foreach (var subscriberInterface in instance.GetType()
                                                            .GetTypeInfo()
                                                            .GetInterfaces())
                {
                    if (subscriberInterface.GetTypeInfo()
                                           .IsGenericType == false)
                        continue;
                    if (subscriberInterface.GetGenericTypeDefinition() != typeof(ISubscriber<>))
                        continue;

                    var messageType = subscriberInterface.GetTypeInfo()
                                                         .GetGenericArguments()[0];
                    var genericSubscribeInstance = subscriptionMethod.MakeGenericMethod(messageType);
                    // Invoke wraps any exception thrown by Subscribe in a
                    // TargetInvocationException.
                    subscriptions.Add(genericSubscribeInstance.Invoke(this, new[] { instance }) as IDisposable);
                }
            }
            catch (Exception)
            {
                // Subscriptions already made are undone before rethrowing, so the instance is
                // never left partly subscribed.
                foreach (var disposable in subscriptions)
                    disposable.Dispose();
                throw;
            }

            if (subscriptions.Count > 0)
            {
                // Disposing the result removes every subscription made here.
                return new ActionDisposable(() =>
                {
                    foreach (var disposable in subscriptions)
                        disposable.Dispose();
                });
            }

            // Returns null when the instance implements no ISubscriber<T>, so callers must check
            // before disposing.
            return null;
        }

        private static MethodInfo GetGenericSubscriptionMethod()
        {
            if (_SubscriptionMethod != null)
                return _SubscriptionMethod;

            // Looks for Subscribe<T>(ISubscriber<T>): it is generic, takes one parameter, and that
            // parameter is a constructed ISubscriber<>. Subscribe<T>(Action<T>) and the decorator
            // overload fail the parameter test. Subscribe(Type, ...) is not generic.
            foreach (var method in typeof(Bus).GetTypeInfo()
                                              .GetMethods())
            {
                if (method.Name != nameof(Subscribe))
                    continue;
                if (!method.IsGenericMethod)
                    continue;

                var parameters = method.GetParameters();
                if (parameters.Length != 1)
                    continue;

                var methodParameter = Ensure.NotNull(parameters[0]);
                var parameterType = methodParameter.ParameterType;
                if (parameterType.GetTypeInfo()
                                 .IsGenericType == false)
                    continue;
                if (parameterType.GetGenericTypeDefinition() != typeof(ISubscriber<>))
                    continue;

                _SubscriptionMethod = method;
                break;
            }
            return _SubscriptionMethod;
        }

        /// <summary>
        /// Subscribes an action to the bus that will remain subscribed until the returned <see cref="IDisposable"/>
        /// is disposed. This version of subscription is useful when the request must be auto-disposed (because the lifetime
        /// of the action under control of the compiler, i.e., a lambda)
        /// </summary>
        /// <typeparam name="T">The message type that will be sent to the notification Action</typeparam>
        /// <param name="subscriber">The instance to subscribe to the bus</param>
        /// <returns>
        /// A disposable instance that unsubscribes the instance from the bus when
        /// this instance is disposed
        /// </returns>
        public IDisposable Subscribe<T>(Action<T> subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            // Both shorthand overloads route through the decorator overload, so every subscription
            // follows the same registration path.
            return Subscribe<T>(p => p.AsAction(subscriber));
        }

        /// <summary>
        /// Subscribes an instance into the bus. The instance will remain subscribed
        /// until the returned <see cref="IDisposable"/> is disposed
        /// </summary>
        /// <typeparam name="T">The message type that will be sent to the notification Action</typeparam>
        /// <param name="subscriber">The instance to subscribe to the bus</param>
        /// <returns>
        /// A disposable instance that unsubscribes the instance from the bus when
        /// this instance is disposed
        /// </returns>
        public IDisposable Subscribe<T>(ISubscriber<T> subscriber)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            return Subscribe<T>(p => p.AsInstance(subscriber));
        }

        /// <summary>
        /// Returns the message types that currently have at least one subscriber
        /// </summary>
        public IEnumerable<Type> GetMessageTypesWithSubscribers()
        {
            // Returns a copied array, so callers can enumerate it after the lock is released.
            using (_Lock.ReadScope())
                return _Subscribers.Keys.ToArray();
        }

        /// <summary>
        /// Subscribes a decorated action to the bus
        /// </summary>
        /// <example>
        /// <code>
        /// Bus.Default.Subscribe&lt;PerformTaskMessage&gt;(p => p.WithPriority(10).When(r => r.TaskType == SomeTaskType).AsInstance(this));
        /// </code>
        /// </example>
        public IDisposable Subscribe<T>(Func<SubscriptionRegistration<T>, SubscriptionRegistration<T>> decoratorGenerator)
        {
            if (decoratorGenerator == null)
                throw new ArgumentNullException(nameof(decoratorGenerator));

            // The decorator receives a fresh registration and must return a non-null one.
            // AsInstance returns the registration it was given, so calls chain.
            var registration = decoratorGenerator(new SubscriptionRegistration<T>());
            if (registration == null)
                throw new InvalidOperationException("decorator did not return an instance of a registration");
            // Registered under exactly T. Messages of subtypes still reach it through their type
            // sets.
            return InternalSubscribe(typeof(T), registration.ToEntry());
        }

        /// <summary>
        /// Non-generic form for a message type known only at runtime. The registration is typed on
        /// object.
        /// </summary>
        public IDisposable Subscribe(Type messageType, Func<SubscriptionRegistration<object>, SubscriptionRegistration<object>> decoratorGenerator)
        {
            if (messageType == null)
                throw new ArgumentNullException(nameof(messageType));
            if (decoratorGenerator == null)
                throw new ArgumentNullException(nameof(decoratorGenerator));

            var registration = decoratorGenerator(new SubscriptionRegistration<object>());
            if (registration == null)
                throw new InvalidOperationException("decorator did not return an instance of a registration");
            return InternalSubscribe(messageType, registration.ToEntry());
        }

        private IDisposable InternalSubscribe(Type messageType, SubscriberEntry entry)
        {
            var subscriptionCreated = false;
            using (_Lock.WriteScope())
            {
                // The set is created on the first subscription for a type, and that is what
                // triggers the created message below.
                if (!_Subscribers.TryGetValue(messageType, out var entries))
                {
                    entries = new HashSet<SubscriberEntry>();
                    _Subscribers[messageType] = entries;
                    subscriptionCreated = true;
                }
                // Because this is a HashSet, adding an entry equal to one already present changes
                // nothing.
                entries.Add(entry);
            }
            // Published after the write lock is released. Publish takes the read lock, and a
            // ReaderWriterLockSlim without recursion throws when a thread holding the write lock
            // asks for a read lock.
            if (subscriptionCreated)
            {
                // The message is BusSubscriptionCreatedMessage closed over the subscribed type,
                // built with its parameterless constructor.
                var busSubscriptionType = typeof(BusSubscriptionCreatedMessage<>).MakeGenericType(messageType);
                var message = Activator.CreateInstance(busSubscriptionType);
                Publish(message);
            }
            return new SubscriptionDisposable(this, messageType, entry);
        }

        internal void Unsubscribe(Type messageType, SubscriberEntry entry)
        {
            var subscriptionRemoved = false;
            using (_Lock.WriteScope())
            {
                // An unknown type or entry is ignored.
                if (_Subscribers.TryGetValue(messageType, out var entries))
                {
                    entries.Remove(entry);
                    // The key is dropped with its last entry, so HasSubscribers and
                    // GetMessageTypesWithSubscribers stop reporting the type.
                    if (entries.Count == 0)
                    {
                        _Subscribers.Remove(messageType);
                        subscriptionRemoved = true;
                    }
                }
            }
            // Like the created message, this is published outside the write lock.
            if (subscriptionRemoved)
            {
                var busSubscriptionType = typeof(BusSubscriptionRemovedMessage<>).MakeGenericType(messageType);
                var message = Activator.CreateInstance(busSubscriptionType);
                Publish(message);
            }
        }

        /// <summary>
        /// Disposes all of the currently registered subscribers so that no further
        /// messages can flow through the bus
        /// </summary>
        public void Dispose()
        {
            // Clearing here publishes no removed messages. Once the lock is disposed, any later
            // call that enters it throws ObjectDisposedException.
            using (_Lock.WriteScope())
                _Subscribers.Clear();
            _Lock.Dispose();
        }
    }
}
