// Host example: plays Unity's part for the scenes. Each builder creates a scene's root objects,
// mostly from the game's own prefabs; no game logic lives here.
using UnityEngine;

public static class Scenes
{
    /// <summary>Instantiates a prefab as a scene object, under its own name.</summary>
    public static GameObject Spawn(string prefab)
    {
        GameObject source = Resources.Load<GameObject>(prefab);
        GameObject go = Object.Instantiate(source);
        go.name = source.name;
        return go;
    }

    public static void Register()
    {
        Engine.RegisterScene("LoadingScene", () =>
        {
            Spawn("Prefabs/MyGame");
            Spawn("Prefabs/LoadingScene");
        });
        Engine.RegisterScene("MainScene", () => new GameObject("MainScene").AddComponent<MainSceneManager>());
        Engine.RegisterScene("LinkDotEditor", () => Spawn("Prefabs/Editor/LinkDotEditor"));
        Engine.RegisterScene("SodokuEditor", () => Spawn("Prefabs/Editor/SodokuEditor"));
        Engine.RegisterScene("LinkDot", () => Spawn("Prefabs/LinkDot/LinkDot"));
        Engine.RegisterScene("Hexa", () => Spawn("Prefabs/Hexa/Hexa"));
        Engine.RegisterScene("RollTheBall", () => Spawn("Prefabs/RollTheBall/RollTheBall"));
        Engine.RegisterScene("ChapterScene", () => new GameObject("ChapterScene").AddComponent<ElbeLor.Pandora.Core.UI.ChapterSceneManager>());
    }
}
