// The rules, branches and error paths that the jobs rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Every assertion searches the whole accumulated log text, so checks are substring matches or
    /// counts of lines with a given start.
    /// </summary>
    static string output => Game.output.ToString();

    [Fact]
    public void tapWindowsJudgeTheBallsTravelTime()
    {
        Game.start();
        var ball = Bat.ball;
        (string, int, bool) judge(int delivery, float travelTime)
        {
            (ball.deliveryIndex, ball.travelTime, ball.shotSelected, ball.gameEnded, ball.currentRuns) = (delivery, travelTime, false, false, 0);
            ball.startHitting();
            return (Game.text("Canvas/EarlyLate"), ball.currentRuns, ball.gameEnded);
        }
        Assert.Equal(("Early", 0, false), judge(0, 0.99f));
        Assert.Equal(("Moderate", 1, false), judge(0, 1.02f));
        Assert.Equal(("Average", 2, false), judge(0, 1.07f));
        Assert.Equal(("Good", 4, false), judge(0, 1.12f));
        Assert.Equal(("Excellent", 6, false), judge(0, 1.17f));
        Assert.Equal(("oops!", 0, true), judge(0, 1.22f));
        Assert.Equal(("Late", 0, false), judge(0, 1.27f));
        Assert.Equal(("Early", 0, false), judge(3, 1.07f));
        Assert.Equal(("Moderate", 1, false), judge(3, 1.12f));
        Assert.Equal(("Good", 4, false), judge(5, 1.02f));
        Assert.Equal(("Excellent", 6, false), judge(5, 1.07f));
        Assert.Equal(("Late", 0, false), judge(5, 1.12f));
        Assert.Equal(("Late", 0, false), judge(5, 1.22f));
        // Only the timer slider is checked here, for a travel time well past every window.
        judge(2, 2.5f);
        Assert.Equal(1.7f, Game.get<Slider>("Canvas/Timer").value);
    }

    [Fact]
    public void aLeftBallIsBowledOrShownAsAMiss()
    {
        Game.start();
        Game.run("BallEnhanced.startBowlingImproved 4");
        Game.until(() => Game.shown("Canvas/Events/Miss"), 300);
        Assert.False(Bat.ball.gameEnded);
        Game.until(() => Game.text("Canvas/Score/Balls") == "Balls : 1", 300);
        Assert.Equal("0", Game.text("Canvas/Score/LastBalls/Ball1"));
        Assert.DoesNotContain("bowled=1", output);

        Game.start();
        Game.run("BallEnhanced.startBowlingImproved 2");
        Game.until(() => Game.shown("Canvas/Events/Out"), 300);
        Assert.True(Bat.ball.gameEnded);
        Assert.Contains("animation: World/Stumps bowled=1", output);
        Assert.False(Game.shown("Canvas/Events/Miss"));
        Game.until(() => Game.shown("Canvas/GameOver"), 300);
    }

    [Fact]
    public void fieldersGrabOnesAndTwosAndTakeCatches()
    {
        foreach (int delivery in Enumerable.Range(0, 5))
            foreach (var (window, fielding, runs) in new[] { (0, "grab_n_throw", "1"), (1, "grab_n_throw", "2"), (4, "catch_n_throw", "0") })
            {
                Game.start();
                Game.run("BallEnhanced.startBowlingImproved " + delivery);
                // nextBall comes before the tap, so tapAt aims at the delivery that
                // startBowlingImproved has just set up.
                Bat.nextBall();
                var timings = Bat.ball.ballTimingList[delivery];
                // The five timing fields are gathered into an array so the window index picks the
                // target time.
                Bat.tapAt(new[] { timings.timeOne, timings.timeTwo, timings.timeThree, timings.timeFour, timings.timeFive }[window] + 0.02f);
                Game.until(() => Game.text("Canvas/Score/Balls") == "Balls : 1", 600);
                Assert.Contains(fielding, output);
                Assert.Equal(runs, Game.text("Canvas/Score/Runs"));
                // Only the catch window ends the game.
                Assert.Equal(window == 4, Bat.ball.gameEnded);
            }
    }

    [Fact]
    public void lastBallsKeepTheSixMostRecent()
    {
        Game.start();
        for (int runs = 1; runs <= 7; runs++)
            Game.run("ScoreController.insertPreviousBallsRuns " + runs);
        Assert.Equal(new[] { "2", "3", "4", "5", "6", "7" },
            Enumerable.Range(1, 6).Select(i => Game.text("Canvas/ScoreDuplicate/LastBalls/Ball" + i)));
        // After resetScore, a single insert fills Ball1 only, and Ball2 stays hidden.
        Game.run("ScoreController.resetScore", "ScoreController.insertPreviousBallsRuns 4");
        Assert.Equal("4", Game.text("Canvas/Score/LastBalls/Ball1"));
        Assert.False(Game.shown("Canvas/Score/LastBalls/Ball2"));
    }

    [Fact]
    public void anInterstitialShowsEveryThirdGameAcrossStarts()
    {
        int shown() => output.Split('\n').Count(l => l.StartsWith("ad: interstitial shown"));
        Game.start();
        Game.run("ScoreController.gameOverFunction", "ScoreController.gameOverFunction");
        Assert.Equal(0, shown());
        Game.run("pause", "quit");
        Game.start(keepData: Game.data);
        Game.run("ScoreController.gameOverFunction");
        Assert.Equal(1, shown());
        Game.run("ScoreController.gameOverFunction", "ScoreController.gameOverFunction");
        Assert.Equal(1, shown());
        Game.run("ScoreController.gameOverFunction");
        Assert.Equal(2, shown());
    }

    [Fact]
    public void aScoreIsSubmittedOnlyAboveTheBestAndWhenLoggedIn()
    {
        Game.start();
        Game.run("ScoreController.incrementScore 10", "ScoreController.gameOverFunction", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("localHighscore", 0));
        Assert.Equal(3, System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(Game.data, "database.json")))["Leaders"].AsObject().Count);

        // Logged in, 5 is written under the player's uid, and a later 3 leaves both the stored 5
        // and the local best at 5.
        Game.start(Game.account);
        Game.login();
        string runs = $"Leaders/{Game.loginScript.firebaseUID}/runs";
        Game.run("ScoreController.incrementScore 5", "ScoreController.gameOverFunction");
        Assert.Equal("5", Game.stored(runs));
        Game.run("ScoreController.resetScore", "ScoreController.incrementScore 3", "ScoreController.gameOverFunction");
        Assert.Equal("5", Game.stored(runs));
        Assert.Equal(5, PlayerPrefs.GetInt("localHighscore", 0));
    }

    [Fact]
    public void gamesCountIsWrittenOnlyPastTenPendingGames()
    {
        Game.start(Game.account);
        Game.login();
        string games = $"Leaders/{Game.loginScript.firebaseUID}/numberOfGames";
        for (int i = 0; i < 10; i++)
            Game.run("ScoreController.gameOverFunction");
        Game.run("pause", "wait 0.1");
        Assert.Null(Game.stored(games));
        Assert.Equal(10, PlayerPrefs.GetInt("gamesCountExtra", 0));
        // The eleventh game over plus a pause writes the total of 11 and sets the pending count to
        // 0.
        Game.run("ScoreController.gameOverFunction", "pause");
        Assert.Equal("11", Game.stored(games));
        // The default of 9 makes this pass only if the key was really written as 0, not removed.
        Assert.Equal(0, PlayerPrefs.GetInt("gamesCountExtra", 9));
    }

    [Fact]
    public void versionCheckForcesOrSkipsTheUpdate()
    {
        // Game.database edits the seed text from its first argument to its second. Here it turns
        // the update mode to force, which shows the Update panel without a Close button.
        Game.start(prepare: Game.database("\"optional\"", "\"force\""));
        Assert.True(Game.shown("Canvas/Update"));
        Assert.False(Game.shown("Canvas/Update/Close"));

        // With the stored version number lowered, no update prompt appears, but goToUpdate still
        // opens the store URL.
        Game.start(prepare: Game.database("\"androidVersionNumber\": 2", "\"androidVersionNumber\": 1"));
        Game.frames(5);
        Assert.False(Game.shown("Canvas/Update"));
        Game.run("VersionCheck.goToUpdate");
        Assert.Contains("url: https://store.example.com/apps/details?id=game", output);
    }

    [Fact]
    public void contactDetailsNeedBothFieldsAndASignIn()
    {
        Game.start();
        Game.run("set Email asha@example.com", "set Phone 5550100", "LoginScript.callSubmitContactDetails");
        Assert.True(Game.shown("Canvas/Claim"));

        Game.start(Game.account);
        Game.login();
        Game.run("set Email asha@example.com", "LoginScript.callSubmitContactDetails", "wait 0.1");
        Assert.True(Game.shown("Canvas/Claim"));
        Assert.Null(Game.stored("Contacts"));
    }

    [Fact]
    public void leaderboardListsTheTopFiftyByRuns()
    {
        // Builds 55 extra leaders with runs 100 to 154. Each ends with a comma so the entries
        // splice in front of the existing ones.
        string leaders = string.Concat(Enumerable.Range(100, 55).Select(runs =>
            $"\"p{runs}\": {{ \"name\": \"P{runs}\", \"proPic\": \"\", \"uid\": \"{runs}\", \"runs\": {runs}, \"email\": \"\", \"balls\": 9, \"sixes\": 1, \"fours\": 1 }},"));
        Game.start(prepare: Game.database("\"Leaders\": {", "\"Leaders\": {" + leaders));
        Game.run("LoginScript.getLeaders");
        var content = Game.obj("Canvas/Leaderboard/List/Content").transform;
        Game.until(() => content.childCount > 0);
        // The second child of each card holds the runs text. The top fifty read from 154 down to
        // 105.
        var runs = content.Cast<Transform>().Select(card => int.Parse(card.GetChild(1).GetComponent<Text>().text)).ToList();
        Assert.Equal(50, runs.Count);
        Assert.Equal(Enumerable.Range(105, 50).Reverse(), runs);
    }

    [Fact]
    public void projectileArcsEndWhereTheirLegsEnd()
    {
        // Steps the leg until it reports completed, with a cap of 1000 steps. It returns the last
        // position and the step count.
        Vector3 fly(Projectile leg, out int steps)
        {
            var at = Vector3.zero;
            for (steps = 0; !leg.completed && steps < 1000; steps++)
                at = leg.findInstantaneousPosition();
            return at;
        }
        // A leg built from two points lands on its end point in about 101 steps and reports a
        // travel time of 1.
        var toPitch = new Projectile(new Vector3(0, 1.5f, -11.57f), new Vector3(14.028f, 0.038f, -11.57f), 0f, 1f);
        var end = fly(toPitch, out int steps);
        Assert.Equal(14.028f, end.x, 2);
        Assert.Equal(0.038f, end.y, 2);
        Assert.InRange(steps, 100, 102);
        Assert.Equal(1f, toPitch.findTravelTime(), 3);

        // A leg built from a start, angle and distance of 9 ends 9 further along x and Tan(angle)
        // * 9 higher.
        end = fly(new Projectile(new Vector3(14.028f, 0.038f, -11.57f), 0.15707964f, 0, 9f, 1f), out _);
        Assert.Equal(23.028f, end.x, 2);
        Assert.Equal(Mathf.Tan(0.15707964f) * 9, end.y, 2);

        // The hit leg lands 12 units from its start along its direction in the x-z plane, at the
        // 0.038 ground height given as its last argument, in about 201 steps.
        var hit = new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.43633232f, 3.4906585f, 12, 0.5f, 0.038f);
        end = fly(hit, out steps);
        Assert.Equal(14.92f + 12 * Mathf.Cos(3.4906585f), end.x, 2);
        Assert.Equal(-11.57f + 12 * Mathf.Sin(3.4906585f), end.z, 2);
        Assert.Equal(0.038f, end.y, 2);
        Assert.InRange(steps, 200, 202);
        Assert.Equal(0.08f / 70, new Projectile(new Vector3(14.92f, 0.33f, -11.57f), 0.26f, 3.14f, 70, 0.25f).findTravelTime(), 3);
    }

    [Fact]
    public void updatedBallPitchesThenBouncesOncePerDelivery()
    {
        Game.start();
        var ball = Game.get<UpdatedBall>("World/UpdatedBall");
        int bounces = 0;
        void fly()
        {
            for (int i = 0; i < 300; i++)
            {
                float before = ball.xFracjourneyGlobal;
                Game.frames(1);
                if (ball.xFracjourneyGlobal < before)
                {
                    bounces++;
                    Assert.Equal(14, ball.initialXGlobal, 1);
                    Assert.Equal(0, ball.transform.localPosition.y, 2);
                }
            }
        }
        Game.run("UIController.startBowling");
        fly();
        Assert.Equal(1, bounces);
        // bowlingGlobal is false once the flight ends, so a second startBowling can run. The
        // second run adds exactly one more bounce.
        Assert.False(ball.bowlingGlobal);
        Game.run("UIController.startBowling");
        fly();
        Assert.Equal(2, bounces);
    }

    [Fact]
    public void sceneHandlerLoadsTheIpadSceneUpToRatio14()
    {
        Game.start(width: 1400, height: 1000);
        Assert.Contains("scene: ipad", output);
        Game.start(width: 1401, height: 1000);
        Assert.Contains("scene: UpdatedPrototype", output);
    }
}
