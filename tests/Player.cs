using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays a scene from the example's own builders through the stand-in's frame loop.</summary>
public abstract class Player
{
    static Player() => Scenes.Register();

    protected Player()
    {
        File.Delete(PlayerPrefs.path);
        Host.quit = settings.paused = false;
        Screen.fullScreen = true;
        menu.creditsActive = menu.howtoplayActive = menu.otherOptionsActive = false;
        Random.InitState(7);
    }

    /// <summary>Plays these command lines, as typed to the example, and returns the screen.</summary>
    protected static string Do(params string[] lines)
    {
        foreach (var line in lines) Play.Run(line);
        return Play.Screen();
    }

    protected static string Start(string scene, params string[] lines)
    {
        Host.Load(scene);
        return Do(lines);
    }
}
