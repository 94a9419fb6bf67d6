using UnityEngine;

namespace ElbeLor.GameEngine.Common
{
    public static class ScreenManager
    {
        /// <summary>
        /// The UI is designed at 720x1280.
        /// </summary>
        public static float DesignAspectRatio = 720f / 1280f;

        public static float AspectRatio
        {
            get { return Screen.width * 1.0f / Screen.height; }
        }
    }
}
