/*
 * Steps through an ordered array of camera objects, switching off the current Camera and enabling
 * the next; past the last one it shows the logo.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
    public GameObject[] cameras;
    public BallEnhanced ball;
    public int cameraIndex = 0;
    public float[] cameraChangingValues;
    public showTalnedorLogo logo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        
    }

    public void enableNextCamera()
    {
        // With three cameras, calls move the index 0→1→2; any later call leaves camera 2 on and
        // shows the logo.
        if(cameraIndex < cameras.Length - 1)
        {
            cameras[cameraIndex].GetComponent<Camera>().enabled = false;

            cameraIndex++;

            cameras[cameraIndex].GetComponent<Camera>().enabled = true;
        }
        else
        {
            logo.showIt();
        }
    }

}
