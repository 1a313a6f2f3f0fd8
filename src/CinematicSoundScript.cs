/*
 * Plays whatDoWeDoNowSound once through audiosrc 3.037 seconds after Start, as a one-shot that
 * leaves the source's assigned clip unchanged.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CinematicSoundScript : MonoBehaviour
{
	public AudioClip whatDoWeDoNowSound;
	public AudioSource audiosrc;

	public CinematicSoundScript()
	{
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(3.037f);
		audiosrc.PlayOneShot(whatDoWeDoNowSound);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
