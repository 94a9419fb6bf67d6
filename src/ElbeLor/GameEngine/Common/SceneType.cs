namespace ElbeLor.GameEngine.Common
{
    /// <summary>
    /// Each member but NoPreviousScene is the name of a scene in the build; the puzzle scenes are
    /// named as the PuzzleType members.
    /// </summary>
    public enum SceneType
    {
        NoPreviousScene,
        LoadingScene,
        MainScene,
        ChapterScene,
        RollTheBall,
        Hexa,
        LinkDot,
    }

    public static class Scene
    {
        public const SceneType MAIN = SceneType.MainScene;
    }
}
