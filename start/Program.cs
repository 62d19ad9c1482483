// The start: builds the boot scene, runs frames in real time and reads console commands from
// standard input. Options: --screen WxH, --data DIR, --seed N, --facebook "id,name,email",
// --web DIR (see README.md).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // Options come in name-value pairs; a last name with no value is ignored by the loop
        // bound, and an unknown name exits with code 2.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string value = args[i + 1];
            switch (args[i])
            {
                case "--screen":
                    // "--screen 1024x768" sets the width to 1024 and the height to 768.
                    var size = value.Split('x');
                    (Host.screenWidth, Host.screenHeight) = (int.Parse(size[0]), int.Parse(size[1]));
                    break;
                case "--data":
                    Host.dataFolder = value;
                    break;
                case "--seed":
                    Host.seed = int.Parse(value);
                    break;
                case "--facebook":
                    Host.facebookAccount = value;
                    break;
                case "--web":
                    Host.webFolder = value;
                    break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 2;
            }
        }
        // The scene loader and the reset come before boot, so they are in place when SceneHandler
        // starts.
        Host.sceneLoader = GameScene.load;
        Host.Reset();
        GameScene.boot();

        var lines = new BlockingCollection<string>();
        // Reads standard input on a background thread, which does not keep the process alive;
        // CompleteAdding marks the end of input.
        new Thread(() =>
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        long frames = 0;
        int waiting = 0;
        while (!Host.closed)
        {
            // Lines are read only while no wait is pending, so a wait holds back every later line
            // until its frames have run.
            while (waiting == 0 && !Host.closed && lines.TryTake(out var line))
                waiting = Commands.run(line);
            // When input has ended and no wait is pending, a quit command is run, which ends the
            // loop.
            if (waiting == 0 && lines.IsCompleted && !Host.closed)
                Commands.run("quit");
            Host.Step();
            frames++;
            if (waiting > 0)
                waiting--;
            // Each frame is due at frames × frameTime; e.g. at a frame time of 0.02, after 50
            // frames and 900 ms elapsed it sleeps 100 ms, and when behind it does not sleep.
            int ahead = (int)(frames * Host.frameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
        return 0;
    }
}
