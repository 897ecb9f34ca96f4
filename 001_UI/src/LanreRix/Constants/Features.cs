/*
 * Feature name strings, each returned as a fixed literal.
 */
namespace LanreRix.Constants;

public static class Features
{
    //Calendar
    public static string Calendar => "Calendar";

    public static string Vacant => "Vacant";
    public static string Flex => "Flex";
}
