using UnityEngine;
using System.Collections;

public class JumpPercentAnimatable : MonoBehaviour 
{
	private IEnumerator CorAnimate(
		float yOffset, float fullTime, 
		float[] offsetPercents, float[] timePercents,
		System.Action completeAction,
		bool destroySelf)
	{
		Keyframe[] xframes = new Keyframe[offsetPercents.Length];
		Keyframe[] yframes = new Keyframe[offsetPercents.Length];		
		Keyframe[] zframes = new Keyframe[offsetPercents.Length];
		
		for(int i = 0; i < xframes.Length; ++i)
		{
			xframes[i] = new Keyframe(fullTime * (timePercents[i] / 100f), this.transform.localPosition.x);							
			yframes[i] = new Keyframe(fullTime * (timePercents[i] / 100f), this.transform.localPosition.y + yOffset * (offsetPercents[i] / 100f));
			zframes[i] = new Keyframe(fullTime * (timePercents[i] / 100f), this.transform.localPosition.z);
		}
		
		
		AnimationCurve xcurve = new AnimationCurve(xframes);				
		AnimationCurve ycurve = new AnimationCurve(yframes);
		AnimationCurve zcurve = new AnimationCurve(zframes);
	
		if(!GetComponent<Animation>())
		{
			gameObject.AddComponent<Animation>();
		}
		
		AnimationClip clip = new AnimationClip();
		clip.legacy = true;
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xcurve);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", ycurve);
		clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zcurve);
		
		GetComponent<Animation>().AddClip(clip, "JumpPercentAnimatable");
		GetComponent<Animation>().Play("JumpPercentAnimatable");
		
		yield return new WaitForSeconds(fullTime);
		
		if(completeAction != null)
		{
			completeAction();
		}		
		
		if(destroySelf)
		{
			GameObject.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Animates game object as a vertical jump
	/// </summary>
	/// <param name='yOffset'>
	/// full jump height (vertical offset)
	/// </param>
	/// <param name='fullTime'>
	/// animation time.
	/// </param>
	/// <param name='offsetPercents'>
	/// offset Percents for yOffset.
	/// </param>
	/// <param name='timePercents'>
	/// time percents for fullTime.
	/// </param>
	/// <param name='completeAction'>
	/// action to call when animation is complete
	/// </param>
	/// <param name='destroySelf'>
	/// if true - destroy this gameObject when animation is complete
	/// </param>
	public void Animate(float yOffset, float fullTime, float[] offsetPercents, float[] timePercents, 
		System.Action completeAction, bool destroySelf)
	{
		StartCoroutine(CorAnimate(yOffset, fullTime, offsetPercents, timePercents, completeAction, destroySelf));
	}
}
