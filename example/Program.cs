// The host part as a console program: it registers the scenes the game loads by name, starts the
// boot scene and runs frames, printing the active scene whenever it changes.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.RegisterAll();
        Host.SceneChanged += name => Console.WriteLine("scene: " + name);
        Host.LoadScene("boot");
        Host.Run(2);
    }
}
