using UnityEngine;
using UnityEngine.UI;

public class GE_ToggleFullScreenUI : MonoBehaviour
{
	int m_DefWidth;
	int m_DefHeight;

	// Use this for initialization
	void Start ()
	{
		m_DefWidth = Screen.width;
		m_DefHeight = Screen.height;

		// Enable/Disable this component depending on platform
		if( !Application.isEditor )
		{
			if( Application.platform == RuntimePlatform.WebGLPlayer ||
			   Application.platform == RuntimePlatform.WindowsPlayer ||
			   Application.platform == RuntimePlatform.OSXPlayer ||
			   Application.platform == RuntimePlatform.LinuxPlayer )
			{
				gameObject.SetActive(true);
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void OnButton_ToggleFullScreen()
	{
		// Simulate this functionality in Editor
		if( Application.isEditor )
		{
			if( gameObject.activeSelf == true)
			{
				// Toggle visibility of children
				gameObject.GetComponent<Button>().interactable = false;

				foreach( Transform child in transform)
				{
					child.gameObject.SetActive(true);
				}
			}
		}
		else
		{
			Screen.fullScreen = !Screen.fullScreen;

			if( Screen.fullScreen == false )
			{
				Screen.SetResolution( Screen.currentResolution.width, Screen.currentResolution.height, true );
			}
			else
			{
				Screen.SetResolution( m_DefWidth, m_DefHeight, false );
			}
		}
	}
}
