/*
 * Captures the current screen and shares it as a PNG through NativeShare. The public entry hides
 * the winning-page buttons, then a coroutine grabs the frame, writes it to the temporary cache,
 * opens the share sheet and shows the buttons again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShareHandler : MonoBehaviour
{
    Texture2D scrennShotImage;
    string filePath;
    public GameObject[] winningPageBtns;
    public void shareWinningScreen()
    {
        for(int i=0; i<winningPageBtns.Length; i++)
        {
            winningPageBtns[i].SetActive(false);
        }
        StartCoroutine(shareWinningScreen_());
    }

    IEnumerator shareWinningScreen_()
    {
        // ReadPixels needs the frame fully rendered, and waiting also keeps the just-hidden
        // buttons out of the capture.
        yield return new WaitForEndOfFrame();
        Texture2D screenImage = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();

        filePath = System.IO.Path.Combine(Application.temporaryCachePath, "shared winning.png");
        System.IO.File.WriteAllBytes(filePath, screenImage.EncodeToPNG());
        Destroy(screenImage);
        new NativeShare().AddFile(filePath)
                .SetSubject("Clash Cricket").SetText("AWESOME TO PLAY CLASH CRICKET. DO YOU WANT TO TRY?")
                .Share();
        for(int i=0; i<winningPageBtns.Length; i++)
        {
            winningPageBtns[i].SetActive(true);
        }
    }
}
