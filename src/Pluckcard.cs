/*
 * popPluckCard replays the six or four card group and ignores any other type. Each pop deactivates
 * and then reactivates its whole group, so the components' disable and enable logic runs again.
 */
using UnityEngine;

public class Pluckcard : MonoBehaviour
{

	public GameObject[] sixs;
	public GameObject[] fours;
	public void popPluckCard(string type)
	{
		if( type == "six" )
		{
			popSix();
		}
		else if( type == "four" )
		{
			popFour();
		}
	}

	public void popSix()
	{
		for( int i = 0; i < sixs.Length; i++ )
		{
			sixs[i].SetActive(false);

		}
		for( int i = 0; i < sixs.Length; i++ )
		{
			sixs[i].SetActive(true);

		}
	}
	public void popFour()
	{
		for( int i = 0; i < fours.Length; i++ )
		{
			fours[i].SetActive(false);

		}
		for( int i = 0; i < fours.Length; i++ )
		{
			fours[i].SetActive(true);

		}
	}

}
