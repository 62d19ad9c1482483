/*
 * Moves a ball along parabolic legs in local coordinates, one position per physics step.
 * startBowling stores a delivery, clears the trail and calls initializeBowling, which works out
 * the horizontal length, direction, start height and launch speed. FixedUpdate then advances a
 * fraction along that length and places the ball with the projectile equation. When a leg reaches
 * its length, FixedUpdate starts one straight upward leg from that point, and resetBall allows
 * this again. A separate path driven from the inspector uses the bowling flag and the values that
 * Start converts.
 */
using UnityEngine;

public class UpdatedBall : MonoBehaviour
{
    public bool bowling;
    public float initial_velocity_bowling_1;
    float initial_velocity_bowling_1_square;
    /// <summary>
    /// Entered in degrees and converted to radians in place by Start, which also caches the tan and
    /// cos² values from them, so changing these at run time has no effect.
    /// </summary>
    public float bowling_angle_1;
    public float bowling_xz_angle_1;
    float cos_square_angle_bowling_1;
    public float bowling_length_1;
    public float bowling_height;
    public float bowling_start_pos_x;
    float tan_angle_bowling_1;
    float initial_z;
    float initial_x;
    float x_fracjourney = 0;
    float speed_variation = 0;
    float speed_variation_frac_journey = 0;
    public Vector3 releasePointGlobal;
    public Vector3 pitchingPointGlobal;
	public float bowlingAngleGlobal;
	public float bowlingHeightGlobal;
	public float xFracjourneyGlobal;
	public float initialVelocityGlobal;
    public float pitchingLengthGlobal;
    public bool bowlingGlobal;
    public float xZAngleGlobal;
    public float initialZGlobal;
    public float initialXGlobal;
    public float xzAngleUpwardGlobal;
    public float xyAngleUpwardGlobal;
    public float initialVelocityUpwardGlobal;
    /// <summary>
    /// Limits each delivery to one upward leg. Only resetBall clears it, so without resetBall
    /// between deliveries the next one stops at its pitching point.
    /// </summary>
    bool upwardBowlingCalled = false;
    public float upwardBowlingLengthGlobal;
    /// <summary>
    /// Scales the fraction step in findXIncrementValue. With 1 a leg takes 35 physics steps; with 0
    /// the ball stays at the start of the leg and the leg never ends.
    /// </summary>
    public float speedGlobal;

    // Start is called before the first frame update
    void Start()
    {
        bowling_angle_1 = bowling_angle_1 * Mathf.Deg2Rad;
        bowling_xz_angle_1 = bowling_xz_angle_1 * Mathf.Deg2Rad;

        tan_angle_bowling_1 = Mathf.Tan(bowling_angle_1);
        cos_square_angle_bowling_1 = Mathf.Cos(bowling_angle_1);
        cos_square_angle_bowling_1 = cos_square_angle_bowling_1 * cos_square_angle_bowling_1;
        initial_velocity_bowling_1_square = initial_velocity_bowling_1 * initial_velocity_bowling_1;

        initial_z = transform.localPosition.z;
        print("Sin30 " + Mathf.Asin(0.5f) * Mathf.Rad2Deg);
        float angle = 30 * Mathf.Deg2Rad;
        print("3D Vector " + findVector3FromAngles(Vector3.zero, angle, angle, 5));

    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (bowling)
        {
            // The step grows from 0.0205 on the first physics step to 0.03 from about the
            // twentieth on, because Lerp clamps its fraction at 1.
            speed_variation_frac_journey += 0.05f;
            speed_variation = Mathf.Lerp(0.02f, 0.03f, speed_variation_frac_journey);

            x_fracjourney = x_fracjourney + speed_variation;
            float x_i, y_i, z_i;
            float x = Mathf.Lerp(0, bowling_length_1, x_fracjourney);

            // Height is y = x·tanθ − 9.8·x²/(v²·cos²θ) above bowling_height. Here x is the
            // distance along the xz direction, which is split into x and z below.
            y_i = x * tan_angle_bowling_1 - 9.8f * x * x / (initial_velocity_bowling_1_square * cos_square_angle_bowling_1);
            y_i = y_i + bowling_height;

            x_i = x * Mathf.Cos(bowling_xz_angle_1);
            z_i = x * Mathf.Sin(bowling_xz_angle_1) + initial_z;
            Vector3 newPosition;
            newPosition.x = x_i;
            newPosition.y = y_i;
            newPosition.z = z_i;
            print("Updated Ball " + newPosition);
            transform.localPosition = newPosition;

            if (x >= bowling_length_1)
            {
                bowling = false;
                x_fracjourney = 0;
                x = 0;
                speed_variation_frac_journey = 0;
                speed_variation = 0;
            }
            print("Bowling One " + transform.localPosition);
        }
		// Handles every leg started by initializeBowling, initializeUpwardBowlingImproved or
		// initializeSix; the legs differ only in the values they leave in the shared fields.
		if(bowlingGlobal){
            float x_incrementvalue = findXIncrementValue(pitchingLengthGlobal);
            Vector3 instantaneousPosition = findInstantaneousPosition(x_incrementvalue, bowlingAngleGlobal, bowlingHeightGlobal, xZAngleGlobal, initialVelocityGlobal);
            transform.localPosition = instantaneousPosition;
            print("bowlingGlobal instantaneousPosition " + instantaneousPosition);
			// The position is set before this test, so the last point placed lies exactly at the
			// leg's length, and the upward leg starts from there.
			if(x_incrementvalue >= pitchingLengthGlobal){
				bowlingGlobal = false;
                if (!upwardBowlingCalled)
                {
                    initializeUpwardBowlingImproved(transform.localPosition, upwardBowlingLengthGlobal);
                    upwardBowlingCalled = true;
                }

                print("initializeUpwardBowling ");
            }
		}


    }

