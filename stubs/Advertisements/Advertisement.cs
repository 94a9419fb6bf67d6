// Stand-in for Unity Ads (UnityEngine.Advertisements): InitGame imports the namespace and calls
// nothing from it, so it holds no members.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
