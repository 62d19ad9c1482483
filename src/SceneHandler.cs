/*
 * Picks the starting scene from the screen's width-to-height ratio.
 */
using UnityEngine;

public class SceneHandler : MonoBehaviour
{
    float sWidth, sHeight, currentRatio;

    void Start()
    {
        sWidth = Screen.width;
        sHeight = Screen.height;

        currentRatio = sWidth/sHeight;

        // A 2048×1536 screen (1.33) loads "ipad"; 1920×1080 (1.78) loads the other scene.
        if(currentRatio <= 1.4f)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("ipad");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("UpdatedPrototype");
        }
    }
}
