/*
 * Drives a bowling test panel in which each slider sets one delivery parameter. Its value-changed
 * handler logs the value and mirrors it into a label. initializeUI fills every label from the
 * slider values at Start. startBowling reads all sliders, converts the angles to radians, builds
 * the release and pitching points, resets the ball and passes everything to
 * UpdatedBall.startBowling.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public UpdatedBall updatedBall;

    public Slider bowlingAngleSlider;
    public Text bowlingAngleValueText;

    public Slider bowlingHeightSlider;
    public Text bowlingHeightValueText;

    public Slider zReleaseSlider;
    public Text zReleaseValueText;

    public Slider bowlingLengthSlider;
    public Text bowlingLengthValueText;

    public Slider zPitchingSlider;
    public Text zPitchingValueText;

    public Slider xzAnglePitchingSlider;
    public Text xzAnglePitchingValueText;

    public Slider xyAnglePitchingSlider;
    public Text xyAnglePitchingValueText;

    public Slider speedSlider;
    public Text speedValueText;

	public Slider upwardBowlingLengthSlider;
	public Text upwardBowlingLengthValueText;

    // Start is called before the first frame update
    void Start()
    {
        initializeUI();
    }

    // Update is called once per frame
    void Update()
    {
        
    }




    /// <summary>
    /// Like the handlers below, this only logs and updates the label; the ball sees new slider
    /// values only when startBowling reads them.
    /// </summary>
    public void bowlingAngleValueChanged()
    {
        print("bowlingAngleValueChanged "+bowlingAngleSlider.value);

        bowlingAngleValueText.text = bowlingAngleSlider.value+"";
    }


    public void bowlingHeightValueChanged()
    {
        print("bowlingHeightValueChanged "+bowlingHeightSlider.value);

        bowlingHeightValueText.text = bowlingHeightSlider.value+"";
    }

    public void zReleaseValueChanged()
    {
        print("zReleaseValueChanged "+zReleaseSlider.value);

        zReleaseValueText.text = zReleaseSlider.value+"";
    }

    public void bowlingLengthValueChanged()
    {
        print("bowlingLengthValueChanged "+bowlingLengthSlider.value);

        bowlingLengthValueText.text = bowlingLengthSlider.value+"";
    }

    public void zPitchingValueChanged()
    {
        print("zPitchingValueChanged "+zPitchingSlider.value);

        zPitchingValueText.text = zPitchingSlider.value+"";
    }

    public void xzAnglePitchingValueChanged()
    {
        print("xzAnglePitchingValueChanged "+xzAnglePitchingSlider.value);

        xzAnglePitchingValueText.text = xzAnglePitchingSlider.value+"";
    }

    public void xyAnglePitchingValueChanged()
    {
        print("xyAnglePitchingValueChanged "+xyAnglePitchingSlider.value);

        xyAnglePitchingValueText.text = xyAnglePitchingSlider.value+"";
    }

    public void speedValueChanged()
    {
        print("speedValueChanged "+speedSlider.value);

        speedValueText.text = speedSlider.value+"";
    }

	public void upwardBowlingLengthValueChanged()
	{
		 print("upwardBowlingLengthValueChanged "+upwardBowlingLengthSlider.value);

        upwardBowlingLengthValueText.text = upwardBowlingLengthSlider.value+"";
	}

    /// <summary>
    /// Needed because the handlers run only on change, so labels would not reflect the sliders
    /// until the first move.
    /// </summary>
    public void initializeUI()
    {
        bowlingAngleValueText.text = bowlingAngleSlider.value+"";
        bowlingHeightValueText.text = bowlingHeightSlider.value+"";
        zReleaseValueText.text = zReleaseSlider.value+"";
        bowlingLengthValueText.text = bowlingLengthSlider.value+"";
        zPitchingValueText.text = zPitchingSlider.value+"";
        xzAnglePitchingValueText.text = xzAnglePitchingSlider.value+"";
        xyAnglePitchingValueText.text = xyAnglePitchingSlider.value+"";
        speedValueText.text = speedSlider.value+"";
		upwardBowlingLengthValueText.text =   upwardBowlingLengthSlider.value+"";

    }

    public void startBowling()
    {
        // Sliders hold degrees; for example, 90 becomes about 1.571 radians.
        float bowlingAngle = bowlingAngleSlider.value* Mathf.Deg2Rad;

        // The release point sits at x = 0, with height from one slider and z from another.
        Vector3 releasingPoint = new Vector3(0, bowlingHeightSlider.value, zReleaseSlider.value);

        // The pitching point lies on the ground (y = 0), with x taken from the length slider.
        Vector3 pitchingPoint = new Vector3(bowlingLengthSlider.value, 0, zPitchingSlider.value);

        float xzAnglePitching = xzAnglePitchingSlider.value*Mathf.Deg2Rad;

        float xyAnglePitching = xyAnglePitchingSlider.value* Mathf.Deg2Rad;

		// The difference between the upward length slider and the pitching x: 12 and 8 give 4, and
		// a slider value below the pitching x gives a negative result.
		float minimumBowlingLength = upwardBowlingLengthSlider.value - pitchingPoint.x;

        float speed = speedSlider.value;

		updatedBall.resetBall();

        updatedBall.startBowling(bowlingAngle, releasingPoint, pitchingPoint, xzAnglePitching, xyAnglePitching, minimumBowlingLength, speed);
    }
}
