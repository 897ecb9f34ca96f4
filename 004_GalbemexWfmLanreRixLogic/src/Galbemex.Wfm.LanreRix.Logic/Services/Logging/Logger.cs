/*
 * Implements ILogger as a single static instance in which nothing is written. The text-logging
 * calls pass through WriteLine, whose body is empty, and the exception, bus-message and
 * unreachable-service calls have empty bodies themselves. Info, Debug, Error and Exception are
 * explicit interface implementations reachable only through ILogger, while Keyword and BusMessage
 * are public.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Services.Logging
{
    using System;
    using Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;
    using Messages = Galbemex.Wfm.LanreRix.ServiceLayer.Messages;

    public sealed class Logger : ILogger
    {
        /// <summary>
        /// Labels passed to WriteLine as the message type by Info, Debug and Error.
        /// </summary>
        private const string DebugType = "DEBUG";
        private const string InfoType = "INFO";
        private const string ErrorType = "ERROR";
        private const string ExceptionType = "EXCEPTION";
        private const string BusMessageType = "BUS MESSAGE";

        static Logger()
        {
            // The static constructor creates the shared Instance once, before the type is first
            // used.
            Instance = new Logger();
        }

        /// <summary>
        ///     Gets an instance of the <see cref="Logger" />.
        /// </summary>
        public static ILogger Instance { get; }

        void ILogger.Info(string message, string memberName)
        {
            // Info carries no source location, signalled by a null path and line -1.
            WriteLine(InfoType, message, memberName, null, -1);
        }

        void ILogger.Debug(string message, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            WriteLine(DebugType, message, memberName, sourceFilePath, sourceLineNumber);
        }

        void ILogger.Debug(Messages.ServiceUnreachableMessage message)
        {
            /* No log needed here */
        }

        void ILogger.Error(string message, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            WriteLine(ErrorType, message, memberName, sourceFilePath, sourceLineNumber);
        }

        public void Keyword(string keyword, string message, string memberName = null)
        {
            // The caller's keyword takes the place of the fixed type labels.
            WriteLine(keyword, message, memberName, null, -1);
        }

        void ILogger.Exception(
            Exception exception,
            string description,
            string memberName,
            string sourceFilePath,
            int sourceLineNumber)
        {
        }

        public void BusMessage(object message, string memberName)
        {
            /* No log needed here */
        }

        private void WriteLine(string messageType, string message, string memberName, string sourceFilePath, int sourceLineNumber)
        {
            /* No log needed here */
        }
    }
}
