/*
 * Runs a timed sequence from Start: birinciYazi shows for five seconds, then ikinciYazi for five,
 * then the optional ucuncuYazi, before pressEnter is enabled. Update hides this object once Return
 * is held while pressEnter is active.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CinematicController : MonoBehaviour
{
	public GameObject birinciYazi;
	public GameObject ikinciYazi;
	public GameObject ucuncuYazi;
	public GameObject pressEnter;

	public CinematicController()
	{
	}

	public virtual IEnumerator Start()
	{
		birinciYazi.SetActive(true);
		yield return new WaitForSeconds(5f);
		birinciYazi.SetActive(false);
		ikinciYazi.SetActive(true);
		yield return new WaitForSeconds(5f);
		ikinciYazi.SetActive(false);
		// If ucuncuYazi is unassigned, pressEnter appears after one second instead of five.
		if (ucuncuYazi != null)
		{
			ucuncuYazi.SetActive(true);
			yield return new WaitForSeconds(5f);
			pressEnter.SetActive(true);
			yield break;
		}
		yield return new WaitForSeconds(1f);
		pressEnter.SetActive(true);
	}

	public virtual void Update()
	{
		// The activeSelf check makes Return do nothing until the sequence has finished.
		if (Input.GetKey(KeyCode.Return) && pressEnter.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	public virtual void Main()
	{
	}
}
