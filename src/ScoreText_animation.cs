/*
 * Fires the "pop" trigger on the Animator matching a name: six, four, balls, runs or b1 to b6. An
 * unmatched name does nothing.
 */
using UnityEngine;

public class ScoreText_animation : MonoBehaviour
{

	/// <summary>
	/// Each assigned Animator needs a trigger parameter named pop.
	/// </summary>
	public Animator sixAnim, fourAnim, balls, runs,b1,b2,b3,b4,b5,b6;

	public void animateText(string textName)
	{
		switch( textName )
		{
			case "six":sixAnim.SetTrigger("pop"); break;
			case "four": fourAnim.SetTrigger("pop"); break;
			case "balls":balls.SetTrigger("pop"); break;
			case "runs":runs.SetTrigger("pop"); break;
			case "b1":b1.SetTrigger("pop"); break;
			case "b2":b2.SetTrigger("pop"); break;
			case "b3":b3.SetTrigger("pop"); break;
			case "b4":b4.SetTrigger("pop"); break;
			case "b5":b5.SetTrigger("pop"); break;
			case "b6":b6.SetTrigger("pop"); break;

		}
	}
}
