/*
 * Spawns the circles-effect prefab at data.Center on the named layer, then runs Init before Emit,
 * the order Emit needs because it reads the stored data.
 */
using UnityEngine;
using Veltafen;

// makes a circles effect on the named layer
public class CirclesEffectManager {

	public GameObject Emit(string layerName, CirclesEffect.InitData data){
		GameObject effect = (GameObject)Object.Instantiate(PrefabsHolder.GetCirclesEffectPrefab(), data.Center, Quaternion.identity);
		effect.layer = LayerMask.NameToLayer(layerName);
		effect.GetComponent<CirclesEffect>().Init(data);
		effect.GetComponent<CirclesEffect>().Emit();
		return effect;
	}
}
