/// <summary>
/// Player profile record holding an id, name, picture URL, level and medal count; when omitted,
/// level defaults to 1 and medal to 0.
/// </summary>
public class UserInfo
{
    public string id;
    public string name;
    public string picUrl;
    public int level;
    public int medal;
    
    public UserInfo(string id, string name, string picUrl, int level = 1, int medal = 0)
    {
        this.id = id;
        this.name = name;
        this.picUrl = picUrl;
        this.level = level;
        this.medal = medal;
    }
}