    public void callInitializeBowling()
    {
        initializeBowling(releasePointGlobal, pitchingPointGlobal);
    }
    //this release pitching point is for x and z only
    public void initializeBowling(Vector3 releasePoint, Vector3 pitchingPoint)
    {
        xFracjourneyGlobal = 0;
        pitchingLengthGlobal = findPitchingLength(releasePoint, pitchingPoint);
        print("Pitching Length " + pitchingLengthGlobal);
        bowlingHeightGlobal = findBowlingHeight(releasePoint);
		// An end height of 0 makes the curve reach local height 0 at the pitching length. Example:
		// release (0,2,0), pitching (−20,0,0) and angle 0 give length 20 and v = √(9.8·400/2) ≈
		// 44.27; at x = 20 the height is 0 − 9.8·400/1960 + 2 = 0.
		initialVelocityGlobal = findInitialVelocity(pitchingLengthGlobal, bowlingAngleGlobal, bowlingHeightGlobal, 0);
        print("Initial Velocity " + initialVelocityGlobal + " " + bowlingHeightGlobal);

        xZAngleGlobal = findXZAngle(releasePoint, pitchingPoint);
        print("XZ angle " + xZAngleGlobal);
        initialZGlobal = findInitialZ(releasePoint);
        initialXGlobal = releasePoint.x;
		bowlingGlobal = true;
    }

    public float findInitialZ(Vector3 releasePoint)
    {
        return releasePoint.z;
    }

    public float findBowlingHeight(Vector3 releasePoint) {
        return releasePoint.y;
    }


    public float findPitchingLength(Vector3 releasePoint, Vector3 pitchingPoint) {
        float x_length = releasePoint.x - pitchingPoint.x;
        float z_length = Mathf.Abs(pitchingPoint.z - releasePoint.z);
        return Mathf.Sqrt(x_length * x_length + z_length * z_length);
    }

