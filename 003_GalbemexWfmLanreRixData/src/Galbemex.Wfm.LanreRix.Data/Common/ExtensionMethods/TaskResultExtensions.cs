using LanguageExt.Common;

namespace Galbemex.Wfm.LanreRix.Data.Common.ExtensionMethods;

public static class TaskResultExtensions
{
    /// <summary>
    /// Wraps a value in a completed task of a successful result.
    /// </summary>
    public static Task<Result<T>> ToTaskResult<T>(this T value)
    {
        return Task.FromResult(new Result<T>(value));
    }
}
