/*
 * Plays every particle system in fire together and plays fireSound on sound_, replacing its clip.
 */
using UnityEngine;

public class FireWorksNew : MonoBehaviour
{

	public ParticleSystem[] fire;
	public AudioSource sound_;
	public AudioClip fireSound;
	public void emmitFireWorks()
	{
		for( int i = 0; i < fire.Length; i++ )
		{

			fire[i].Play();

		}
		sound_.clip=fireSound;
		sound_.Play();

	}
}
