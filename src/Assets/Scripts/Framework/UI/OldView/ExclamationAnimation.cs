/*
 * Makes the object pulse while it is enabled. OnEnable builds a legacy scale clip at runtime and
 * plays it on a loop, and OnDisable stops the clip and restores unit scale.
 */
using UnityEngine;

[AddComponentMenu("Quests/Exclamation Animation")]
public class ExclamationAnimation : MonoBehaviour {

  private void OnEnable() {
    Animate( 2.0f );
  }
  
  
  private void OnDisable() {
    if ( GetComponent<Animation>() ) {
      GetComponent<Animation>().Stop();
    }
    
    // Stopping can leave the scale mid-pulse, for example 1.5 on x and y, so it is reset here.
    transform.localScale = Vector3.one;
  }
  
  
  private void  Animate( float time ) {
    if ( !GetComponent<Animation>() ) {
      gameObject.AddComponent<Animation>();
    }
    
    // A clip left from an earlier enable is removed, so the newly built clip is the only one under
    // this name.
    AnimationClip clip = GetComponent<Animation>().GetClip("ExclamationAnimation");
    if ( clip ) { 
      GetComponent<Animation>().RemoveClip( clip );
    }
    
    // Create key frames
    var keyframes = new[] {
       new Keyframe( 0.0f, 1.0f  ), 
       new Keyframe( 0.5f*time, 1.5f  ),
       new Keyframe( time, 1.0f  )
    };
    
    // With time 2, x and y grow from 1 to 1.5 at 1 second and return to 1 at 2 seconds.
    var keyframes1 = new[] {
       new Keyframe( 0, 1  ), 
       new Keyframe( 0.5f*time, 1.5f  ),
       new Keyframe( time, 1  )
    };
    
    // The z curve stays at 1 for the whole clip, so the object never scales in depth.
    var keyframes2 = new[] {
       new Keyframe( 0, 1  ), 
       new Keyframe( 0.5f*time, 1  ),
       new Keyframe( time, 1  )
    };
    
    // Create animation curve
    AnimationCurve curveX = new AnimationCurve(keyframes);
    AnimationCurve curveY = new AnimationCurve(keyframes1);
    AnimationCurve curveZ = new AnimationCurve(keyframes2);
    
    // Create animation clip
    clip = new AnimationClip();
    // The clip is played by the legacy Animation component and its curves are set at runtime with
    // SetCurve, so it must be marked legacy.
    clip.legacy = true;
    clip.SetCurve( string.Empty, typeof( Transform ), "localScale.x", curveX );
    clip.SetCurve( string.Empty, typeof( Transform ), "localScale.y", curveY );
    clip.SetCurve( string.Empty, typeof( Transform ), "localScale.z", curveZ );
    // PingPong keeps the pulse playing back and forth until OnDisable stops it.
    clip.wrapMode = WrapMode.PingPong;
    
    // Animate
    GetComponent<Animation>().AddClip( clip, "ExclamationAnimation" );
    GetComponent<Animation>().wrapMode = WrapMode.PingPong;
    GetComponent<Animation>().Play( "ExclamationAnimation" );
  }
}
