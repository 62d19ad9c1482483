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

    public const string account = "1001,Asha Rao,asha@example.com";

    public static LoginScript loginScript => get<LoginScript>("LoginScript");

    public static void login()
    {
        run("LoginScript.facebookLogin");
        until(() => loginScript.firebaseUID != "" && loginScript.name != "");
        frames(10);
    }

    // Writes database.json before the start: the seed with one change to its JSON text.
    public static Action<string> database(string from, string to) => folder =>
        File.WriteAllText(Path.Combine(folder, "database.json"), File.ReadAllText(Host.databaseSeed).Replace(from, to));

    // A value of the database file, by path such as "Leaders/<uid>/runs".
    public static string stored(string path)
    {
        var node = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(data, "database.json")));
        foreach (var key in path.Split('/'))
            node = node?[key];
        return node?.ToJsonString().Trim('"');
    }

    public static GameObject obj(string path) => Host.find(path);
    public static T get<T>(string path) => Host.find(path).GetComponent<T>();
    public static string text(string path) => get<Text>(path).text;
    public static bool shown(string path) => Host.find(path).activeInHierarchy;
}

// Batting helpers: the scene's ball, bowled one delivery after another.
static class Bat
{
    public static BallEnhanced ball => Game.get<BallEnhanced>("World/Ball");

    // Steps until the next delivery leaves the bowler's hand; answers its index.
    public static int nextBall()
    {
        Game.until(() => ball.travelTime > 0 && ball.travelTime < 0.015f, 3000);
        return ball.deliveryIndex;
    }

    // Taps so that the bat meets the ball at travel time t.
    public static void tapAt(float t)
    {
        Game.until(() => ball.travelTime >= t - 0.025f, 400);
        Game.run("tap");
        Game.frames(2);
    }

    // Taps in the delivery's window for a four: Good.
    public static void four(int delivery) =>
        tapAt((delivery == 5 ? ball.ballTimingList[5].timeOne : ball.ballTimingList[delivery].timeThree) + 0.02f);

    // Plays StartGame, a four, then out (caught, or bowled for delivery 5), until the game-over panel.
    public static void playFourThenOut()
    {
        Game.run("BeatScreen.StartGame");
        four(nextBall());
        int second = nextBall();
        if (second != 5)
            tapAt(ball.ballTimingList[second].timeFive + 0.02f);
        Game.until(() => Game.shown("Canvas/GameOver"), 1000);
    }
}
