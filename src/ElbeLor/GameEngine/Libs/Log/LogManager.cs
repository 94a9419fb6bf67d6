/*
 * Writes Unity log lines with the tag in brackets in front, e.g. "[INIT] started".
 */
namespace ElbeLor.GameEngine.Libs.Log
{
    public enum LogTags
    {
        INIT,
    }

    public static class LogManager
    {
        public static void Debug(LogTags tag, string message)
        {
            UnityEngine.Debug.Log("[" + tag + "] " + message);
        }
    }
}
