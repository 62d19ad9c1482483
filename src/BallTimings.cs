/*
 * Holds seven float timing values on a Unity component, set in the Inspector or all at once
 * through the constructor.
 */
using UnityEngine;
using UnityEngine.UI;


public class BallTimings : MonoBehaviour {

	public float timeOne;
	public float timeTwo;
	public float timeThree;
	public float timeFour;
	public float timeFive;
	public float timeSix;
	public float timeSeven;
	/// <summary>
	/// Copies each argument into the field of the same name, in order.
	/// </summary>
	public BallTimings(float timeOne,float timeTwo,float timeThree,float timeFour,float timeFive,float timeSix,float timeSeven){
		this.timeOne=timeOne;
		this.timeTwo=timeTwo;
		this.timeThree=timeThree;
		this.timeFour=timeFour;
		this.timeFive=timeFive;
		this.timeSix=timeSix;
		this.timeSeven=timeSeven;
	}
}
