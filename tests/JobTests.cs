// One test for each job of the program, started as the console starts it.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test begins with Game.start, which makes a new temporary data folder unless keepData is
/// given, so tests share no stored state. The assembly attribute in Game.cs stops them running in
/// parallel, because Host and the stubs keep static state.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Both are read anew on each use because Game.start installs new writers. After a second start
    /// in the same test, earlier text is gone, and only what came after that start is seen.
    /// </summary>
    static string output => Game.output.ToString();
    static string log => Game.log.ToString();

    [Fact]
    public void startBuildsTheGameSceneAndRunsEveryAwakeAndStart()
    {
        Game.start();
        // Game.start only returns once the winners' first name is filled and
        // LoginScript.valueAssigned is set, so the values checked here are already in place.
        Assert.Contains("scene: UpdatedPrototype", output);
        Assert.Contains("ad: banner hidden", output);
        Assert.Equal("64", Game.text("Canvas/Beat/Runs"));
        Assert.Equal("Ravi Kumar", Game.text("Canvas/Winners/PlayerA/Name"));
        Assert.True(Game.shown("Canvas/Update"));
        Assert.Equal("14", Game.text("Canvas/BowlingPrototype/BowlingLength/Value"));
        Assert.Equal("sound_on", Game.get<Image>("Canvas/MainMenu/Sound").sprite.name);
        Assert.True(Game.shown("Canvas/MainMenu/Login"));
    }

    [Fact]
    public void playingScoresHitsUntilOut()
    {
        Game.start();
        Game.run("BeatScreen.StartGame", "MainMenu.startGame");
        Assert.True(Game.shown("Canvas/Beat"));
        Assert.False(Game.shown("Canvas/MainMenu"));
        Game.run("wait 3.1");
        Assert.True(Game.shown("Canvas/Tutorial"));
        Assert.False(Game.shown("Canvas/Beat"));
        // Bat.four taps 0.02 s after the delivery's timeThree, or its timeOne for delivery 5,
        // which puts the bat in the four's window, judged Good.
        Bat.four(Bat.nextBall());
        Assert.Equal("Good", Game.text("Canvas/EarlyLate"));
        // The score is waited for frame by frame rather than read at once, since it is not checked
        // until the hit has been counted.
        Game.until(() => Game.text("Canvas/Score/Runs") == "4");
        Assert.Equal("4s : 1", Game.text("Canvas/Score/Fours"));
        Assert.Equal("Balls : 1", Game.text("Canvas/Score/Balls"));
        Assert.Equal("4", Game.text("Canvas/Score/LastBalls/Ball1"));
        Assert.Contains("particles: World/FireWorks/Fire1", output);
        Assert.True(Game.shown("Canvas/PluckCard/Four1"));
        // Delivery 5 is out bowled without any tap. Any other delivery needs a tap at timeFive
        // plus 0.02 s to get the batsman caught.
        int second = Bat.nextBall();
        if (second != 5)
            Bat.tapAt(Bat.ball.ballTimingList[second].timeFive + 0.02f);
        Game.until(() => Game.shown("Canvas/GameOver"), 1000);
        Assert.True(Bat.ball.gameEnded);
        // Two balls in all: the four and the wicket.
        Assert.Equal("Balls : 2", Game.text("Canvas/Score/Balls"));
        Assert.Contains("sound: out", output);
    }

    [Fact]
    public void gameOverShowsTheScoreAndALoginSubmitsIt()
    {
        // Game.account is the id,name,email line that Host takes as the Facebook account, so the
        // later Game.login can succeed.
        Game.start(Game.account);
        Bat.playFourThenOut();
        Assert.Equal("4", Game.text("Canvas/GameOver/Runs"));
        Assert.Equal("2", Game.text("Canvas/GameOver/Balls"));
        Assert.Equal("1", Game.text("Canvas/GameOver/Fours"));
        Assert.Equal("0", Game.text("Canvas/GameOver/Sixes"));
        // Strike rate is runs per hundred balls: 4 runs off 2 balls gives 4 / 2 × 100 = 200.
        Assert.Equal("200", Game.text("Canvas/GameOver/StrikeRate"));
        // The local highscore is kept in PlayerPrefs even though nobody is logged in yet.
        Assert.Equal(4, PlayerPrefs.GetInt("localHighscore", 0));
        Assert.True(Game.shown("Canvas/GameOver/FacebookLogin"));
        // Logging in after the game over submits the waiting score, so the database file holds it
        // under the new uid.
        Game.login();
        string leader = $"Leaders/{Game.loginScript.firebaseUID}/";
        Assert.Equal("4", Game.stored(leader + "runs"));
        Assert.Equal("Asha Rao", Game.stored(leader + "name"));
        // The picture URL is stored as given. The web request stub would read it from
        // images.example.com/players/1001.png under Host.webFolder.
        Assert.Equal("https://images.example.com/players/1001.png", Game.stored(leader + "proPic"));
        Assert.True(Game.shown("Canvas/GameOver/Share"));
        Assert.False(Game.shown("Canvas/GameOver/FacebookLogin"));
        Assert.Equal("Asha Rao", Game.text("Canvas/GameOver/PlayerName"));
        // The wait ends when the sprite's name turns empty, the name the downloaded picture has,
        // as opposed to a named placeholder such as default_profile.
        Game.until(() => Game.get<Image>("Canvas/GameOver/PlayerImage").sprite.name == "");
        Game.run("LoginScript.getLeaders");
        // Four cards: the three leaders of the seed plus the player just submitted.
        Game.until(() => Game.obj("Canvas/Leaderboard/List/Content").transform.childCount == 4);
        // A later game of 2 runs must leave the stored 4, since a lower total does not replace the
        // best.
        Game.run("ScoreController.resetScore", "ScoreController.incrementScore 2", "ScoreController.gameOverFunction");
        Assert.Equal("4", Game.stored(leader + "runs"));
    }

    [Fact]
    public void facebookLoginSignsInUntilLogout()
    {
        Game.start();
        // With no Facebook account set, the login fails, logs call_login error and leaves the
        // Login button showing.
        Game.run("LoginScript.facebookLogin");
        Assert.Contains("call_login error", log);
        Assert.True(Game.shown("Canvas/MainMenu/Login"));

        Game.start(Game.account);
        Game.login();
        Assert.Equal("Successfully logged in", Game.text("Canvas/Alert/Text"));
        Assert.Equal("Asha Rao", PlayerPrefs.GetString("tname", ""));
        Assert.Equal("1001", PlayerPrefs.GetString("tuid", ""));
        Game.until(() => Game.get<Image>("Canvas/MainMenu/Picture").sprite.name == "");
        Assert.True(Game.shown("Canvas/MainMenu/Logout"));
        Assert.False(Game.shown("Canvas/MainMenu/Login"));

        Game.run("quit");
        // Restarting on the same data folder without an account still signs in, from what the
        // earlier login stored.
        Game.start(keepData: Game.data);
        Game.until(() => Game.loginScript.firebaseUID != "");
        Assert.True(Game.shown("Canvas/MainMenu/Logout"));
        Assert.Equal("Asha Rao", Game.loginScript.name);
        // This 13 is scored while signed in, before the logout below.
        Game.run("ScoreController.incrementScore 13", "ScoreController.gameOverFunction");

        // Calling facebookLogin while signed in logs out: Login returns, the name falls back to
        // Player, and the picture returns to default_profile.
        Game.run("LoginScript.facebookLogin");
        Assert.True(Game.shown("Canvas/MainMenu/Login"));
        Assert.Equal("Player", Game.text("Canvas/GameOver/PlayerName"));
        Assert.Equal("default_profile", Game.get<Image>("Canvas/MainMenu/Picture").sprite.name);
        // The default x would come back if the key were missing, so the empty answer shows tname
        // was kept but cleared.
        Assert.Equal("", PlayerPrefs.GetString("tname", "x"));

        Game.run("quit");
        Game.start(Game.account, keepData: Game.data);
        Game.login();
        // After signing in again the local highscore is still the earlier 13.
        Game.until(() => Game.get<ScoreController>("ScoreController").localHighscore == 13);
        Game.run("ScoreController.incrementScore 4", "ScoreController.gameOverFunction");
        // A later game of 4 leaves the stored runs at 13.
        Assert.Equal("13", Game.stored($"Leaders/{Game.loginScript.firebaseUID}/runs"));
    }

    [Fact]
    public void leaderboardShowsTheBestFirstAndAsksToLogIn()
    {
        Game.start();
        Game.run("MainMenu.showLeaderBoard");
        Assert.True(Game.shown("Canvas/Leaderboard"));
        // Not logged in, so the leaderboard shows its PleaseLogin notice.
        Assert.True(Game.shown("Canvas/Leaderboard/PleaseLogin"));
        Game.run("LoginScript.getLeaders");
        Game.until(() => Game.obj("Canvas/Leaderboard/List/Content").transform.childCount == 3);
        var names = Game.obj("Canvas/Leaderboard/List/Content").transform.Cast<Transform>()
            .Select(card => card.GetChild(0).GetComponent<Text>().text);
        // Cards come best first, in descending order of runs.
        Assert.Equal(new[] { "Ravi Kumar", "Meera Iyer", "Sam Joseph" }, names);
        Game.run("wait 0.3");
        // In a ScrollRect, a vertical normalized position of 1 is the top of the list.
        Assert.Equal(1, Game.get<ScrollRect>("Canvas/Leaderboard/List").verticalNormalizedPosition);
        Game.until(() => Game.get<Image>("Canvas/Leaderboard/List/Content/PlayerCard(Clone)/Picture").sprite.name == "");
        Game.run("Leaderboard.testCall", "wait 0.1");
        Assert.Equal(3, Game.obj("Canvas/Leaderboard/List/Content").transform.childCount);
    }

    [Fact]
    public void topperAndWinnersFillTheirScreens()
    {
        Game.start();
        Game.until(() => Game.get<Image>("Canvas/Winners/PlayerB/Picture").sprite.name == ""
                         && Game.get<Image>("Canvas/Beat/Picture").sprite.name == "");
        // The topper's strike rate follows the same rule as the game over screen: 64 runs off 20
        // balls gives 64 / 20 × 100 = 320.
        Assert.Equal(new[] { "64", "20", "320", "8", "4" },
            new[] { "Runs", "Balls", "StrikeRate", "Sixes", "Fours" }.Select(t => Game.text("Canvas/Beat/" + t)));
        Assert.Equal("Meera Iyer", Game.text("Canvas/Winners/PlayerB/Name"));
        Assert.Equal("", Game.get<Image>("Canvas/Winners/PlayerA/Picture").sprite.name);
    }

    [Fact]
    public void versionCheckOffersTheUpdate()
    {
        Game.start();
        Game.until(() => Game.get<Image>("Canvas/Update/Image").sprite.name == "");
        Assert.True(Game.shown("Canvas/Update/Close"));
        Game.run("VersionCheck.goToUpdate");
        // OpenURL in the stub only prints a url: line, which is what the test looks for.
        Assert.Contains("url: https://store.example.com/apps/details?id=game", output);
    }

    [Fact]
    public void rateUsShowsOnTheSixthGameOverUntilRated()
    {
        Game.start();
        // Five game overs leave the panel hidden; the sixth shows it.
        for (int i = 0; i < 5; i++)
            Game.run("ScoreController.gameOverFunction");
        Assert.False(Game.shown("Canvas/RateUs"));
        Game.run("ScoreController.gameOverFunction");
        Assert.True(Game.shown("Canvas/RateUs"));
        Game.run("RateUs.OnClickRateus");
        Assert.False(Game.shown("Canvas/RateUs"));
        Assert.Contains("url: https://store.example.com/apps/details?id=game", output);
        // After rating, six more game overs still don't bring the panel back.
        for (int i = 0; i < 6; i++)
            Game.run("ScoreController.gameOverFunction");
        Assert.False(Game.shown("Canvas/RateUs"));
    }

    [Fact]
    public void claimWritesTheContactDetails()
    {
        Game.start(Game.account);
        Game.login();
        // The set commands fill the Email and Phone fields before the submit reads them.
        Game.run("set Email asha@example.com", "set Phone 5550100", "LoginScript.callSubmitContactDetails");
        Assert.False(Game.shown("Canvas/Claim"));
        Assert.Equal("Contact you soon.", Game.text("Canvas/Alert/Text"));
        Assert.Equal("5550100", Game.stored("Contacts/contactPhone"));
        Assert.Equal("asha@example.com", Game.stored("Contacts/contactEmail"));
        // By 2.1 s after the submit, the alert has hidden itself.
        Game.run("wait 2.1");
        Assert.False(Game.shown("Canvas/Alert"));
    }

    [Fact]
    public void muteSilencesEverySourceAcrossStarts()
    {
        Game.start();
        Game.run("ScoreController.callMuteUnMute", "FireWorksNew.emmitFireWorks");
        Assert.Equal("sound_off", Game.get<Image>("Canvas/MainMenu/Sound").sprite.name);
        Assert.All(Game.get<ScoreController>("ScoreController").audioSources, source => Assert.True(source.mute));
        // Not even the fireworks make a sound: line while muted.
        Assert.DoesNotContain("sound:", output);
        Game.run("quit");
        // The restart reuses the data folder, so the mute setting stored there is loaded again.
        Game.start(keepData: Game.data);
        Assert.Equal("sound_off", Game.get<Image>("Canvas/MainMenu/Sound").sprite.name);
        Game.run("ScoreController.callMuteUnMute", "FireWorksNew.emmitFireWorks");
        Assert.Equal("sound_on", Game.get<Image>("Canvas/MainMenu/Sound").sprite.name);
        Assert.Contains("sound: fireworks", output);
    }

    [Fact]
    public void escapeShowsTheExitWindowAndExitQuits()
    {
        Game.start(Game.account);
        Game.login();
        Game.run("escape", "wait 0.02");
        Assert.True(Game.shown("Canvas/Exit"));
        Game.run("ScoreController.gameOverFunction", "pause");
        // The game over while the exit window is up still counts one game in gamesCountExtra.
        Assert.Equal(1, PlayerPrefs.GetInt("gamesCountExtra", 0));
        string uid = Game.loginScript.firebaseUID;
        Game.run("ExitWindow.exitGame");
        // exitGame writes that count to the database as numberOfGames.
        Assert.Equal("1", Game.stored($"Leaders/{uid}/numberOfGames"));
        Game.run("wait 0.02");
        Assert.Contains("quit", output);
        Assert.True(Host.closed);
        // The default 9 would show through if the key were missing, so 0 means exitGame reset the
        // count.
        Assert.Equal(0, PlayerPrefs.GetInt("gamesCountExtra", 9));
    }

    [Fact]
    public void shareWritesTheScreenAndHandsItToTheShareSheet()
    {
        Game.start();
        Game.run("ShareHandler.shareWinningScreen");
        // Play Again is hidden while the screen is captured, so it does not appear in the shared
        // image.
        Assert.False(Game.shown("Canvas/GameOver/PlayAgain") && Game.obj("Canvas/GameOver/PlayAgain").activeSelf);
        Game.frames(1);
        string file = Path.Combine(Application.temporaryCachePath, "shared winning.png");
        // These four bytes open every PNG file's signature.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4));
        Assert.Contains($"share: file \"{file}\" subject", output);
        Assert.True(Game.obj("Canvas/GameOver/PlayAgain").activeSelf);
    }

    [Fact]
    public void adsShowAndHideOnRequest()
    {
        Game.start();
        Game.run("AdManagement.showBanner", "AdManagement.hideBanner", "AdManagement.showInterstitialAd", "AdManagement.showInterstitialAd");
        var lines = output.Split('\n').Where(l => l.StartsWith("ad:")).Select(l => l.Trim());
        // The first banner hidden line comes from the start itself. Each later request gives one
        // line, and the second interstitial is shown again.
        Assert.Equal(new[] { "ad: banner hidden", "ad: banner shown", "ad: banner hidden", "ad: interstitial shown", "ad: interstitial shown" }, lines);
    }

    [Fact]
    public void pushMessagesArriveWhileSubscribed()
    {
        Game.start();
        Game.run("push news Match tonight");
        Assert.Contains("push: delivered", output);
        Assert.Contains("Match tonight", log);
        Game.run("PushNotification.unsubscribe", "push news Again");
        Assert.Contains("push: not delivered", output);
        // This new start replaces output, so the not delivered line below can only come from the
        // message sent after quit.
        Game.start();
        Game.run("quit", "push news After quit");
        Assert.Contains("push: not delivered", output);
    }

    [Fact]
    public void camerasSwitchInOrderThenTheLogoAndTitleShow()
    {
        Game.start();
        Game.run("wait 3", "screen");
        // The screen command prints the scene, and exactly one of its lines may name a flash.
        Assert.Single(output.Split('\n'), line => line.StartsWith("World/Flashes/Flash"));
        for (int i = 0; i < 3; i++)
            Game.run("CameraHandler.enableNextCamera");
        // Three enableNextCamera calls leave only Camera4 enabled, and the logo does not show yet.
        Assert.Equal(new[] { false, false, false, true },
            Enumerable.Range(1, 4).Select(i => Game.get<Camera>("World/Cameras/Camera" + i).enabled));
        Assert.False(Game.shown("Canvas/Logo"));
        // A fourth call keeps Camera4 enabled and brings up the logo.
        Game.run("CameraHandler.enableNextCamera");
        Assert.True(Game.shown("Canvas/Logo"));
        Assert.True(Game.get<Camera>("World/Cameras/Camera4").enabled);
        // Within 2.02 s the logo gives way to the title.
        Game.run("wait 2.02");
        Assert.False(Game.shown("Canvas/Logo"));
        Assert.True(Game.shown("Canvas/Title"));
    }

    [Fact]
    public void bowlingPrototypeFollowsItsSliders()
    {
        Game.start();
        // Slider.value in the stub calls onValueChanged only when the clamped value changes. That
        // is how the labels and the ball pick up 2 and 12.
        Game.run("set Speed 2", "set BowlingLength 12");
        Assert.Equal("2", Game.text("Canvas/BowlingPrototype/Speed/Value"));
        var ball = Game.get<UpdatedBall>("World/UpdatedBall");
        Game.run("UIController.startBowling");
        // The pitching point's x is the bowling length set above, 12.
        Assert.Equal(12, ball.pitchingPointGlobal.x);
        Game.until(() => ball.transform.localPosition.x >= 11.99f, 100);
        // Where it reaches the pitching point, the ball is at ground height, with y near 0.
        Assert.InRange(ball.transform.localPosition.y, -0.01f, 0.01f);
        Game.frames(100);
        Assert.False(ball.bowlingGlobal);
        // After 100 more frames bowling has stopped, with the ball at x = 20.
        Assert.Equal(20, ball.transform.localPosition.x, 0.01f);
        Game.run("UpdatedBall.callInitializeUpwardBowling");
        Assert.True(ball.bowlingGlobal);
        Assert.Equal(12, ball.initialXGlobal);
        Game.run("UpdatedBall.callInitializeSix");
        // Setting up a six resets initialX to 0 and the pitching length to 80.
        Assert.Equal(0, ball.initialXGlobal);
        Assert.Equal(80, ball.pitchingLengthGlobal);
        ball.releasePointGlobal = new Vector3(10, 2, 0);
        ball.pitchingPointGlobal = Vector3.zero;
        // With release at (10, 2, 0) and pitching at the origin, the ball is partway after one
        // frame, with x between 4 and 10. It then reaches x near 0 within 100 frames.
        Game.run("wait 2", "UpdatedBall.callInitializeBowling", "wait 0.02");
        Assert.InRange(ball.transform.localPosition.x, 4, 10);
        Game.until(() => ball.transform.localPosition.x <= 0.01f, 100);
    }

    [Fact]
    public void eventDisplaysAndSmallAnimationsShowAndHide()
    {
        Game.start();
        Game.run("GameTimeEvents.displayEvent two");
        Assert.Equal("two", Game.get<Image>("Canvas/Events/Display").sprite.name);
        Assert.True(Game.shown("Canvas/Events/Display"));
        Game.run("GameEvents.displayEvent miss", "wait 1.4");
        Assert.Equal("miss", Game.get<Image>("Canvas/EventPopup/Display").sprite.name);
        Assert.True(Game.shown("Canvas/EventPopup/Background"));
        // The popup is still showing 1.4 s after displayEvent miss, and hidden by 1.6 s.
        Game.run("wait 0.2");
        Assert.False(Game.shown("Canvas/EventPopup/Display"));
        Game.run("wait 0.5");
        // Counting from displayEvent two, 1.4 + 0.2 + 0.5 = 2.1 s pass before the Events display
        // is found hidden.
        Assert.False(Game.shown("Canvas/Events/Display"));
        Game.run("Stump.play_Stump_Fall_Animation", "ScoreText_animation.animateText b3", "Pluckcard.popPluckCard six",
            "Fielder.startGrabAnimation", "Batsman.startBatting", "Batsman.OnTriggerEnter Ball", "tap", "wait 0.04");
        Assert.Contains("animation: World/Stumps/Stump3 fallStatus=1", output);
        Assert.Contains("animation: Canvas/Score/LastBalls/Ball3 pop", output);
        Game.run("screen");
        Assert.Contains("Canvas/PluckCard/Six1: sprite six1", output);
        Assert.Contains("Canvas/PluckCard/Six2: sprite six2", output);
        Assert.Contains("animation: World/Fielder1 grab_n_throw", output);
        Assert.Contains("Collider name Ball", log);
        Assert.Contains("animation: DemoScript play CoverDrive", output);
        // The bowler's animation ends within 1.52 s, and the ball's renderer is enabled by then.
        Game.run("Bowler.startBowlingAnimation", "wait 1.52");
        Assert.Contains("Bowling Animation Ended", log);
        Assert.True(Game.get<Renderer>("World/Ball").enabled);
    }

    [Fact]
    public void screenToolsToggleFullScreenAndOpenThePackageUrl()
    {
        Game.start();
        Game.run("screen");
        // FPSDisplay's label comes through GUI.Label, which the stub passes to the host, so it
        // appears in the screen listing.
        Assert.Matches("FPSDisplay: label \"[0-9.]+ ms \\([0-9]+ fps\\)\"", output);
        Assert.Equal("Full Screen Toggle", Game.text("Canvas/Text Package Title"));
        // Setting Screen.fullScreen only records the wish. Screen.endOfFrame applies it and prints
        // the line, so a frame must pass first. Width and height stay at the 1920x1080 that
        // Game.start set.
        Game.run("GE_ToggleFullScreenUI.OnButton_ToggleFullScreen", "wait 0.02");
        Assert.Contains("fullscreen: on 1920x1080", output);
        Assert.True(Screen.fullScreen);
        Game.run("GE_ToggleFullScreenUI.OnButton_ToggleFullScreen", "wait 0.02", "GE_UIResponder.OnButton_AssetName");
        Assert.Contains("fullscreen: off 1920x1080", output);
        Assert.Contains("url: www.unity3d.com", output);
    }
}
