// Test helper: starts the program as the start does (boot scene, then the game scene) in a fresh
// data folder, and drives its frames and console commands without real-time pacing.
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static StringWriter output, log;
    public static string data;

    // prepare runs on the fresh data folder before the start, e.g. to write database.json.
    public static void start(string facebook = null, int width = 1920, int height = 1080, Action<string> prepare = null, string keepData = null)
    {
        data = keepData ?? Directory.CreateTempSubdirectory("game-test").FullName;
        prepare?.Invoke(data);
        Host.dataFolder = data;
        Host.facebookAccount = facebook;
        (Host.screenWidth, Host.screenHeight) = (width, height);
        Host.seed = 1;
        Host.output = output = new StringWriter();
        Host.log = log = new StringWriter();
        Host.sceneLoader = GameScene.load;
        LoginScript.valueAssigned = false;
        LoginScript.topperList.Clear();
        LoginScript.proPic = null;
        Host.Reset();
        GameScene.boot();
        until(() => obj("Canvas/Winners/PlayerA/Name") != null && text("Canvas/Winners/PlayerA/Name") != "" && LoginScript.valueAssigned);
    }

    public static void frames(int count)
    {
        for (int i = 0; i < count; i++)
            Host.Step();
    }

    // Console commands, each followed by the frames it asks for.
    public static void run(params string[] commands)
    {
        foreach (var command in commands)
            frames(Commands.run(command));
    }

    // Steps frames until the condition holds, giving the stand-ins' background tasks time.
    public static void until(Func<bool> condition, int maxFrames = 2000)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            Host.Step();
            Thread.Sleep(1);
        }
        if (!condition())
            throw new TimeoutException("condition not reached");
    }

    public static GameObject obj(string path) => Host.find(path);
    public static T get<T>(string path) => Host.find(path).GetComponent<T>();
    public static string text(string path) => get<Text>(path).text;
    public static bool shown(string path) => Host.find(path).activeInHierarchy;
    public static string database => File.ReadAllText(Path.Combine(data, "database.json"));
}
