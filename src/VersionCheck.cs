/*
 * Compares this build's version number with a remote configuration dictionary and shows an update
 * screen when the configured number is higher. setConfiguration must run before goToUpdate,
 * because it stores the link that goToUpdate opens. showUpdateImage loads the picture through
 * ImageHandler and decides whether the screen can be closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class VersionCheck : MonoBehaviour
{
    public long version;
    public ImageHandler imageHandler;
    public Image updateImage;
    public GameObject updateObject;
    public GameObject closeButton;
    public string updateURL;

    // Start is called before the first frame update
    void Start(){}

    // Update is called once per frame
    void Update()
    {
        
    }

    public void setConfiguration(Dictionary<string, object> configuration) {

        // The dictionary must hold these keys, with a boxed long for the number and strings for
        // the rest, or the lookups and casts throw.
        if (version < (long)configuration["androidVersionNumber"])
        {
            print("androidUpdate " + configuration["androidUpdate"]);
            print("androidUpdate " + configuration["androidUpdateImage"]);
            print("androidUpdate " + configuration["androidUpdateURL"]);
            showUpdateImage((String)configuration["androidUpdateImage"], (String)configuration["androidUpdate"]);
        }
        // Stored whether or not an update is due, so goToUpdate always has the latest link.
        updateURL = (String)configuration["androidUpdateURL"];
        print("Android updateURL " + updateURL);
    }

    public void showUpdateImage(string imageUrl, string updateType) {
        updateObject.SetActive(true);
        imageHandler.handleImage(imageUrl, updateImage);
        // Any other value leaves the close button in its current state.
        if (updateType == "force")
        {
            closeButton.SetActive(false);
            print("############# showUpdateImage ############ force");
        }
        else if (updateType == "optional")
        {
            closeButton.SetActive(true);
            print("############# showUpdateImage ############ optional");
        }
        print("############# showUpdateImage ############");
    }


    public void goToUpdate() { 
        Application.OpenURL(updateURL);
    }

}
