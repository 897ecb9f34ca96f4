/*
 * NotUsed is value zero, so it is the enum's default value.
 */
namespace Galbemex.Wfm.LanreRix.Logic.Extra.Enums;

public enum ProjectVisibility
{
    NotUsed,
    Optional,
    Mandatory
}
