/*
 * Fills one leaderboard card. Awake looks up the scene's ImageHandler once, and setData writes the
 * counts as text and hands the picture URL and image to ImageHandler.handleImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetTopper : MonoBehaviour
{
    public Text name_;
    public Text score_;
    public Text nSix;
    public Text nFour;
    public Text nBalls;
    public Image propic_;

    private ImageHandler ImageHandlerCs;
    void Awake()
    {
        // An active object with exactly this name, carrying an ImageHandler, must exist when the
        // card is instantiated.
        ImageHandlerCs = GameObject.Find("ImageHandler").GetComponent<ImageHandler>();
    }


    public void setData(string name, string url, long runs, long numSix, long numFour, long numBalls) {
        name_.text = name;
        score_.text = runs.ToString();
        nSix.text = numSix.ToString();
        nFour.text = numFour.ToString();
        nBalls.text = numBalls.ToString();
        ImageHandlerCs.handleImage(url, propic_);
    }
}
