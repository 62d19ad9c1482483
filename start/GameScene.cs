// The host's part of the scenes, since Unity can't run here: the boot scene holding SceneHandler,
// and the game scene ("ipad" and "UpdatedPrototype") built in code with every public field that
// the scripts read set as the inspector would, and the animation events that the clips would call.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// The same string is set as PushNotification's topic in build.
    /// </summary>
    public const string pushTopic = "news";

    /// <summary>
    /// Only the SceneHandler object is made here; the game scene is built later, when load gets one
    /// of its names.
    /// </summary>
    public static void boot() => new GameObject("SceneHandler").AddComponent<SceneHandler>();

    /// <summary>
    /// Both names build the same scene; any other name is only logged and nothing is built.
    /// </summary>
    public static void load(string name)
    {
        if (name == "ipad" || name == "UpdatedPrototype")
            build();
        else
            Debug.LogError("No scene named " + name);
    }

    // An object by path, made with its parents when missing. Roots start inactive, so that no
    // script wakes before the whole scene is wired.
    static GameObject obj(string path)
    {
        // An object already at the path is reused, so helpers called again for a path get the same
        // object; a missing path recurses on its parent first, e.g. "Canvas/Score/Runs" on an
        // empty scene makes Canvas (a root, set inactive), then Score under it, then Runs.
        var found = Host.find(path);
        if (found != null)
            return found;
        int slash = path.LastIndexOf('/');
        var made = new GameObject(path.Substring(slash + 1));
        // Only roots are deactivated; their children are inactive in the hierarchy through the
        // root.
        if (slash < 0)
            made.SetActive(false);
        else
            made.transform.SetParent(obj(path.Substring(0, slash)).transform);
        return made;
    }

    /// <summary>
    /// The T already on the object is returned when there is one, so a second call for the same
    /// path and type adds no second component.
    /// </summary>
    static T add<T>(string path) where T : Component, new() => obj(path).GetComponent<T>() ?? obj(path).AddComponent<T>();

    /// <summary>
    /// The object itself is deactivated, unlike the roots, so it stays hidden after the final loop
    /// activates the roots, and everything made under it stays hidden with it.
    /// </summary>
    static GameObject hidden(string path)
    {
        obj(path).SetActive(false);
        return obj(path);
    }

    /// <summary>
    /// Only the name is set, and the console's screen command prints that name; each call makes a
    /// new Sprite, even for a name used before.
    /// </summary>
    static Sprite sprite(string name) => new Sprite { name = name };

    static AudioClip clip(string name) => new AudioClip { name = name };

    static Text text(string path, string value = "")
    {
        var text = add<Text>(path);
        text.text = value;
        return text;
    }

    static Image image(string path, string spriteName)
    {
        var image = add<Image>(path);
        image.sprite = sprite(spriteName);
        return image;
    }

    /// <summary>
    /// A button is an Image showing the "button" sprite plus a Button on one object; the GameObject
    /// is returned, and a caller that needs the Button fetches it, as the sound button does.
    /// </summary>
    static GameObject button(string path)
    {
        image(path, "button");
        add<Button>(path);
        return obj(path);
    }

    static Animator animator(string path) => add<Animator>(path);

    /// <summary>
    /// The value is set before the listener is added, so the starting value does not run the
    /// handler; a null handler adds no listener.
    /// </summary>
    static Slider slider(string path, float min, float max, float value, UnityAction<float> changed)
    {
        var slider = add<Slider>(path);
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
        if (changed != null)
            slider.onValueChanged.AddListener(changed);
        return slider;
    }

    static void build()
    {
        add<UnityMainThreadDispatcher>("UnityMainThreadDispatcher");
        // This one ImageHandler is shared by the score controller, the beat screen, the winners
        // menu, the login script and the version check.
        var imageHandler = add<ImageHandler>("ImageHandler");
        add<PushNotification>("PushNotification").topic = pushTopic;

        // The world: ball, bowler, batsman, fielders, stumps, cameras and effects.
        var ball = add<BallEnhanced>("World/Ball");
        // The ball object gets a renderer, a trail and a collider beside BallEnhanced; UpdatedBall
        // gets the first two but no collider.
        add<Renderer>("World/Ball");
        add<TrailRenderer>("World/Ball");
        add<Collider>("World/Ball");
        var updatedBall = add<UpdatedBall>("World/UpdatedBall");
        add<Renderer>("World/UpdatedBall");
        add<TrailRenderer>("World/UpdatedBall");

        var bowler = add<Bowler>("World/Bowler");
        bowler.ball = ball;
        bowler.startPosition = new Vector3(-5, 0, -11.6f);
        bowler.endPosition = new Vector3(0, 0, -11.6f);
        // At 1.5 seconds into the "bowling" clip, endBowlingAnimation is called on this object.
        animator("World/Bowler").AddEvent("bowling", 1.5f, "endBowlingAnimation");

        var batsman = add<Batsman>("World/Batsman");
        batsman.ball = ball;
        add<Collider>("World/Batsman");
        var demo = add<DemoScript>("DemoScript");
        // DemoScript gets an animator on its own object, apart from the batsman's animator that
        // the ball receives further down.
        demo.BatsManAnimation = animator("DemoScript");
        demo.AnimationName = "CoverDrive";

        // Six fielders, World/Fielder1 to Fielder6, all sharing the one ball, and each has both
        // throw clips call stopProjectile 0.2 seconds in; ToArray runs the Select once, now, and
        // gives the array that fills the ball's six fielder fields in order.
        var fielders = Enumerable.Range(1, 6).Select(i =>
        {
            var fielder = add<Fielder>("World/Fielder" + i);
            fielder.ball = ball;
            var fielderAnimator = animator("World/Fielder" + i);
            fielderAnimator.AddEvent("catch_n_throw", 0.2f, "stopProjectile");
            fielderAnimator.AddEvent("grab_n_throw", 0.2f, "stopProjectile");
            return fielder;
        }).ToArray();

        var stump = add<Stump>("World/Stumps");
        // The stump animators sit on the children Stump1 to Stump3; the ball also gets an animator
        // on World/Stumps itself.
        stump.stumps = Enumerable.Range(1, 3).Select(i => animator("World/Stumps/Stump" + i)).ToArray();
        obj("World/PitchSpot");

        var audioBackground = add<AudioSource>("World/Audio/Background");
        audioBackground.clip = clip("crowd");
        var audioEvents = add<AudioSource>("World/Audio/Events");
        var fireWorks = add<FireWorksNew>("World/FireWorks");
        // Three particle systems as children; the fireworks' AudioSource is on World/FireWorks
        // itself and is later one of the score controller's audio sources.
        fireWorks.fire = Enumerable.Range(1, 3).Select(i => add<ParticleSystem>("World/FireWorks/Fire" + i)).ToArray();
        fireWorks.sound_ = add<AudioSource>("World/FireWorks");
        fireWorks.fireSound = clip("fireworks");

        // Four cameras, Camera1 to Camera4; the loop starts at index 1, so only Camera1 stays
        // enabled and only it is listed by the screen command.
        var cameras = Enumerable.Range(1, 4).Select(i => add<Camera>("World/Cameras/Camera" + i).gameObject).ToArray();
        for (int i = 1; i < cameras.Length; i++)
            cameras[i].GetComponent<Camera>().enabled = false;
        // The flash objects are hidden first and then given their flash1 to flash3 images, which
        // leaves them hidden.
        add<CameraFlash>("CameraFlash").flashes = Enumerable.Range(1, 3).Select(i => hidden("World/Flashes/Flash" + i)).ToArray();
        for (int i = 1; i <= 3; i++)
            image("World/Flashes/Flash" + i, "flash" + i);

        // The score board, with a duplicate as the game shows it twice.
        var scoreAnimation = add<ScoreText_animation>("ScoreText_animation");
        // Each score Text starts with its text at zero, e.g. "Balls : 0"; the duplicate board
        // under Canvas/ScoreDuplicate starts with the same texts.
        var score = add<ScoreController>("ScoreController");
        score.scoreText = text("Canvas/Score/Runs", "0");
        score.numberOfBallsText = text("Canvas/Score/Balls", "Balls : 0");
        score.numberOfSixesText = text("Canvas/Score/Sixes", "6s : 0");
        score.numberOfFoursText = text("Canvas/Score/Fours", "4s : 0");
        score.scoreTextDuplicate = text("Canvas/ScoreDuplicate/Runs", "0");
        score.numberOfBallsTextDuplicate = text("Canvas/ScoreDuplicate/Balls", "Balls : 0");
        score.numberOfSixesTextDuplicate = text("Canvas/ScoreDuplicate/Sixes", "6s : 0");
        score.numberOfFoursTextDuplicate = text("Canvas/ScoreDuplicate/Fours", "4s : 0");
        scoreAnimation.runs = animator("Canvas/Score/Runs");
        scoreAnimation.balls = animator("Canvas/Score/Balls");
        scoreAnimation.sixAnim = animator("Canvas/Score/Sixes");
        scoreAnimation.fourAnim = animator("Canvas/Score/Fours");
        // Six last-ball slots per board; the tuple assignments give Ball1 to ball_1_run, and so on
        // up to Ball6.
        var last = Enumerable.Range(1, 6).Select(i => text("Canvas/Score/LastBalls/Ball" + i)).ToArray();
        var lastDuplicate = Enumerable.Range(1, 6).Select(i => text("Canvas/ScoreDuplicate/LastBalls/Ball" + i)).ToArray();
        (score.ball_1_run, score.ball_2_run, score.ball_3_run, score.ball_4_run, score.ball_5_run, score.ball_6_run) =
            (last[0], last[1], last[2], last[3], last[4], last[5]);
        (score.ball_1_run_duplicate, score.ball_2_run_duplicate, score.ball_3_run_duplicate,
            score.ball_4_run_duplicate, score.ball_5_run_duplicate, score.ball_6_run_duplicate) =
            (lastDuplicate[0], lastDuplicate[1], lastDuplicate[2], lastDuplicate[3], lastDuplicate[4], lastDuplicate[5]);
        // Animators go only on the main board's six slots, found by their paths, so the duplicate
        // slots have a Text but no animator.
        var lastAnimators = last.Select(t => animator(Host.pathOf(t.gameObject))).ToArray();
        (scoreAnimation.b1, scoreAnimation.b2, scoreAnimation.b3, scoreAnimation.b4, scoreAnimation.b5, scoreAnimation.b6) =
            (lastAnimators[0], lastAnimators[1], lastAnimators[2], lastAnimators[3], lastAnimators[4], lastAnimators[5]);
        // All twelve slot objects, six per board, start inactive.
        foreach (var slot in last.Concat(lastDuplicate))
            slot.gameObject.SetActive(false);
        score.scoreTextAnimation = scoreAnimation;

        // In-game displays.
        var timeEvents = add<GameTimeEvents>("GameTimeEvents");
        // The display is hidden and shows "six" at first; events here has four sprites (six, four,
        // two, one), while GameEvents below also has out and miss, six in all.
        timeEvents.displayObject = hidden("Canvas/Events/Display");
        // This "six" is a separate Sprite from the one in events, though both have the same name.
        timeEvents.renderSprite = image("Canvas/Events/Display", "six");
        timeEvents.events = new[] { sprite("six"), sprite("four"), sprite("two"), sprite("one") };
        timeEvents.OutObject = hidden("Canvas/Events/Out");
        image("Canvas/Events/Out", "out");
        timeEvents.missObject = hidden("Canvas/Events/Miss");
        image("Canvas/Events/Miss", "miss");
        var gameEvents = add<GameEvents>("GameEvents");
        gameEvents.transparentBg = hidden("Canvas/EventPopup/Background");
        image("Canvas/EventPopup/Background", "transparent");
        gameEvents.displayObject = hidden("Canvas/EventPopup/Display");
        gameEvents.renderSprite = image("Canvas/EventPopup/Display", "six");
        animator("Canvas/EventPopup/Display").clipLength = 1.5f;
        gameEvents.events = new[] { "six", "four", "two", "one", "out", "miss" }.Select(sprite).ToArray();
        var pluck = add<Pluckcard>("Pluckcard");
        // Two cards each for sixes and fours, all hidden; the loop gives each card the image of
        // its lowercased name, e.g. "Four2" shows "four2".
        pluck.sixs = new[] { hidden("Canvas/PluckCard/Six1"), hidden("Canvas/PluckCard/Six2") };
        pluck.fours = new[] { hidden("Canvas/PluckCard/Four1"), hidden("Canvas/PluckCard/Four2") };
        foreach (var pluckCard in new[] { "Six1", "Six2", "Four1", "Four2" })
            image("Canvas/PluckCard/" + pluckCard, pluckCard.ToLower());

        ball.batsman = batsman;
        ball.batsmanAnimator = animator("World/Batsman");
        ball.bowler = bowler;
        (ball.fielder, ball.fielder2, ball.fielder3, ball.fielder4, ball.fielder5, ball.fielder6) =
            (fielders[0], fielders[1], fielders[2], fielders[3], fielders[4], fielders[5]);
        // Because 10.5f is among the int literals, the array is a float[] and each whole number is
        // widened to float.
        ball.projectileLimits = new[] { 9, 10.5f, 2, 5, 9, 0, 9 };
        ball.scoreController = score;
        ball.fielder_pos_1 = new Vector3(5, 0, -13);
        ball.fielder_pos_2 = new Vector3(9, 0, -16);
        ball.fielder_pos_3 = new Vector3(10.5f, 0, -8);
        ball.fielder_pos_4 = new Vector3(2, 0, -4);
        ball.fielder_pos_5 = new Vector3(9, 0, -20);
        ball.fielder_pos_6 = new Vector3(0, 0, -12);
        // Six angles, as many as the fielder positions above.
        ball.fielder_y_angles = new float[] { 90, 120, 60, 45, 135, 180 };
        ball.stumps = stump;
        ball.gameEvents = timeEvents;
        ball.pitchSpot = obj("World/PitchSpot");
        ball.playButton = button("Canvas/PlayButton");
        // The batting timer runs from 0 to 1.7, starts at 0 and has no listener.
        ball.timerBatting = slider("Canvas/Timer", 0, 1.7f, 0, null);
        // The meter starts on a sprite named meter_0 that is a different object from the first
        // entry of timerMeterSprites.
        ball.timerMeterBg = image("Canvas/Timer/Meter", "meter_0");
        ball.timerMeterSprites = new[] { sprite("meter_0"), sprite("meter_1"), sprite("meter_2") };
        ball.stumpsAnimator = animator("World/Stumps");
        ball.earlyLateText = text("Canvas/EarlyLate");
        // The early/late object is hidden after its Text is made; either order works, since both
        // calls find the object by path.
        hidden("Canvas/EarlyLate");
        ball.bgAudioSource = audioBackground;
        ball.eventAudioSource = audioEvents;
        ball.eventSounds = new[] { clip("bat_hit"), clip("applause"), clip("out") };
        ball.fireWorks = fireWorks;
        ball.pluckCard = pluck;

        // Panels.
        var gameOver = hidden("Canvas/GameOver");
        ball.gameOver = gameOver;
        image("Canvas/GameOver", "panel");
        score.gameOverRuns = text("Canvas/GameOver/Runs");
        score.gameOverBalls = text("Canvas/GameOver/Balls");
        score.gameOver6s = text("Canvas/GameOver/Sixes");
        score.gameOver4s = text("Canvas/GameOver/Fours");
        score.gameOverStrikeRate = text("Canvas/GameOver/StrikeRate");
        score.shareBtn = button("Canvas/GameOver/Share");
        score.FbLogginbtn = button("Canvas/GameOver/FacebookLogin");
        score.pName = text("Canvas/GameOver/PlayerName", "Player");
        score.pImage = image("Canvas/GameOver/PlayerImage", "default_player");
        score.ImageHandlerCs = imageHandler;
        var share = add<ShareHandler>("ShareHandler");
        // Share, PlayAgain and Home are the winning page's buttons; Share is only fetched by path,
        // since it was already made as a button above.
        share.winningPageBtns = new[] { obj("Canvas/GameOver/Share"), button("Canvas/GameOver/PlayAgain"), button("Canvas/GameOver/Home") };

        var beat = add<BeatScreen>("BeatScreen");
        beat.beatPanel = hidden("Canvas/Beat");
        image("Canvas/Beat", "panel");
        beat.runsText = text("Canvas/Beat/Runs");
        beat.ballstext = text("Canvas/Beat/Balls");
        beat.strikeText = text("Canvas/Beat/StrikeRate");
        beat.sixTExt = text("Canvas/Beat/Sixes");
        beat.fourText = text("Canvas/Beat/Fours");
        beat.profileImage = image("Canvas/Beat/Picture", "default_player");
        beat.ImageHandlerCs = imageHandler;
        beat.ballEnhanced = ball;
        beat.tutorial = hidden("Canvas/Tutorial");
        image("Canvas/Tutorial", "tutorial");

        var menu = add<MainMenu>("MainMenu");
        // The main menu panel is not hidden, so it is shown once Canvas is activated; its Play and
        // Leaderboard buttons are not set on any field.
        menu.MainMenuPanel = obj("Canvas/MainMenu");
        image("Canvas/MainMenu", "panel");
        button("Canvas/MainMenu/Play");
        button("Canvas/MainMenu/Leaderboard");
        var login = add<LoginScript>("LoginScript");
        // Chained assignment puts one login object into three fields, two on LoginScript and one
        // on the score controller; the logout object likewise, hidden first and then given its
        // button image.
        login.loginBtn = login.LoginBtn = score.loginBtn = button("Canvas/MainMenu/Login");
        login.logOutbtn = login.LogOutBtn = score.logoutBtn = hidden("Canvas/MainMenu/Logout");
        button("Canvas/MainMenu/Logout");
        login.currentPlayer = image("Canvas/MainMenu/Picture", "default_profile");
        // The defaults are the same Sprite instances set on the images, not new ones with the same
        // name.
        login.currentPlayer_default = login.currentPlayer.sprite;
        login.playerImage = score.pImage;
        login.defaultImg = score.pImage.sprite;
        login.playerName_ = score.pName;
        var sound = add<SoundManager>("SoundManager");
        // SoundManager and ScoreController share one Button and one two-sprite array, sound_on
        // first, then sound_off.
        sound.soundButton = score.soundButton = button("Canvas/MainMenu/Sound").GetComponent<Button>();
        sound.soundBtn = score.buttonSprites = new[] { sprite("sound_on"), sprite("sound_off") };
        sound.button_touch_sound = clip("button_touch");
        sound.audio = add<AudioSource>("SoundManager");
        // The four sources are the crowd background, the event sounds, the fireworks and the
        // button touch sound.
        score.audioSources = new[] { audioBackground, audioEvents, fireWorks.sound_, sound.audio };

        var leaderboard = add<Leaderboard>("Leaderboard");
        menu.LeaderboardCs = leaderboard;
        leaderboard.topperpanel = hidden("Canvas/Leaderboard");
        image("Canvas/Leaderboard", "panel");
        leaderboard.listVew = add<ScrollRect>("Canvas/Leaderboard/List");
        leaderboard.topperParent = obj("Canvas/Leaderboard/List/Content");
        leaderboard.pleaseLoginPanel = hidden("Canvas/Leaderboard/PleaseLogin");
        text("Canvas/Leaderboard/PleaseLogin", "Please login to see the leaderboard");
        // The card template sits under the Prefabs root, which the final loop leaves inactive, so
        // the template never wakes; its fields are still wired below.
        leaderboard.playerCardPrefab = obj("Prefabs/PlayerCard");
        var card = add<SetTopper>("Prefabs/PlayerCard");
        card.name_ = text("Prefabs/PlayerCard/Name");
        card.score_ = text("Prefabs/PlayerCard/Runs");
        card.nSix = text("Prefabs/PlayerCard/Sixes");
        card.nFour = text("Prefabs/PlayerCard/Fours");
        card.nBalls = text("Prefabs/PlayerCard/Balls");
        card.propic_ = image("Prefabs/PlayerCard/Picture", "default_player");

        var winners = add<SetWinnersMenu>("SetWinnersMenu");
        winners.ImageHandlerCs = imageHandler;
        winners.playerA_name = text("Canvas/Winners/PlayerA/Name");
        winners.PlayerA_fromDate = text("Canvas/Winners/PlayerA/From");
        winners.playerA_toDate = text("Canvas/Winners/PlayerA/To");
        winners.playerA_propic = image("Canvas/Winners/PlayerA/Picture", "default_player");
        winners.playerB_name = text("Canvas/Winners/PlayerB/Name");
        winners.PlayerB_fromDate = text("Canvas/Winners/PlayerB/From");
        winners.playerB_toDate = text("Canvas/Winners/PlayerB/To");
        winners.playerB_propic = image("Canvas/Winners/PlayerB/Picture", "default_player");

        // The claim window and its fields are not hidden, so they are active once Canvas is; the
        // alert below is hidden.
        login.claimWindow = obj("Canvas/Claim");
        image("Canvas/Claim", "panel");
        login.emailText = add<InputField>("Canvas/Claim/Email");
        login.phoneText = add<InputField>("Canvas/Claim/Phone");
        button("Canvas/Claim/Submit");
        login.alertObject = hidden("Canvas/Alert");
        login.alertText = text("Canvas/Alert/Text");

        var version = add<VersionCheck>("VersionCheck");
        version.version = 1;
        version.imageHandler = imageHandler;
        version.updateObject = hidden("Canvas/Update");
        version.updateImage = image("Canvas/Update/Image", "update");
        version.closeButton = button("Canvas/Update/Close");
        button("Canvas/Update/Update");
        var rateUs = add<RateUs>("RateUs");
        rateUs.RateUsPanel = hidden("Canvas/RateUs");
        image("Canvas/RateUs", "rate_us");
        rateUs.versionCheck = version;

        var exit = add<ExitWindow>("ExitWindow");
        exit.exitWindow = hidden("Canvas/Exit");
        image("Canvas/Exit", "panel");
        exit.loginScript = login;

        // These cross-links are set only after every script they point to has been built above.
        login.leaderBoard = leaderboard;
        login.scoreController = score;
        login.beatScreen = beat;
        login.setWinners = winners;
        login.ImageHandlerCs = imageHandler;
        login.versionCheck = version;
        score.loginScript = login;
        score.adManagement = add<AdManagement>("AdManagement");
        score.rateUs = rateUs;

        // Intro cameras, logo and the screen tools.
        var logo = add<showTalnedorLogo>("showTalnedorLogo");
        logo.talnedorLogo = hidden("Canvas/Logo");
        image("Canvas/Logo", "logo");
        logo.gameTitle = hidden("Canvas/Title");
        image("Canvas/Title", "title");
        var cameraHandler = add<CameraHandler>("CameraHandler");
        cameraHandler.cameras = cameras;
        cameraHandler.ball = ball;
        cameraHandler.logo = logo;
        add<FPSDisplay>("FPSDisplay");
        add<Constants>("Constants");
        button("Canvas/FullScreen");
        // The full-screen toggle sits on the same object as its button.
        add<GE_ToggleFullScreenUI>("Canvas/FullScreen");
        var responder = add<GE_UIResponder>("GE_UIResponder");
        responder.m_PackageTitle = "Full Screen Toggle";
        text("Canvas/Text Package Title");

        // The bowling prototype's sliders, each wired to its ValueChanged handler.
        var ui = add<UIController>("UIController");
        ui.updatedBall = updatedBall;
        // Makes a slider under Canvas/BowlingPrototype and a Value Text one level below it; out
        // passes the UIController field itself, so the call fills that field.
        Slider prototype(string name, float min, float max, float value, out Text valueText, UnityAction<float> changed)
        {
            valueText = text("Canvas/BowlingPrototype/" + name + "/Value");
            return slider("Canvas/BowlingPrototype/" + name, min, max, value, changed);
        }
        // The handlers take no argument, so the lambda drops the new value; e.g. BowlingAngle runs
        // from 0 to 30 starting at 5, and since the value is set before the listener, its Value
        // text stays empty until the slider first moves.
        ui.bowlingAngleSlider = prototype("BowlingAngle", 0, 30, 5, out ui.bowlingAngleValueText, _ => ui.bowlingAngleValueChanged());
        ui.bowlingHeightSlider = prototype("BowlingHeight", 0, 3, 2, out ui.bowlingHeightValueText, _ => ui.bowlingHeightValueChanged());
        ui.zReleaseSlider = prototype("ZRelease", -2, 2, 0, out ui.zReleaseValueText, _ => ui.zReleaseValueChanged());
        ui.bowlingLengthSlider = prototype("BowlingLength", 5, 20, 14, out ui.bowlingLengthValueText, _ => ui.bowlingLengthValueChanged());
        ui.zPitchingSlider = prototype("ZPitching", -2, 2, 0, out ui.zPitchingValueText, _ => ui.zPitchingValueChanged());
        ui.xzAnglePitchingSlider = prototype("XZAnglePitching", -30, 30, 0, out ui.xzAnglePitchingValueText, _ => ui.xzAnglePitchingValueChanged());
        ui.xyAnglePitchingSlider = prototype("XYAnglePitching", 0, 45, 10, out ui.xyAnglePitchingValueText, _ => ui.xyAnglePitchingValueChanged());
        ui.speedSlider = prototype("Speed", 0.5f, 3, 1, out ui.speedValueText, _ => ui.speedValueChanged());
        ui.upwardBowlingLengthSlider = prototype("UpwardBowlingLength", 10, 30, 20, out ui.upwardBowlingLengthValueText, _ => ui.upwardBowlingLengthValueChanged());

        // The scene is loaded: its roots become active, the dispatcher's first, and the scripts wake.
        foreach (var root in Host.allObjects().Where(o => o.transform.parent == null && o.name != "Prefabs").ToList())
            root.SetActive(true);
    }
}
