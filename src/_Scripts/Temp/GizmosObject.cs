/*
 * In the editor, draws a blue sphere of radius 10 at the transform's localPosition.
 */
using System;
using UnityEngine;

[AddComponentMenu ("Gizmos/Gizmos Object")]
public class GizmosObject : MonoBehaviour
{
	void OnDrawGizmos()
	{
	  Gizmos.color = Color.blue;
	  Gizmos.DrawSphere(transform.localPosition, 10.0f);
	}
}
