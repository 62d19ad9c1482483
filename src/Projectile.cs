using UnityEngine;

/// <summary>
/// Moves a point along either a straight segment or a parabolic arc, advancing one step for each
/// call to findInstantaneousPosition.
/// </summary>
public class Projectile : MonoBehaviour
{
    private float initialVelocity;
    private float initialVelocitySquare;
    private float xyAngle;
    private float xLength;
    private float initialHeight;
    private float finalHeight;
    private float initialX;
    private float initialZ;
    /// <summary>
    /// Fraction of the path covered so far. It starts at 0 and grows by incRate * speed on every
    /// step with no upper clamp, so it can pass 1.
    /// </summary>
    private float xFracjourney;
    private float speed;
    private float tanXYAngle;
    private float cosSquareXYAngle;
    private float xzAngle;
    private float sinXZAngle;
    private float cosXZAngle;
    private Vector3 startingPoint;
    private Vector3 endingPoint;
    private float incRate;
    private float travelTime;
    private float currentTime;
    /// <summary>
    /// Only the arc branch sets this, once the sampled horizontal distance reaches xLength.
    /// </summary>
    public bool completed;
    public bool straightLine;


    /// <summary>
    /// Sets only the fields the straight branch reads. For example, speed 2 gives a step of 0.02,
    /// so endingPoint is returned from the 50th call onward.
    /// </summary>
    public Projectile(Vector3 startingPoint, Vector3 endingPoint, float speed)
    {
        xFracjourney = 0;
        this.speed = speed;
        incRate = 0.01f;
        straightLine = true;

        this.startingPoint = startingPoint;
        this.endingPoint = endingPoint;
    }
    /// <summary>
    /// The order of assignments matters: xLength, both heights and both angle terms must be set
    /// before findInitialVelocity reads them.
    /// </summary>
    public Projectile(Vector3 startingPoint, float xyAngle, float xzAngle, float xLength, float speed, float finalHeight)
    {
        this.startingPoint = startingPoint;
        this.xLength = xLength;
        initialHeight = findInitialHeight();
        this.finalHeight = finalHeight;
        initialX = findInitialX();
        initialZ = findInitialZ();
        this.xzAngle = xzAngle;
        sinXZAngle = findSinAngle(this.xzAngle);
        cosXZAngle = findCosAngle(this.xzAngle);
        this.xyAngle = xyAngle;
        tanXYAngle = findTanAngle(this.xyAngle);
        cosSquareXYAngle = findCosSquareAngle(this.xyAngle);
        initialVelocity = findInitialVelocity();
        initialVelocitySquare = initialVelocity * initialVelocity;
        xFracjourney = 0;
        this.speed = speed;
        incRate = 0.01f;
        travelTime = findTime();
        straightLine = false;

    }

    /// <summary>
    /// The end height is tan(xyAngle) * xLength. For example, an angle of pi/4 with xLength 10
    /// gives 10.
    /// </summary>
    public Projectile(Vector3 startingPoint, float xyAngle, float xzAngle, float xLength, float speed)
    {
        this.startingPoint = startingPoint;
        this.xLength = xLength;
        initialHeight = findInitialHeight();
        finalHeight = findFinalHeight(xyAngle);
        initialX = findInitialX();
        initialZ = findInitialZ();
        this.xzAngle = xzAngle;
        sinXZAngle = findSinAngle(this.xzAngle);
        cosXZAngle = findCosAngle(this.xzAngle);
        this.xyAngle = xyAngle;
        tanXYAngle = findTanAngle(this.xyAngle);
        cosSquareXYAngle = findCosSquareAngle(this.xyAngle);
        initialVelocity = findInitialVelocity();
        initialVelocitySquare = initialVelocity * initialVelocity;
        xFracjourney = 0;
        this.speed = speed;
        incRate = 0.01f;
        travelTime = findTime();
        straightLine = false;
    }


    /// <summary>
    /// Derives the horizontal length, the end height and the bearing from the two points. xyAngle
    /// is in radians, as Mathf.Tan expects.
    /// </summary>
    public Projectile(Vector3 startingPoint, Vector3 endingPoint, float xyAngle, float speed)
    {
        this.startingPoint = startingPoint;
        this.endingPoint = endingPoint;
        xLength = findLength();
        initialHeight = findInitialHeight();
        finalHeight = findFinalHeight();
        initialX = findInitialX();
        initialZ = findInitialZ();
        xzAngle = findXZAngle();
        sinXZAngle = findSinAngle(xzAngle);
        cosXZAngle = findCosAngle(xzAngle);
        this.xyAngle = xyAngle;
        tanXYAngle = findTanAngle(this.xyAngle);
        cosSquareXYAngle = findCosSquareAngle(this.xyAngle);
        initialVelocity = findInitialVelocity();
        initialVelocitySquare = initialVelocity * initialVelocity;
        xFracjourney = 0;
        this.speed = speed;
        incRate = 0.01f;
        travelTime = findTime();
        straightLine = false;
    }

