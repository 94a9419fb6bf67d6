namespace ElbeLor.GameEngine.Common
{
    public static class GlobalVariables
    {
        /// <summary>
        /// True while a store purchase is in progress.
        /// </summary>
        public static bool Purchasing;

        public static bool SwitchOutRate;

        /// <summary>
        /// Read by ChapterContainer.Show: 1 reopens the current chapter's grid, 2 plays the crown
        /// animation.
        /// </summary>
        public static int ShowChapterList;
    }
}
