/*
 * Plays the Animation of every listed character, either all at once with Cheer() or one after
 * another with Cheer(delay), where a coroutine waits delay seconds after each Play. The static
 * instance is whichever object ran Awake last.
 */
using System.Collections;
using UnityEngine;

public class CheerController : MonoBehaviour
{
	[SerializeField]
	private Animation[] characters = new Animation[0];

	public static CheerController instance
	{
		get;
		private set;
	}
	
	private void Awake()
	{
		instance = this;
	}

	private void OnDestroy()
	{
		if (Equals(instance))
		{
			instance = null;
		}
	}

	public void Cheer()
	{
		for ( int i = 0; i < characters.Length; i++ )
		{
			characters[i].Play();
		}
	}

	public void Cheer(float delay)
	{
		StartCoroutine(DoCheer(delay));	
	}

	private IEnumerator DoCheer(float delay)
	{
		for ( int i = 0; i < characters.Length; i++ )
		{
			characters[i].Play();
			yield return new WaitForSeconds(delay);
		}
	}
}
