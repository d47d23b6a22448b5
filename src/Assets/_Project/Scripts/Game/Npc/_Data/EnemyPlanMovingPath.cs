/*
 * Inspector-editable waypoint loop for one room, looked up by roomId.
 */
using UnityEngine;

namespace Veltafen
{
    [System.Serializable]
    public class EnemyPlanMovingPath
    {
        public int roomId;
        public Vector3[] positions;
    }
}
