/*
 * Shows the rate-us panel until the player clicks through once. That click opens
 * versionCheck.updateURL and saves rateUsShowed as 1, which stops callRateusPanel from showing it
 * again.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{

	public GameObject RateUsPanel;
	public VersionCheck versionCheck;
	public void callRateusPanel()
	{
		if( PlayerPrefs.GetInt("rateUsShowed", 0) == 0 )
        {
			RateUsPanel.SetActive(true);
		}

	}

	public void OnClickRateus()
	{
		print("OnClickRateus " + versionCheck.updateURL);
		Application.OpenURL(versionCheck.updateURL);
		RateUsPanel.SetActive(false);
		PlayerPrefs.SetInt("rateUsShowed",1);
		PlayerPrefs.Save();
    }
}
