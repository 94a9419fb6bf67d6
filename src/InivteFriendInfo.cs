/// <summary>
/// Friend who can be invited: id, display name and picture URL.
/// </summary>
public class InivteFriendInfo
{
    public string id;
    public string name;
    public string picUrl;
}
