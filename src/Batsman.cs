/*
 * Times a delivery: startBatting zeroes a clock, Update advances it while bowlingStarted is set,
 * and the first trigger contact prints the time and stops it.
 */
using UnityEngine.UI;
using UnityEngine;


public class Batsman : MonoBehaviour
{
    public bool bowlingStarted;
    public float time;
    public BallEnhanced ball;
	// Use this for initialization
	void Start ()
	{
	}

    void FixedUpdate(){
    }

    // Update is called once per frame
    void Update ()
    {
        if(bowlingStarted){
            // Adds a fixed 0.020 per rendered frame, not real elapsed time, so 50 frames give 1.0.
            time=time+0.020f;
            print("Bowling Started "+bowlingStarted);
        }
    }

    public void startBatting(){
        bowlingStarted=true;
        time=0;
    }

    public void OnTriggerEnter(Collider collider){
        print("Collider name "+collider.name+"           "+time);
        bowlingStarted =false;
    }

}
