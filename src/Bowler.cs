/*
 * Drives the bowler's run-up and delivery. startBowlingAnimation fires the Animator trigger and
 * resets progress, FixedUpdate slides the bowler from startPosition toward endPosition while runUp
 * is set, and endBowlingAnimation starts the ball and ends the run-up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bowler : MonoBehaviour 
{
    public BallEnhanced ball;
    private float countTime;
    private bool runUp;
    private float fracJourney;
    public Vector3 startPosition;
    public Vector3 endPosition;


    // Use this for initialization
    void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void startBowlingAnimation(){
        print("%%%%%%%%%%%%%%%%%%%% Bowling Animation Started %%%%%%%%%%%%%%%%%%%%%");
        GetComponent<Animator>().SetTrigger("bowling");
        fracJourney=0;
    }

    public void endBowlingAnimation()
    {
        print("%%%%%%%%%%%%%%%%%%%% Bowling Animation Ended %%%%%%%%%%%%%%%%%%%%%");
        ball.startBowling();
        runUp=false;
    }

    void FixedUpdate(){
        if(runUp){
            countTime=countTime+Time.fixedDeltaTime;
            // Progress grows 0.006 per physics step, so reaching endPosition takes about 167
            // steps; Vector3.Lerp clamps anything past 1 to endPosition.
            fracJourney=fracJourney+0.006f;
            print("################################# countTime "+countTime+"  "+fracJourney);
            transform.localPosition = Vector3.Lerp(startPosition,endPosition,fracJourney );
        }
    }


}
