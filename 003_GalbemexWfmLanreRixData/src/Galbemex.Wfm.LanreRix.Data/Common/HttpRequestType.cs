/*
 * Enumerates the HTTP methods a request can use, from Get through Options.
 */
namespace Galbemex.Wfm.LanreRix.Data.Common;

public enum HttpRequestType
{
    Get,
    Post,
    Put,
    Head,
    Delete,
    Patch,
    Options
}
