/*
 * Exposes the current scene's numeric id, which is -5 unless another value is assigned.
 */
using UnityEngine;

[AddComponentMenu("Scenes/Scene Manager")]
public class SceneManager : Singleton<SceneManager> {
  public int sceneId = -5;

  public int GetSceneId() {
    return sceneId;
  }
}
