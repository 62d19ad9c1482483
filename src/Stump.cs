/*
 * Sets fallStatus on every stump Animator, to 1 to make them fall and to 0 to reset them.
 */
using UnityEngine;

public class Stump : MonoBehaviour
{

	public Animator[] stumps;

	public void play_Stump_Fall_Animation()
	{
		for( int i = 0; i < stumps.Length; i++ )
        {
			stumps[i].SetInteger("fallStatus", 1);
		}
	}

	public void resetStumps()
    {
		for( int i = 0; i < stumps.Length; i++ )
        {
			stumps[i].SetInteger("fallStatus", 0);
		}
	}
}
