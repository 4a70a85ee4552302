// Scene builders: the objects of each scene that the scripts look up by name, built as the Unity
// editor's scene files would hold them. The tests use them too.
using UnityEngine;

public static class Scenes
{
    public static void RegisterAll()
    {
        Host.RegisterScene("boot", Boot);
        Host.RegisterScene("_menu", Menu);
    }

    /// <summary>The boot scene: load_scene opens "_menu" after one second.</summary>
    public static void Boot()
    {
        new GameObject("boot").AddComponent<load_scene>();
    }

    public static void Menu()
    {
    }
}
