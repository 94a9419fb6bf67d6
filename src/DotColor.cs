/// <summary>
/// A dot colour's sprite path under Resources.
/// </summary>
public class DotColor
{
    public string dotFile;
}
