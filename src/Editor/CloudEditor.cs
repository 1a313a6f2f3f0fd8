/*
 * Draws the default Cloud inspector, then adds two buttons that call the inspected Cloud's New or
 * DeleteClouds when clicked.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor (typeof(Cloud))]
public class CloudEditor : Editor
{
	public override void OnInspectorGUI ()
	{
		Cloud cloud = target as Cloud;
		base.OnInspectorGUI ();

		if (GUILayout.Button ("New Cloud Field")) {
			cloud.New ();
		}
		if (GUILayout.Button ("Delete Cloud Field")) {
			cloud.DeleteClouds ();
		}
	}
}
