/// <summary>
/// String event ids, each a distinct numeric string from 1000 to 1008; the fields are static but
/// not readonly.
/// </summary>
public static class EventID
{
    public static string FacebookStatusChanged = "1000";
    public static string UserDataChanged = "1001";
    public static string CollectFirstTimeBonus = "1002";
    public static string CloseDialog = "1003";
    public static string ShareLinkSuccess = "1004";
    public static string ShareLinkFailed = "1005";
    public static string ButterflyFlyComplete = "1006";
    public static string NextLevel = "1007";
    public static string ShowAddCoinAnim = "1008";
}
