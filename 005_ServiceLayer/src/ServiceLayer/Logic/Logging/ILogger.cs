/*
 * Logging contract whose string overloads let the compiler fill in the calling member, and for all
 * but Info also the source file and line, so callers pass only the text. Debug also takes a
 * ServiceUnreachableMessage, and Exception pairs an exception with a description.
 */
using System;
using System.Runtime.CompilerServices;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;

namespace Galbemex.Wfm.LanreRix.ServiceLayer.Logic.Logging;

public interface ILogger
{
    void Info(string message, [CallerMemberName] string memberName = "");

    void Debug(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);

    void Debug(ServiceUnreachableMessage message);

    void Error(string message, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);

    void Exception(Exception exception, string description, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "", [CallerLineNumber] int sourceLineNumber = 0);
}
