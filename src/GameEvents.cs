/*
 * Shows a full-screen overlay for a play outcome. displayEvent picks a sprite by key and activates
 * the background and display object. A coroutine hides both once the current animation state's
 * length has passed. Because displayEvent stops this behaviour's coroutines first, a new event
 * cancels the pending hide and gets its own full duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameEvents : MonoBehaviour {

	public GameObject transparentBg, displayObject;
	public Sprite[] events;
	public Image renderSprite;

	public void displayEvent(string key){
		logger("animation invoked");
        switch(key){
			case "six" : renderSprite.sprite = events[0];break;
			case "four" : renderSprite.sprite = events[1];break;
			case "two" : renderSprite.sprite = events[2];break;
			case "one" : renderSprite.sprite = events[3];break;
			case "out" : renderSprite.sprite = events[4];break;
			case "miss" : renderSprite.sprite = events[5];break;
			// An unknown key keeps the previous sprite but still shows the overlay.
			default : print ("invalid key!");break;
		}
		transparentBg.SetActive(true);
		displayObject.SetActive (true);
		AnimatorStateInfo stateInfo = displayObject.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);
		StopAllCoroutines ();
		StartCoroutine (resetAnimation (stateInfo.length));
	}

	IEnumerator resetAnimation(float time){
        yield return new WaitForSeconds(time);
		transparentBg.SetActive(false);
		displayObject.SetActive (false);
		logger ("animation reseted");
	}

	void logger(string logdata){
        print("-------------------------------" + logdata + "-------------------------------");
	}
}
