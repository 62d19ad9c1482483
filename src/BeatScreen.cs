/*
 * Shows a stats panel with runs, balls, strike rate, sixes, fours and a picture, and gates the
 * start of play. With LoginScript.valueAssigned set, the panel and then the tutorial each stay up
 * for 3 seconds before ballEnhanced.startGame; otherwise play starts at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeatScreen : MonoBehaviour {

	public Text runsText, ballstext, strikeText,sixTExt,fourText;
	public Image profileImage;
    public ImageHandler ImageHandlerCs;
	public GameObject beatPanel;
	public BallEnhanced ballEnhanced;
	public GameObject tutorial;
	public void setBeatdata(long runs,long balls,float strike,long six,long four,string picurl)
	{
		runsText.text = runs.ToString();
		ballstext.text = balls.ToString();
		strikeText.text = strike.ToString();
		sixTExt.text = six.ToString();
		fourText.text = four.ToString();
		ImageHandlerCs.handleImage(picurl,profileImage);
	}
	public void StartGame()
	{
		if(LoginScript.valueAssigned)
		{
			beatPanel.SetActive(true);
			// Invoke finds methods by their name string, so renaming tutorialWindow or
			// startBawling breaks this chain.
			Invoke("tutorialWindow",3f);
		}
		else
		{
			ballEnhanced.startGame();
		}
	}
	void tutorialWindow()
	{
		tutorial.SetActive(true);
		beatPanel.SetActive(false);
		Invoke("startBawling",3f);
	}
	void startBawling(){
		tutorial.SetActive(false);
		ballEnhanced.startGame();
	}
}
