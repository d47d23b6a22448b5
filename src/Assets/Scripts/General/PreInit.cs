/*
 * Runs once at startup: it initializes saves, loads the localization and game resources, and then
 * switches to the loader scene.
 */
using Veltafen.DataResources;

using UnityEngine;

namespace Veltafen
{
	public class PreInit : MonoBehaviour
	{
		private void Start()
		{
			SaveManager.Init();
			Localization.LoadResources();
			Res.LoadResources();
			Application.LoadLevel( "LoaderScene" );
		}
	}
}
