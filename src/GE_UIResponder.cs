using UnityEngine;
using UnityEngine.UI;

public class GE_UIResponder : MonoBehaviour
{

	public string m_PackageTitle = "-";
	public string m_TargetURL = "www.unity3d.com";

	// Use this for initialization
	void Start ()
	{
		GameObject tempGO = GameObject.Find( "Text Package Title" );
		if( tempGO != null )
		{
			tempGO.GetComponent<Text>().text = m_PackageTitle;
		}
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void OnButton_AssetName()
	{
		Application.OpenURL(m_TargetURL);
	}
}
