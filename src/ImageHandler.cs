/*
 * Downloads an image from a URL in a coroutine, then turns the received bytes into a texture and
 * shows it on the given Image as a sprite pivoted at its centre.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class ImageHandler : MonoBehaviour
{
    public void handleImage(string url, Image image)
    {
        StartCoroutine(loadImage(url, image));
    }

    IEnumerator loadImage(string url, Image image)
    {
        var www = UnityWebRequest.Get(url);
        yield return www.Send();
        // LoadImage replaces this 2x2 size with the decoded image's own width and height.
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(www.downloadHandler.data);
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
