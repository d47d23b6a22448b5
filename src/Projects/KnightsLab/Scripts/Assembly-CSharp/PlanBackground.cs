/*
 * Scene singleton that patient icons and their footsteps are parented under on the plan view.
 */
using UnityEngine;

[AddComponentMenu("Game/Objects/Plan Background")]
public class PlanBackground : Singleton<PlanBackground> {

}
