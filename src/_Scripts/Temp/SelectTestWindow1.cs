using UnityEngine;
using Veltafen;

[AddComponentMenu("Test/Select Test Window")]
public class SelectTestWindow1 : Singleton<SelectTestWindow1>
{
	
}
