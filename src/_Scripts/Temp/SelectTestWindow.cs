/*
 * Declares an empty Singleton-derived component, listed under Test in the Add Component menu.
 */
using UnityEngine;
using Veltafen;

[AddComponentMenu("Test/Select Test Window")]
public class SelectTestWindow : Singleton<SelectTestWindow>
{
	
}