    /// <summary>
    /// Solves the equation used by findInstantaneousPosition for the speed at which the height
    /// equals endHeight at x = pitchingLength. A zero denominator gives infinity and a negative one
    /// gives NaN, so the launch must aim above the line to the end point.
    /// </summary>
    public float findInitialVelocity(float pitchingLength, float bowlingAngle, float bowlingHeight, float endHeight)
    {
        print("findInitialVelocity pitchingLength " + pitchingLength);
        float tanAngle = Mathf.Tan(bowlingAngle);
        print("findInitialVelocity tanAngle " + tanAngle);
        float cosSquareAngle = Mathf.Cos(bowlingAngle);
        cosSquareAngle = cosSquareAngle * cosSquareAngle;
        print("findInitialVelocity cosSquareAngle " + cosSquareAngle + " " + bowlingHeight + "  " + endHeight);
        float expressionOne = 9.8f * pitchingLength * pitchingLength;
        print("findInitialVelocity expressionOne " + expressionOne);
        float expressionTwo = cosSquareAngle * (pitchingLength * tanAngle + bowlingHeight - endHeight);
        print("findInitialVelocity expressionTwo " + expressionTwo);
        float initialVelocity = Mathf.Sqrt(expressionOne / expressionTwo);

        print("findInitialVelocity initialVelocity " + initialVelocity);
        return initialVelocity;
    }

    /// <summary>
    /// Atan2 keeps the sign of the x difference, so a pitching point at smaller x gives an angle
    /// near π.
    /// </summary>
    public float findXZAngle(Vector3 releasePoint, Vector3 pitchingPoint)
    {
        float angle = Mathf.Atan2(pitchingPoint.z - releasePoint.z, pitchingPoint.x - releasePoint.x);
        print("findXZAngle " + angle);
        return angle;
    }

	public float findXYAngle(Vector3 releasePoint, Vector3 pitchingPoint)
    {
        float angle = Mathf.Atan((pitchingPoint.y - releasePoint.y) / (pitchingPoint.x - releasePoint.x));
        print("findXYAngle " + angle);
        return angle;
    }

    /// <summary>
    /// Splits the distance along the leg by the xz angle into x and z offsets from initialXGlobal
    /// and initialZGlobal. The height follows the same equation that findInitialVelocity solves.
    /// </summary>
    public Vector3 findInstantaneousPosition(float xIncrementValue, float bowlingAngleRadian, float bowlingHeight, float bowlingXZAngleRadian, float initialVelocity)
    {
        float tanAngle = Mathf.Tan(bowlingAngleRadian);
        float cosAngle = Mathf.Cos(bowlingAngleRadian);
        cosAngle = cosAngle * cosAngle;
        float initialVelocitySquare = initialVelocity * initialVelocity;

        float y = xIncrementValue * tanAngle - 9.8f * xIncrementValue * xIncrementValue / (initialVelocitySquare * cosAngle);
        y = y + bowlingHeight;
        float x;
        float z;
        x = initialXGlobal + xIncrementValue * Mathf.Cos(bowlingXZAngleRadian);
        z = initialZGlobal + xIncrementValue * Mathf.Sin(bowlingXZAngleRadian);

        return new Vector3(x, y, z);
    }
    /// <summary>
    /// Returns the distance for the current fraction, then adds 0.03·speedGlobal to the fraction,
    /// so the first call after an initializer returns 0. Lerp clamps the fraction, so with speed 1
    /// the 35th call returns the full length.
    /// </summary>
    public float findXIncrementValue(float pitchingLength)
    {
        //firstFind the value of x for fracJourney
        float x = Mathf.Lerp(0, pitchingLength, xFracjourneyGlobal);
		xFracjourneyGlobal += (0.03f * speedGlobal);

        return x;
    }

    /// <summary>
    /// Spherical conversion: xzAngle is measured from +x towards +z and yzAngle is the elevation.
    /// 30°, 30° and magnitude 5 give about (3.75, 2.5, 2.17).
    /// </summary>
    public Vector3 findVector3FromAngles(Vector3 pitchingPoint, float xzAngle, float yzAngle, float magnitude)
    {
        float x = magnitude * Mathf.Cos(xzAngle) * Mathf.Cos(yzAngle);
        float z = magnitude * Mathf.Sin(xzAngle) * Mathf.Cos(yzAngle);
        float y = magnitude * Mathf.Sin(yzAngle);

        return new Vector3(x, y, z);
    }
    /// <summary>
    /// The end height equals the straight-line rise tan(angle)·length, so findInitialVelocity
    /// divides by zero. The velocity becomes infinite and the gravity term drops out, making this
    /// leg a straight line from local height 0, upwardBowlingLength long.
    /// </summary>
    public void initializeUpwardBowlingImproved(Vector3 pitchingPoint, float upwardBowlingLength)
    {
        xFracjourneyGlobal = 0;
        pitchingLengthGlobal = upwardBowlingLength;
        bowlingHeightGlobal = 0;

		float endHeight = findUpwardBowlingHeight(xyAngleUpwardGlobal, upwardBowlingLength);
        initialVelocityGlobal = findInitialVelocity(upwardBowlingLength, xyAngleUpwardGlobal, 0, endHeight);
        xZAngleGlobal = xzAngleUpwardGlobal;
		bowlingAngleGlobal = xyAngleUpwardGlobal;
        initialXGlobal = pitchingPoint.x;
        initialZGlobal = findInitialZ(pitchingPoint);
        bowlingGlobal = true;
    }

