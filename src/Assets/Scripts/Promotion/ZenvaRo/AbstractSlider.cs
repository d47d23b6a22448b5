/*
 * Arranges slider items on an arc around one central item and steps the arc by one item.
 * startStepAnimation starts a pause; Update then shifts every item a fraction of a step over
 * timeMoving and finally advances central, wrapping round the list. placeItems computes each
 * item's signed distance from the center, hides items beyond half the visible count, and leaves
 * the placement itself to the subclass's placeItem.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MIVIZA.ZenvaRo
{
    public enum DIRECTION
    {
        LEFT,
        RIGHT
    }

    /// <summary>
    /// Карусель баннеров по дуге. StateSliding: 0 - стоит после шага влево, 1 - пауза, 2 - движение влево,
    /// 3 - движение вправо, 4 - пауза, 5 - стоит после шага вправо
    /// </summary>
    public abstract class AbstractSlider : MonoBehaviour
    {
        protected List<GameObject> items = new List<GameObject>();
        protected int visibleElements;
        protected float radius;
        protected float stepAngle;

        private int central;
        private float shift;
        private int direction;
        private float timePause;
        private float timeMoving;
        private float currentTime;

        public int StateSliding { get; private set; }

        public GameObject CentralBanner
        {
            get { return items[central]; }
        }

        public void addSliderItem(GameObject item)
        {
            item.transform.SetParent(transform);
            items.Add(item);
        }

        public void Init(int visibleElements, float radius, float diapazon)
        {
            this.visibleElements = visibleElements;
            this.radius = radius;
            // Degrees per step, since placeItems converts to radians. For example, diapazon 90
            // with 3 visible items gives 30 degrees.
            stepAngle = diapazon / visibleElements;
            central = 0;
            StateSliding = 0;
            placeItems();
        }

        public void startStepAnimation(DIRECTION dir, float timePause, float timeMoving)
        {
            // A step is accepted only while resting (state 0 or 5); calls made mid-step are
            // ignored.
            if (StateSliding != 0 && StateSliding != 5) return;

            this.timePause = timePause;
            this.timeMoving = timeMoving;
            // LEFT moves central up by one, RIGHT moves it down by one.
            direction = (dir == DIRECTION.LEFT) ? 1 : -1;
            currentTime = 0;
            StateSliding = (dir == DIRECTION.LEFT) ? 1 : 4;
        }

        private void Update()
        {
            // While resting nothing is recomputed, so items keep their last placement.
            if (StateSliding == 0 || StateSliding == 5) return;

            currentTime += Time.deltaTime;
            if (StateSliding == 1 || StateSliding == 4)
            {
                if (currentTime >= timePause)
                {
                    currentTime = 0;
                    StateSliding = (StateSliding == 1) ? 2 : 3;
                }
                return;
            }

            if (currentTime >= timeMoving)
            {
                // Adding items.Count before the modulo keeps the index non-negative: with 5 items,
                // central 0 and direction -1 gives (0 - 1 + 5) % 5 = 4.
                central = (central + direction + items.Count) % items.Count;
                shift = 0;
                // A left step rests in state 0 and a right step in 5, both of which accept the
                // next step.
                StateSliding = (StateSliding == 2) ? 0 : 5;
            }
            else
            {
                // The fraction of the step done so far: at half of timeMoving, shift is 0.5 times
                // direction.
                shift = direction * currentTime / timeMoving;
            }
            placeItems();
        }

        private void placeItems()
        {
            for (int i = 0; i < items.Count; i++)
            {
                float step = i - central - shift;
                // Wrapping keeps each step within half the list on either side, so the list acts
                // as a ring. With 6 items and central 0, item 5 has step 5 > 3 and becomes -1.
                if (step > items.Count / 2f) step -= items.Count;
                if (step < -items.Count / 2f) step += items.Count;

                // With 3 visible items, those within 1.5 steps of the center stay active: the
                // center and one neighbour on each side.
                items[i].SetActive(Mathf.Abs(step) <= visibleElements / 2f);
                placeItem(items[i], step * stepAngle * Mathf.PI / 180f);
            }
        }

        // Ставит баннер на дугу под углом angle (радианы) от центра
        protected abstract void placeItem(GameObject item, float angle);
    }
}
