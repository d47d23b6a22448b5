/*
 * Drives registered listeners from the frame loop. Update adds each frame's time, and every whole
 * second that has passed calls each listener's seconds tick, with a minutes tick after every
 * sixtieth second.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen
{
    // ticks its listeners once a second and once a minute (the bank timers)
    public class TimerController : Singleton<TimerController>
    {
        private List<ITimerListener> listeners = new List<ITimerListener>();

        private float secondTimer = 0f;
        private int seconds = 0;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        public void AddListener(ITimerListener listener)
        {
            // A listener already in the list is not added twice, so it gets one tick per second.
            if (!listeners.Contains(listener))
            {
                listeners.Add(listener);
            }
        }

        public void RemoveListener(ITimerListener listener)
        {
            listeners.Remove(listener);
        }

        void Update()
        {
            secondTimer += Time.deltaTime;
            // This is a loop, not an if: a 2.5-second frame gives two ticks and carries 0.5 over
            // to the next frame.
            while (secondTimer >= 1f)
            {
                secondTimer -= 1f;
                seconds++;

                // Iterates over a copy, so a listener can add or remove listeners during its own
                // tick.
                foreach (ITimerListener listener in listeners.ToArray())
                {
                    listener.UpdateTimerSeconds();
                }

                // Minutes count from this object's first second: ticks fire at seconds 60, 120 and
                // so on.
                if (seconds % 60 == 0)
                {
                    foreach (ITimerListener listener in listeners.ToArray())
                    {
                        listener.UpdateTimerMinutes();
                    }
                }
            }
        }
    }
}
