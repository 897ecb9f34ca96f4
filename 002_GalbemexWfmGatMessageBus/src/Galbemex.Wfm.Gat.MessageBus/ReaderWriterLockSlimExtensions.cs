using System;
using System.Diagnostics;
using System.Threading;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A couple of extension methods that allow using the ReaderWriterLockSlim class, so that its usage
    /// is consistent with the general usage patterns throughout this library. In particular, they
    /// utilize the lock bracket pattern, represented here as follows:
    /// <code>
    /// using (_LockInstance.ReadScope())
    /// {
    ///     // This section is protected by a Reader lock
    /// }
    ///
    /// using (_LockInstance.UpgradeableReadScope())
    /// {
    ///     // This section is protected by a Upgradeable Read lock
    /// }
    ///
    /// using (_LockInstance.WriteScope())
    /// {
    ///     // This section is protected by a Writer lock
    /// }
    /// </code>
    /// </summary>
    [DebuggerStepThrough]
    static class ReaderWriterLockSlimExtensions
    {
        /// <summary>
        /// Returns a bracket that calls <see cref="ReaderWriterLockSlim.EnterReadLock"/> on
        /// the instance and then <see cref="ReaderWriterLockSlim.ExitReadLock"/> when
        /// disposed (suitable for lexical reader lock bracket)
        /// </summary>
        public static LockScope ReadScope(this ReaderWriterLockSlim instance)
        {
            // A null lock yields a None scope: the block runs without any lock, and disposing the
            // scope does nothing.
            if (instance == null)
                return new LockScope();
            // The lock is entered before the scope exists. If entering throws, there is no scope
            // to dispose and nothing is released.
            instance.EnterReadLock();
            return new LockScope(LockScopeType.Read, instance);
        }

        /// <summary>
        /// Returns a bracket that calls <see cref="ReaderWriterLockSlim.EnterWriteLock"/> on
        /// the instance and then <see cref="ReaderWriterLockSlim.ExitWriteLock"/> when
        /// disposed (suitable for lexical writer lock bracket)
        /// </summary>
        public static LockScope WriteScope(this ReaderWriterLockSlim instance)
        {
            if (instance == null)
                return new LockScope();
            instance.EnterWriteLock();
            return new LockScope(LockScopeType.Write, instance);
        }

        /// <summary>
        /// Returns a bracket that calls <see cref="ReaderWriterLockSlim.EnterUpgradeableReadLock"/> on
        /// the instance and then <see cref="ReaderWriterLockSlim.ExitUpgradeableReadLock"/> when
        /// disposed (suitable for lexical upgradeable reader lock bracket)
        /// </summary>
        public static LockScope UpgradeableReadScope(this ReaderWriterLockSlim instance)
        {
            if (instance == null)
                return new LockScope();
            // Only one thread can hold the upgradeable read at a time. That thread may enter the
            // write lock without releasing it first.
            instance.EnterUpgradeableReadLock();
            return new LockScope(LockScopeType.UpgradeableRead, instance);
        }

        /// <summary>
        /// A struct that implements a lock bracket that automatically releases
        /// the lock when disposed
        /// </summary>
        [DebuggerStepThrough]
        [DebuggerDisplay("LockScope (Type={_Type})")]
        public struct LockScope : IDisposable
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private readonly LockScopeType _Type;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private ReaderWriterLockSlim _Instance;

            /// <summary>
            /// Initializes the lock
            /// </summary>
            public LockScope(LockScopeType type, ReaderWriterLockSlim instance)
            {
                _Type = type;
                _Instance = instance;
            }

            /// <summary>
            /// Clearing _Instance makes a repeated Dispose on the same value a no-op. Because this
            /// is a struct, a copy keeps its own _Instance and would still release the lock.
            /// </summary>
            public void Dispose()
            {
                // default(LockScope) and new LockScope() have type None and no instance, so
                // disposing them releases nothing.
                if (_Instance != null && _Type != LockScopeType.None)
                {
                    switch (_Type)
                    {
                        case LockScopeType.Read:
                            _Instance.ExitReadLock();
                            break;
                        case LockScopeType.UpgradeableRead:
                            _Instance.ExitUpgradeableReadLock();
                            break;
                        case LockScopeType.Write:
                            _Instance.ExitWriteLock();
                            break;
                    }
                    _Instance = null;
                }
            }
        }


        /// <summary>
        /// Different lock scope types for the lock scope. Determines which operation to perform
        /// (taking the lock vs. releasing it) at the beginning code and end of the scope
        /// </summary>
        public enum LockScopeType
        {
            /// <summary>
            /// None is the default value, so disposing an unset scope is harmless.
            /// </summary>
            None,
            Read,
            UpgradeableRead,
            Write
        }
    }
}