    /// <summary>
    /// The speed is solved for a start and end height of 0, while the curve is lifted by
    /// hittingPoint.y, so the ball comes back to the hit height after the given length.
    /// callInitializeSix's 80 and 30° give v ≈ 42.55 and a peak 11.55 above the start at x = 40,
    /// heading towards −x.
    /// </summary>
    public void initializeSix(Vector3 hittingPoint, float length, float xyAngle, float xzAngle)
    {
        xFracjourneyGlobal = 0;
        pitchingLengthGlobal = length;
        bowlingHeightGlobal = hittingPoint.y;
        initialVelocityGlobal = findInitialVelocity(length, xyAngle, 0, 0);
        xZAngleGlobal = xzAngle;
        bowlingAngleGlobal = xyAngle;
        initialXGlobal = hittingPoint.x;
        initialZGlobal = findInitialZ(hittingPoint);
        // The end-of-leg handling in FixedUpdate still applies, so if upwardBowlingCalled is false
        // the six is followed by an upward leg.
        bowlingGlobal = true;
    }

    public void callInitializeSix()
    {
        initializeSix(Vector3.zero, 80, 30 * Mathf.Deg2Rad, 180 * Mathf.Deg2Rad);
    }

	public float findUpwardBowlingHeight(float upwardAngle, float upwardBowlingLength)
    {
        return Mathf.Tan(upwardAngle) * upwardBowlingLength;
    }

	public void callInitializeUpwardBowling()
    {
        initializeUpwardBowlingImproved(pitchingPointGlobal, upwardBowlingLengthGlobal);
    }

	/// <summary>
	/// Clears the shared leg fields and resets upwardBowlingCalled; speedGlobal and
	/// upwardBowlingLengthGlobal keep their values.
	/// </summary>
	public void resetBall(){
		releasePointGlobal = Vector3.zero;
		pitchingPointGlobal = Vector3.zero;
		bowlingAngleGlobal = 0;
		bowlingHeightGlobal = 0;
		xFracjourneyGlobal = 0;
		initialVelocityGlobal = 0;
		pitchingLengthGlobal = 0;
		bowlingGlobal = false;
		xZAngleGlobal = 0;
		initialZGlobal = 0;
		initialXGlobal = 0;
		xzAngleUpwardGlobal = 0;
		xyAngleUpwardGlobal = 0;
		initialVelocityUpwardGlobal = 0;
        upwardBowlingCalled = false;
    }

    public void startBowling(float bowlingAngle, Vector3 releasePoint, Vector3 pitchingPoint, float xzAngleUpward, float xyAngleUpward, float upwardBowlingLength, float speed)
    {
        bowlingAngleGlobal = bowlingAngle;
        releasePointGlobal = releasePoint;
        pitchingPointGlobal = pitchingPoint;
        xzAngleUpwardGlobal = xzAngleUpward;
        xyAngleUpwardGlobal = xyAngleUpward;
        upwardBowlingLengthGlobal = upwardBowlingLength;
        speedGlobal = speed;
        // Needs a TrailRenderer on the same object. Clearing it removes the previous delivery's
        // trail before the ball jumps to the release point.
        GetComponent<TrailRenderer>().Clear();
        initializeBowling(releasePointGlobal, pitchingPointGlobal);
    }
}
