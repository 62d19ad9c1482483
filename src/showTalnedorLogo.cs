/*
 * showIt activates the logo, and 2 seconds later hides it and activates the title.
 */
using UnityEngine;

public class showTalnedorLogo : MonoBehaviour
{

	public GameObject talnedorLogo, gameTitle;

	public void showIt()
	{
		showLogo();
	}

	private void showLogo()
	{
		talnedorLogo.SetActive(true);
		Invoke("showTitle", 2f);
	}

	private void showTitle()
	{
		talnedorLogo.SetActive(false);
		gameTitle.SetActive(true);
	}
}
