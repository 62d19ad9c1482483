/*
 * Shows a picture for a ball's outcome and hides it again after two seconds. displayEvent puts one
 * of four sprites into the shared display image, or turns on the separate out or miss object. It
 * then restarts a single coroutine that later turns off all three objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTimeEvents : MonoBehaviour
{
    public GameObject displayObject;
    public GameObject OutObject;
    public GameObject missObject;
    /// <summary>
    /// Indexes 0 to 3 hold the six, four, two and one sprites in that order, so the array needs at
    /// least four entries.
    /// </summary>
    public Sprite[] events;
    public Image renderSprite;

    public void displayEvent(string key)
    {
        switch (key)
        {
            case "six":
                renderSprite.sprite = events[0];
                displayObject.SetActive(true);
                break;
            case "four":
                renderSprite.sprite = events[1];
                displayObject.SetActive(true);
                break;
            case "two":
                renderSprite.sprite = events[2];
                displayObject.SetActive(true);
                break;
            case "one":
                renderSprite.sprite = events[3];
                displayObject.SetActive(true);
                break;
            case "out":
                OutObject.SetActive(true);
                break;
            case "miss":
                missObject.SetActive(true);
                break;
            default:
                print("invalid key!");
                break;
        }
        // Runs for every key, including invalid ones. The newest call's timer alone hides all
        // three objects, so an earlier call cannot hide a newer event early.
        StopAllCoroutines();
        StartCoroutine(resetAnimation(2.0f));
    }

    /// <summary>
    /// WaitForSeconds counts scaled game time, so a time scale of zero keeps the event on screen
    /// until time runs again.
    /// </summary>
    IEnumerator resetAnimation(float time) { 
        yield return new WaitForSeconds(time);
        displayObject.SetActive(false);
        missObject.SetActive(false);
        OutObject.SetActive(false);
    }
}
