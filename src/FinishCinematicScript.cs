/*
 * Runs the ending from Start. yazi1 shows for five seconds, then image1 and yazi2 replace image,
 * then image2 and yazi3 replace image1, each for five seconds. creditsImg then stays for ten
 * seconds before the application quits.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FinishCinematicScript : MonoBehaviour
{
	public GameObject image;
	public GameObject image1;
	public GameObject image2;
	public GameObject creditsImg;
	public GameObject yazi1;
	public GameObject yazi2;
	public GameObject yazi3;

	public FinishCinematicScript()
	{
	}

	public virtual IEnumerator Start()
	{
		yazi1.SetActive(true);
		yield return new WaitForSeconds(5f);
		yazi1.SetActive(false);
		image.SetActive(false);
		image1.SetActive(true);
		yazi2.SetActive(true);
		yield return new WaitForSeconds(5f);
		image1.SetActive(false);
		yazi2.SetActive(false);
		image2.SetActive(true);
		yazi3.SetActive(true);
		yield return new WaitForSeconds(5f);
		creditsImg.SetActive(true);
		yield return new WaitForSeconds(10f);
		// Application.Quit is ignored in the Unity editor, where the scene stays on the credits.
		Application.Quit();
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
