/*
 * Gives entry points that set the fielder's catch-and-throw or grab-and-throw Animator triggers
 * and forward stopProjectile to the linked ball.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Fielder : MonoBehaviour 
{
    public BallEnhanced ball;

    // Use this for initialization
    void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void startCatchingAnimation(){
        GetComponent<Animator>().SetTrigger("catch_n_throw");
    }

    public void startGrabAnimation(){
        print("########################## startGrabAnimation #################");
        GetComponent<Animator>().SetTrigger("grab_n_throw");
    }

    public void stopProjectile(){
        ball.stopProjectile();
    }

}
