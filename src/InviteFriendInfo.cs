/// <summary>
/// Plain data record for an invitable friend, holding an id, a name and a picture URL.
/// </summary>
public class InviteFriendInfo
{
    public string id;
    public string name;
    public string picUrl;
}
