/*
 * Keeps one StockManager alive across scene loads: the first Awake persists it, and later copies
 * destroy themselves.
 */
using UnityEngine;

namespace Veltafen {
	[AddComponentMenu ( "Game/Stock Manager")]
	public class StockManager : Singleton <StockManager> {
		
		static bool started = false;

		void Awake (){
			if (!started) {
				started = true;
				
				DontDestroyOnLoad (gameObject);
				
			} else {
				Destroy (gameObject);
				return;
			}
		}
	}
}
