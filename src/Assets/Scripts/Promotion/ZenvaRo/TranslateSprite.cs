/*
 * Moves an object in world space along a straight line at a constant rate, reaching a set point
 * within a set time. setAnimation starts a move, and each Update advances it.
 */
using UnityEngine;

namespace MIVIZA.ZenvaRo
{
    /// <summary>
    /// Плавно переносит объект в точку за заданное время
    /// </summary>
    public class TranslateSprite : MonoBehaviour
    {
        protected bool isMoving;
        protected Vector3 startPosition;
        protected Vector3 targetPosition;
        protected float time;
        protected float currentTime;

        /// <summary>
        /// The move starts from wherever the object is now, so a call during a move restarts from
        /// that spot with the full time.
        /// </summary>
        public void setAnimation(float time, Vector3 position)
        {
            startPosition = transform.position;
            targetPosition = position;
            this.time = time;
            currentTime = 0;
            isMoving = true;
        }

        protected virtual void Update()
        {
            if (!isMoving) return;

            currentTime += Time.deltaTime;
            // If time is 0 or less, the first Update snaps straight to the target. Otherwise, with
            // time 2 and 1 s elapsed, Lerp gets 0.5 and puts the object halfway.
            if (currentTime >= time)
            {
                transform.position = targetPosition;
                isMoving = false;
            }
            else
            {
                transform.position = Vector3.Lerp(startPosition, targetPosition, currentTime / time);
            }
        }
    }
}
