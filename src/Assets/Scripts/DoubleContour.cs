/*
 * Runs two contour effects around a parent rectangle, one starting upper-left and one lower-right.
 * Emit clears any running pair through StopEmit first, so repeated calls replace the pair rather
 * than stacking it.
 */
using UnityEngine;
using Veltafen;

// two contour particles running round a button from opposite corners (a HUD button that wants a look)
public class DoubleContour : MonoBehaviour {

	GameObject first;
	GameObject second;

	public void Emit(Transform parent, float width, float height, float period, float duration){
		StopEmit();
		first = CreateContour(parent, width, height, period, duration, ContourEffect.StartPosition.UpperLeft);
		second = CreateContour(parent, width, height, period, duration, ContourEffect.StartPosition.LowerRight);
	}

	public void StopEmit(){
		// Unity objects test false once destroyed, so a contour already gone is skipped.
		if (first) {
			Destroy(first);
		}
		if (second) {
			Destroy(second);
		}
		first = null;
		second = null;
	}

	GameObject CreateContour(Transform parent, float width, float height, float period, float duration, ContourEffect.StartPosition start){
		GameObject contour = (GameObject)Instantiate(PrefabsHolder.GetContourParticles());
		ContourEffect effect = contour.GetComponent<ContourEffect>();
		// The prefab may lack the component; it is added here so Init and Emit always have one.
		if (!effect) {
			effect = contour.AddComponent<ContourEffect>();
		}
		effect.Init(new ContourEffect.ContourInitData(){
			Parent = parent,
			Size = new Size(){ Width = width, Height = height },
			Duration = duration,
			StartPosition = start,
			Period = period
		});
		effect.Emit();
		return contour;
	}
}
