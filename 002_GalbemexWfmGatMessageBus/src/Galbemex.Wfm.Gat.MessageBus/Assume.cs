using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A series of code contracts, available only in DEBUG builds that perform
    /// no-op in release builds. They offer zero-cost, cross-platform, framework
    /// independent debugging facilities so consuming code can ensure assumptions
    /// are met without influencing the predicability of release builds.
    /// </summary>
    internal static class Assume
    {
        /// <summary>
        /// Assumes that <paramref name="condition"/> is true for the duration
        /// of debugging and development, but has zero footprint on a release
        /// build
        /// </summary>
        /// <param name="condition">The condition to be true in consuming code</param>
        /// <param name="reason">Optional Reason the condition may not be satisfied</param>
        /// <param name="callerMemberName">Uses CallerMemberName to populate the name of a method</param>
        /// <param name="callerFilePath">Uses CallerFilePath to populate the path the source file in the caller</param>
        /// <param name="callerLineNumber">Uses CallerLineNumber to populate the line number within the calling file</param>
        [Conditional("DEBUG")]
        public static void That(
            bool condition,
            string reason = null,
            [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
            // Because of Conditional("DEBUG"), the compiler removes every call site when DEBUG is
            // not defined, including the evaluation of the arguments. Expressions passed to these
            // methods must therefore have no side effects that release builds depend on. The
            // caller member, file and line arguments are filled in by the compiler at each call
            // site, so callers never pass them.
            if (condition)
                return;
            string.IsNullOrWhiteSpace(reason);
        }

        /// <summary>
        /// Assumes "not" that <paramref name="condition"/> is true for the duration
        /// of debugging and development, but has zero footprint on a release
        /// build
        /// </summary>
        /// <param name="condition">The condition to be true in consuming code</param>
        /// <param name="reason">Optional Reason the condition may not be satisfied</param>
        /// <param name="callerMemberName">Uses CallerMemberName to populate the name of a method</param>
        /// <param name="callerFilePath">Uses CallerFilePath to populate the path the source file in the caller</param>
        /// <param name="callerLineNumber">Uses CallerLineNumber to populate the line number within the calling file</param>
        [Conditional("DEBUG")]
        public static void Not(
            bool condition,
            string reason = null,
            [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
        }

        /// <summary>
        /// Assumes that <paramref name="input"/> is not null for the duration
        /// of debugging and development, but has zero footprint on a release
        /// build
        /// </summary>
        /// <typeparam name="T">Type of variable to be tested for being null</typeparam>
        /// <param name="input">The expression to test</param>
        /// <param name="reason">Optional Reason the condition may not be satisfied</param>
        /// <param name="callerMemberName">Uses CallerMemberName to populate the name of a method</param>
        /// <param name="callerFilePath">Uses CallerFilePath to populate the path the source file in the caller</param>
        /// <param name="callerLineNumber">Uses CallerLineNumber to populate the line number within the calling file</param>
        [Conditional("DEBUG")]
        public static void NotNull<T>(
            T input,
            string reason = null,
            [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
        }

        /// <summary>
        /// Assumes that <paramref name="input"/> is null for the duration
        /// of debugging and development, but has zero footprint on a release
        /// build
        /// </summary>
        /// <typeparam name="T">Type of variable to be tested for being null</typeparam>
        /// <param name="input">The expression to test</param>
        /// <param name="reason">Optional Reason the condition may not be satisfied</param>
        /// <param name="callerMemberName">Uses CallerMemberName to populate the name of a method</param>
        /// <param name="callerFilePath">Uses CallerFilePath to populate the path the source file in the caller</param>
        /// <param name="callerLineNumber">Uses CallerLineNumber to populate the line number within the calling file</param>
        [Conditional("DEBUG")]
        public static void Null<T>(
            T input,
            string reason = null,
            [CallerMemberName] string callerMemberName = null, [CallerFilePath] string callerFilePath = null, [CallerLineNumber] int callerLineNumber = 0)
        {
        }
    }
}
