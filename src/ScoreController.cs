/*
 * Tracks a batting session: runs, balls, sixes, fours and the last six ball results, each mirrored
 * into two sets of Text labels. Start builds the per-ball label lists and restores the ad counter,
 * mute state, local high score and game counters from PlayerPrefs. At game over it fills the
 * summary panel, submits a new local best through LoginScript, toggles the Facebook share and
 * login buttons, and advances the interstitial-ad and rate-us counters. Muting is stored under
 * "mute" and applied to every listed AudioSource.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase;
using Facebook.Unity;
using UnityEngine.Networking;
public class ScoreController : MonoBehaviour
{
    public long globalScore = 0;
    public Text scoreText;
    public Text scoreTextDuplicate;

    public long numberOfBalls = 0;
    public Text numberOfBallsText;
    public Text numberOfBallsTextDuplicate;

    public long numberOfSixes = 0;
    public Text numberOfSixesText;
    public Text numberOfSixesTextDuplicate;

    public long numberOfFours = 0;
    public Text numberOfFoursText;
    public Text numberOfFoursTextDuplicate;

    /// <summary>
    /// Runs of the most recent balls, oldest first, capped at six entries by
    /// insertPreviousBallsRuns.
    /// </summary>
    public List<int> previousBallsRuns; 
    /// <summary>
    /// Filled in Start with the six per-ball labels in order, so entry i of previousBallsRuns shows
    /// in uiTexts[i] and uiTextsDuplicate[i].
    /// </summary>
    public List<Text> uiTexts, uiTextsDuplicate;
    public Text ball_1_run, ball_2_run, ball_3_run, ball_4_run, ball_5_run, ball_6_run;
    public Text ball_1_run_duplicate, ball_2_run_duplicate, ball_3_run_duplicate, ball_4_run_duplicate, ball_5_run_duplicate, ball_6_run_duplicate;
    
    public Text gameOverRuns,gameOverBalls,gameOver6s,gameOver4s,gameOverStrikeRate;

    public LoginScript loginScript;

    public ScoreText_animation scoreTextAnimation;

    public long gamesCount;

    //for ads purpose
    public int gamesCountAds;
    /// <summary>
    /// An ad shows once every this many games. It is set from a long by setGamesCountConfiguration
    /// and is used as a modulo divisor, so it must not be zero.
    /// </summary>
    public int gamesCountAdsConfiguration;
    public AdManagement adManagement;

    public AudioSource[] audioSources;
	public Button soundButton;
	public Sprite[] buttonSprites;
 
	/// <summary>
	/// Best score saved under "localHighscore"; submitScore compares globalScore against it to
	/// decide whether to send the score.
	/// </summary>
	public int localHighscore;

	public int gamesCountExtra;

	public RateUs rateUs;
	public int rateUsGamesCount; // for showing rateUs dialoge 

	public GameObject loginBtn;
	public GameObject logoutBtn;
	public GameObject FbLogginbtn;
	public GameObject shareBtn;
	public ImageHandler ImageHandlerCs;
	public Text pName;
	public Image pImage;

    void Start()
    {
        // Adds to whatever the lists already hold, so both should start empty for indices 0–5 to
        // match balls 1–6.
        uiTexts.Add(ball_1_run);
        uiTexts.Add(ball_2_run);
        uiTexts.Add(ball_3_run);
        uiTexts.Add(ball_4_run);
        uiTexts.Add(ball_5_run);
        uiTexts.Add(ball_6_run);

        uiTextsDuplicate.Add(ball_1_run_duplicate);
        uiTextsDuplicate.Add(ball_2_run_duplicate);
        uiTextsDuplicate.Add(ball_3_run_duplicate);
        uiTextsDuplicate.Add(ball_4_run_duplicate);
        uiTextsDuplicate.Add(ball_5_run_duplicate);
        uiTextsDuplicate.Add(ball_6_run_duplicate);

        //for ads purpose
        gamesCountAds = PlayerPrefs.GetInt("numberOfGamesAds", 0);

		// Reapplies the saved mute choice, which also rewrites and saves the same value.
		if(PlayerPrefs.GetInt("mute", 0) == 1)
		{
			muteUnmute(true);
		}
		else
		{
			muteUnmute(false);
		}

		localHighscore = PlayerPrefs.GetInt("localHighscore", 0);

		gamesCountExtra = PlayerPrefs.GetInt("gamesCountExtra", 0);

		rateUsGamesCount = PlayerPrefs.GetInt("rateUsGamesCount", 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateGamesCount(long gamesCountLocal)
    {
        gamesCount = gamesCountLocal;
    }

    public void gameOverFunction()
    {
        gameOverRuns.text = globalScore.ToString();
        gameOverBalls.text = numberOfBalls.ToString();
        gameOver6s.text = numberOfSixes.ToString();
        gameOver4s.text = numberOfFours.ToString();

        // Runs per hundred balls: 45 runs off 30 balls gives 150. With zero balls the float
        // division yields NaN or infinity, and that text is shown.
        float strikeRate = (float)globalScore/numberOfBalls*100;

        gameOverStrikeRate.text = strikeRate+"";

		gamesCountExtra++;

		// GameOver sets the Facebook buttons here, and submitScore runs it again after switching
		// the login buttons.
		GameOver();
        submitScore();
        
        // Counts this game toward the ad cycle, which may show an interstitial.
        showInterstitialAd();

		

		// The counter starts at 0 and rises by one per game over. At 5 the next game over shows
		// the panel and resets it, so the panel appears on the sixth game over after each reset.
		if(rateUsGamesCount > 4 && rateUsGamesCount < 10)
		{
			rateUs.callRateusPanel();
			rateUsGamesCount = 0;
			PlayerPrefs.SetInt("rateUsGamesCount", 0);
			PlayerPrefs.Save();
		}
		else
		{
			rateUsGamesCount++;
		}

    }

    public void showInterstitialAd()
    {
        gamesCountAds++;

        // With a configuration of 3 and the counter at 2, the increment gives 3, 3 % 3 == 0, the
        // ad shows and the counter restarts at 0.
        if (gamesCountAds % gamesCountAdsConfiguration == 0)
        {
            adManagement.showInterstitialAd();
            gamesCountAds = 0;
        }
    }

    void FixedUpdate()
    {
    
    }

    //it will call when mobile application running in background, 
    //the ads games counter should be saved in prefs
    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            PlayerPrefs.SetInt("numberOfGamesAds", gamesCountAds);
            PlayerPrefs.Save();
        }
    }


    public void submitScore()
    {

		print("submitScore "+globalScore+"   "+localHighscore);

		// Only a score beating the stored best is sent. The cast to int keeps only the low 32 bits
		// of larger values.
		if(globalScore > localHighscore)
		{
			 loginScript.callSubmitScore(globalScore,numberOfBalls,numberOfSixes,numberOfFours);

			PlayerPrefs.SetInt("localHighscore", (int)globalScore);
			PlayerPrefs.Save();
		}

				
    

		// These two buttons switch on every submit, whether or not the score was sent.
		loginBtn.SetActive(false);
		logoutBtn.SetActive(true);
	

		GameOver();
    }

	void GameOver()
	{
		// When logged in, it shows share plus the player's name and picture from LoginScript;
		// otherwise it offers the Facebook login button.
		if(FB.IsLoggedIn)
		{
				shareBtn.SetActive(true);
                FbLogginbtn.SetActive(false);
				pName.text 	= loginScript.name;
               ImageHandlerCs.handleImage(LoginScript.proPic,pImage);
		}
		else
		{
			shareBtn.SetActive(false);
			FbLogginbtn.SetActive(true);
		}
	}

    public void incrementScore(int increasedScore)
    {
        globalScore = globalScore + increasedScore;
        scoreText.text = globalScore.ToString();
        scoreTextDuplicate.text = globalScore.ToString();
        // Both score labels are rewritten each time, but a zero increase skips the runs animation.
        if(increasedScore > 0){
           scoreTextAnimation.animateText("runs");
        }
    }

    public void incrementNumberOfBalls()
    {
        numberOfBalls = numberOfBalls + 1;
        numberOfBallsText.text = "Balls : " + numberOfBalls;
        numberOfBallsTextDuplicate.text = "Balls : " + numberOfBalls;
        scoreTextAnimation.animateText("balls");
    }

    public void incrementNumberOfSixes()
    {
        numberOfSixes = numberOfSixes + 1;
        numberOfSixesText.text = "6s : " + numberOfSixes;
        numberOfSixesTextDuplicate.text = "6s : " + numberOfSixes;
        scoreTextAnimation.animateText("six");
    }

    public void incrementNumberOfFours()
    {
        numberOfFours = numberOfFours + 1;
        numberOfFoursText.text = "4s : " + numberOfFours;
        numberOfFoursTextDuplicate.text = "4s : " + numberOfFours;
        scoreTextAnimation.animateText("four");
    }

    public void resetScore()
    {
        globalScore = 0;
        scoreText.text = globalScore.ToString();
        scoreTextDuplicate.text = globalScore.ToString();

        numberOfBalls = 0;
        numberOfBallsText.text = "Balls : " + numberOfBalls;
        numberOfBallsTextDuplicate.text = "Balls : " + numberOfBalls;

        numberOfSixes = 0;
        numberOfSixesText.text = "6s : " + numberOfSixes;
        numberOfSixesTextDuplicate.text = "6s : " + numberOfSixes;

        numberOfFours = 0;
        numberOfFoursText.text = "4s : " + numberOfFours;
        numberOfFoursTextDuplicate.text = "4s : " + numberOfFours;

        // uiTextsDuplicate is indexed by uiTexts.Count, so the two lists must be the same length.
        for(int i=0; i<uiTexts.Count; i++)
        {
            uiTexts[i].gameObject.SetActive(false);
            uiTextsDuplicate[i].gameObject.SetActive(false);
        }

        previousBallsRuns.Clear();
    }

    public void insertPreviousBallsRuns(int currentRuns)
    {
        // Keeps a window of six: [1,0,4,6,2,1] plus 3 drops the oldest to give [0,4,6,2,1,3].
        if(previousBallsRuns.Count >= 6)
        {
            previousBallsRuns.RemoveAt(0);
        }
        previousBallsRuns.Add(currentRuns);

        // The animation key names the slot just filled, "b1" to "b6"; once the list is full it
        // stays "b6".
        scoreTextAnimation.animateText("b"+previousBallsRuns.Count);

        uiUpdatePreviousBallsRuns();
    }

    public void uiUpdatePreviousBallsRuns()
    {
        // All labels are hidden first, then one per stored run is shown, so slots past the list's
        // count stay hidden.
        for (int i = 0; i < uiTexts.Count; i++)
        {
            uiTexts[i].gameObject.SetActive(false);
            uiTextsDuplicate[i].gameObject.SetActive(false);
        }

        // Needs at least previousBallsRuns.Count labels in each list, which the six-entry cap and
        // Start provide.
        for (int i = 0; i < previousBallsRuns.Count; i++)
        {
            uiTexts[i].text = previousBallsRuns[i] + "";
            uiTexts[i].gameObject.SetActive(true);

            uiTextsDuplicate[i].text = previousBallsRuns[i] + "";
            uiTextsDuplicate[i].gameObject.SetActive(true);
        }

    }


	public void callMuteUnMute()
	{
		// Toggles from the saved flag rather than from the AudioSources, so the pref and the sound
		// stay in step.
		if(PlayerPrefs.GetInt("mute", 0) == 0)
		{
			muteUnmute(true);
		}
		else
		{
			muteUnmute(false);
		}
	}

	public void muteUnmute(bool muteStatus)
	{
		if(muteStatus)
		{
			// Every listed AudioSource gets the same mute value; buttonSprites needs at least two
			// entries.
			for(int i=0; i<audioSources.Length; i++)
			{
				audioSources[i].mute = true;
			}
			PlayerPrefs.SetInt("mute", 1);

			soundButton.GetComponent<Image>().sprite = buttonSprites[1]; //cross image
		}
		else
		{
			for(int i=0; i<audioSources.Length; i++)
			{
				audioSources[i].mute = false;
			}

			PlayerPrefs.SetInt("mute", 0);
			soundButton.GetComponent<Image>().sprite = buttonSprites[0]; // normal sound image
		}

		PlayerPrefs.Save();
	}

	public void setLocalHighScore(long localScore)
	{
		// Narrowed to int to match the PlayerPrefs storage; values beyond int range lose their
		// high bits.
		localHighscore = (int)localScore;
	}

    public void setGamesCountConfiguration(long count){
        // Cast to int before showInterstitialAd uses it as the ad-cycle divisor.
        gamesCountAdsConfiguration = (int)count;
    }


}
