/*
 * Request body formats a client can send; GetBodyContent accepts only Json.
 */
namespace Galbemex.Wfm.LanreRix.Core.Clients.Rest.Enums;

public enum BodyContentTypes
{
    Json
}
