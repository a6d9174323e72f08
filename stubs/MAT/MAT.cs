// Stand-in for MAT (MobileAppTracking, the install/event attribution SDK): a plain recording stand-in;
// nothing leaves the machine. Events are kept in Events as "name" or "name:value".
using System.Collections.Generic;

public static class MAT
{
    public static readonly List<string> Events = new List<string>();

    private static string countryCode;

    public static void setCountryCode(string code)
    {
        countryCode = code;
        Events.Add("country:" + code);
    }

    public static void sendLevelUpEvent(int level)
    {
        Events.Add("level_up:" + level + (countryCode == null ? string.Empty : "@" + countryCode));
    }

    public static void sendQuestCompletedEvent()
    {
        Events.Add("quest_completed" + (countryCode == null ? string.Empty : "@" + countryCode));
    }
}
