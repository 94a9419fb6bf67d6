// Stand-in for the Facebook SDK (Facebook.Unity, a sign-in service): nobody is logged in until the
// game logs in.
namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn { get; internal set; }
    }
}
