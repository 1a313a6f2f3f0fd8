/*
 * Moves a cloud by moveDir units per second and wraps its local z between -1000 and 1000.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveCloud : MonoBehaviour
{
	public Vector3 moveDir;
	public float random;
	public Vector3 moveSpeed;

	public MoveCloud()
	{
	}

	public virtual void Start()
	{
		// A random 0-to-random boost to z speed is added once, so clouds drift at different rates.
		moveDir.z += UnityEngine.Random.Range(0f, random);
	}

	public virtual void Update()
	{
		transform.Translate(moveDir * Time.deltaTime);
		// Passing -1000 jumps to 1000 and the reverse, so z of -1000.5 becomes 1000.
		if (!(transform.localPosition.z >= -1000))
		{
			Vector3 position = transform.localPosition;
			position.z = 1000;
			transform.localPosition = position;
		}
		if (!(transform.localPosition.z <= 1000))
		{
			Vector3 position = transform.localPosition;
			position.z = -1000;
			transform.localPosition = position;
		}
	}

	public virtual void Main()
	{
	}
}
