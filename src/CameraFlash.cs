/*
 * Every 2 seconds, after a 1-second delay, turns all flashes off and one randomly chosen flash on.
 */
using UnityEngine;

public class CameraFlash : MonoBehaviour
{

	public GameObject[] flashes;

	void Start()
	{
		InvokeRepeating("falshInrandom", 1f, 2f);
	}

	public void falshInrandom()
	{
		for( int i = 0; i < flashes.Length; i++ )
		{
			flashes[i].SetActive(false);
		}
		flashes[Random.Range(0, flashes.Length)].SetActive(true);
	}
}
