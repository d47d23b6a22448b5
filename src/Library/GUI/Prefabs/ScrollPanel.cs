/*
 * Stacks child objects in a vertical column spaced by interval and scrolls them when a Scrollbar
 * moves. OnScroll stores the target in delta and picks a direction. Update then moves every child
 * at speed per second, advancing currentValue by that step as a fraction of diapazon, the column
 * height. Within one frame's step of the target, it snaps the children into place.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace ZenvaRo
{
    public class ScrollPanel : MonoBehaviour
    {
        public Scrollbar scrollbar;
        public float interval;
        public float speed;
        public Vector3 dir;
        public float currentValue;
        public float delta;
        public float diapazon;
        private bool isScroll = false;

        public List<GameObject> listScrollOView = new List<GameObject>();

        private void Start()
        {
            scrollbar.value = 0;
            scrollbar.numberOfSteps = listScrollOView.Count;
        }

        /// <summary>
        /// Adding here and removing in OnDisable keeps the listener from being registered twice
        /// across enable cycles.
        /// </summary>
        private void OnEnable()
        {
            scrollbar.onValueChanged.AddListener(OnScroll);
        }

        private void OnDisable()
        {
            scrollbar.onValueChanged.RemoveListener(OnScroll);
        }

        private void OnScroll(float value)
        {
            if (currentValue == value)
                return;
            // A value below the current progress moves children down, and a higher one moves them
            // up.
            if (currentValue > value)
                dir = Vector3.down;
            else
                dir = Vector3.up;
            delta = value;
            isScroll = true;
        }

        public void SetElements(List<GameObject> elements)
        {
            // Old children missing from the new list are destroyed, while reused ones survive and
            // are laid out again.
            foreach (var old in listScrollOView)
            {
                if (old != null && !elements.Contains(old))
                    Destroy(old);
            }
            listScrollOView = new List<GameObject>();
            scrollbar.numberOfSteps = 0;
            foreach (var i in elements)
            {
                AddElementScroll(i);
            }
            currentValue = 0;
            OnScroll(0);
        }

        private void AddElementScroll(GameObject element)
        {
            element.transform.parent = gameObject.transform;
            // The position is set before adding, so element k sits at -k*interval; with interval
            // 50 the third element lands at y -100 and diapazon becomes 150.
            element.transform.localPosition = new Vector3(0, -listScrollOView.Count * interval, 0);
            listScrollOView.Add(element);
            diapazon = interval * listScrollOView.Count;
            scrollbar.numberOfSteps++;
        }

        private void RemoveElementScroll(int id)
        {

        }

        public void Refresh()
        {
        }

        void Update()
        {
            if (isScroll)
            {
                // The remaining gap is compared with one frame's progress in scrollbar units, so
                // the last partial step becomes a snap.
                if (Mathf.Abs(delta - currentValue) < Time.deltaTime * speed / diapazon)
                {
                    for (int i = 0; i < listScrollOView.Count; i++)
                    {
                        // With 3 children, delta 0.5 and interval 100, the children land at y 100,
                        // 0 and -100.
                        listScrollOView[i].transform.localPosition = new Vector3(0, ((listScrollOView.Count - 1) * delta - i) * interval, 0);
                    }
                    isScroll = false;
                }
                else
                {
                    foreach (var i in listScrollOView)
                    {
                        i.transform.Translate(dir * Time.deltaTime * speed);
                    }
                    currentValue += dir.y * Time.deltaTime * (speed / diapazon);
                }
            }
        }

    }
}