    private float findLength()
    {
        float x = Mathf.Abs(endingPoint.x - startingPoint.x);
        float z = Mathf.Abs(endingPoint.z - startingPoint.z);

        return Mathf.Sqrt(x * x + z * z);
    }
    private float findInitialHeight()
    {
        return startingPoint.y;
    }

    private float findFinalHeight()
    {
        return endingPoint.y;
    }

    public float findFinalHeight(float upwardAngle)
    {
        return Mathf.Tan(upwardAngle) * xLength;
    }

    private float findSinAngle(float angle)
    {
        return Mathf.Sin(angle);
    }

    private float findCosAngle(float angle)
    {
        return Mathf.Cos(angle);
    }
    private float findTanAngle(float angle)
    {
        return Mathf.Tan(angle);
    }
    private float findCosSquareAngle(float angle)
    {
        float cos = Mathf.Cos(angle);
        return cos*cos;
    }

    /// <summary>
    /// Solves finalHeight = L*tan - 9.8*L²/(v²*cos²) + h0 for v at L = xLength. For example, L =
    /// 10, an angle of pi/4 and equal heights give sqrt(980/5) = 14. A zero denominator yields
    /// infinity, and a negative one yields NaN.
    /// </summary>
    private float findInitialVelocity()
    {
        float numerator = 9.8f * xLength * xLength;
        float denominator = cosSquareXYAngle * (xLength * tanXYAngle + initialHeight - finalHeight);
        return Mathf.Sqrt(numerator / denominator);
    }

    private float findInitialZ()
    {
        return startingPoint.z;
    }

    private float findInitialX()
    {
        return startingPoint.x;
    }

    /// <summary>
    /// Each arc call samples x before advancing the fraction, so the first call returns the start
    /// point. currentTime grows by 0.01 per call.
    /// </summary>
    public Vector3 findInstantaneousPosition()
    {
        if (!straightLine)
        {
            float x = Mathf.Lerp(0, xLength, xFracjourney);
            xFracjourney += incRate * speed;
            currentTime += 0.01f;
            // This is the same parabola used in findInitialVelocity, so at x = xLength it
            // evaluates to finalHeight.
            float y = x * tanXYAngle - 9.8f * x * x / (initialVelocitySquare * cosSquareXYAngle) + initialHeight;
            // Turns the horizontal distance toward the xzAngle bearing to get the world x and z.
            float xc = initialX + x * cosXZAngle;
            float z = initialZ + x * sinXZAngle;
            

            // Mathf.Lerp clamps the fraction to 1, so x never exceeds xLength. The flag is
            // therefore set on the call that returns the end of the arc.
            if (x>=xLength)
            {
                completed = true;
            }
            return new Vector3(xc, y, z);
        }

        else
        {
            xFracjourney += incRate * speed;
            // Vector3.Lerp clamps as well, so later calls keep returning endingPoint.
            return Vector3.Lerp(startingPoint, endingPoint, xFracjourney);
        }
    }

    /// <summary>
    /// Gives the bearing in radians from +x toward +z. It is 0 when both points share x and z.
    /// </summary>
    private float findXZAngle()
    {
        return Mathf.Atan2(endingPoint.z - startingPoint.z, endingPoint.x - startingPoint.x);
    }


    /// <summary>
    /// Expresses time in the same 0.01-per-step units as currentTime, so a full path gives (1/0.01)
    /// * 0.01 = 1. For example, startingPoint.x 10 and xLength 20 take the else branch:
    /// partOnGround = 20 - 15 = 5, so the time is 0.25. speed is not used here.
    /// </summary>
    private float findTime()
    {
        float time = 0;
        if (startingPoint.x + xLength <= 20)
        {
            time = (1 / incRate) * 0.01f;
        }
        else
        {
            float partOnGround = xLength - (startingPoint.x + xLength - 15);
            time = (1 / incRate) * 0.01f * (partOnGround / xLength);
        }
        return time;
    }

    public float findTravelTime()
    {
        return travelTime;
    }
}
