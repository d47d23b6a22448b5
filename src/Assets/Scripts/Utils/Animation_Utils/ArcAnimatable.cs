/*
 * Moves the object along an arc from start to end. It builds a legacy animation clip from three
 * keyframed position curves, plays it on an Animation component, and calls the completion action
 * once the given time has passed. Each call replaces the previous "ArcAnimatable" clip. The
 * parameterless Animate runs a one-second move from and to the origin.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Animation/Arc Animatable")]
public class ArcAnimatable : MonoBehaviour, IAnimatable, ITemplateAnimatable<Vector3>
{
    #region ITemplateAnimatable implementation

    public void Animate(Vector3 start, Vector3 end, float time, System.Action completeAction)
    {
        StartCoroutine(CorAnimate(start, end, time, completeAction));        
    }

    #endregion

    #region IAnimatable implementation

    public void Animate()
    {
        Animate(Vector3.zero, Vector3.zero, 1, null);
    }

    #endregion

    private IEnumerator CorAnimate(Vector3 start, Vector3 end, float time, System.Action completeAction)
    {
        // Adds the Animation component on first use, so every later GetComponent call finds one.
        if (!GetComponent<Animation>())
        {
            gameObject.AddComponent<Animation>();
        }

        // Removing any clip with the same name first keeps repeated calls from colliding on the
        // clip name.
        AnimationClip oldClip = GetComponent<Animation>().GetClip("ArcAnimatable");

        if (oldClip)
        {
            GetComponent<Animation>().RemoveClip(oldClip);
        }

        // x and z pass through their midpoints at half time, so only y bends the path.
        Keyframe[] xframes = 
        {
            new Keyframe(0, start.x),
            new Keyframe(0.5f * time, (start.x + end.x) * 0.5f),
            new Keyframe(time, end.x)			
        };

        // At half time y peaks at the higher end plus the height difference; for example, start.y
        // 0 and end.y 100 give 100 + 100 = 200. Equal heights give a flat y.
        Keyframe[] yframes = 
        {
            new Keyframe(0, start.y),
                new Keyframe(0.5f * time, Mathf.Max(start.y, end.y) + 1f * Mathf.Abs(start.y - end.y)),
            new Keyframe(time, end.y)			
        };

        Keyframe[] zframes = 
        {
            new Keyframe(0, start.z),
            new Keyframe(0.5f * time, (start.z + end.z) * 0.5f),
            new Keyframe(time, end.z)			
        };

        AnimationCurve xcurve = new AnimationCurve(xframes);
        AnimationCurve ycurve = new AnimationCurve(yframes);
        AnimationCurve zcurve = new AnimationCurve(zframes);

        AnimationClip clip = new AnimationClip();
        // Legacy must be set for the clip to play through the Animation component.
        clip.legacy = true;
        // The curves drive localPosition, so start and end are in the parent's space.
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", xcurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", ycurve);
        clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", zcurve);

        GetComponent<Animation>().AddClip(clip, "ArcAnimatable");
        GetComponent<Animation>().Play("ArcAnimatable");

        // The wait equals the clip length, so the action runs when the motion ends.
        yield return new WaitForSeconds(time);

        if (completeAction != null)
        {
            completeAction();
        }
    }	
}
