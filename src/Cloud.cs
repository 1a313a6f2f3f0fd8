/*
 * Scatters amount copies of the cloud prefab around this object, within plus or minus dist on x
 * and z and plus or minus hightRandom on y. Each copy is parented here and tracked in clouds, so
 * DeleteClouds can destroy them later.
 */
using System;
using UnityEngine;

[Serializable]
public class Cloud : MonoBehaviour
{
	public Transform cloud;
	public float dist;
	public int amount;
	public float hightRandom;
	[SerializeField]
	[HideInInspector]
	private GameObject[] clouds;
	public Cloud()
	{
		hightRandom = 100f;
		clouds = new GameObject[0];
	}

	public virtual void New()
	{
		DeleteClouds();
		clouds = new GameObject[amount];
		for (int i = 0; i < clouds.Length; i++)
		{
			Transform newCloud = Instantiate(cloud, transform.position + new Vector3(UnityEngine.Random.Range(-dist, dist), UnityEngine.Random.Range(-hightRandom, hightRandom), UnityEngine.Random.Range(-dist, dist)), transform.rotation);
			newCloud.parent = transform;
			clouds[i] = newCloud.gameObject;
		}
	}

	public virtual void DeleteClouds()
	{
		// New relies on this clearing earlier clouds first.
		for (int i = 0; i < clouds.Length; i++)
		{
			// DestroyImmediate removes each object at once instead of at the end of the frame.
			DestroyImmediate(clouds[i]);
		}
		clouds = new GameObject[0];
	}

	public virtual void Main()
	{
	}
}
