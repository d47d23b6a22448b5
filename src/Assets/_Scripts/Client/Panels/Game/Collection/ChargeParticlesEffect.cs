/*
 * Lays Number child objects evenly around a circle of Radius about Center. A coroutine then pulls
 * them straight inward at Speed units per second until LifeTime has passed, and calls
 * completeAction after that.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Veltafen
{
    // a ring of particles drawn in to the charged collection's icon; drawing is the engine's, here only their places
    public class ChargeParticlesEffect : MonoBehaviour, IEffect<ChargeParticlesEffect.InitData>
    {
        public class InitData
        {
            public float Radius { get; set; }
            public int Number { get; set; }
            public float Speed { get; set; }
            public float LifeTime { get; set; }
            public Color Color { get; set; }
            public Vector3 Center { get; set; }
            public float Size { get; set; }
        }

        private InitData data;

        private List<Transform> particles = new List<Transform>();
        private List<Vector3> directions = new List<Vector3>();

        /// <summary>
        /// Init must run before Emit, which reads data.
        /// </summary>
        public void Init(InitData data)
        {
            this.data = data;
        }

        public void Emit()
        {
            Emit(null);
        }

        public void Emit(Action completeAction)
        {
            // Moving this object to Center centres the ring, since particles use local positions.
            transform.position = data.Center;
            for (int i = 0; i < data.Number; i++)
            {
                // For example, Number 4 gives angles 0, π/2, π and 3π/2: right, up, left and down
                // in the XY plane. Number 0 or less creates no particles.
                float angle = 2 * Mathf.PI * i / data.Number;
                GameObject p = new GameObject("Particle");
                p.transform.parent = transform;
                p.transform.localScale = Vector3.one * data.Size;
                Vector3 direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0);
                p.transform.localPosition = direction * data.Radius;
                particles.Add(p.transform);
                directions.Add(direction);
            }
            StartCoroutine(CorEmit(completeAction));
        }

        private IEnumerator CorEmit(Action completeAction)
        {
            float time = 0f;
            // Time is checked before each step, so the last frame may pass LifeTime. With LifeTime
            // 0 or less, the loop never runs, the ring stays at full radius, and completeAction
            // runs at once.
            while (time < data.LifeTime)
            {
                time += Time.deltaTime;
                // The radius shrinks linearly and stops at 0. With Radius 2 and Speed 4, particles
                // reach the centre at 0.5 s and stay there until LifeTime.
                float radius = Mathf.Max(0f, data.Radius - data.Speed * time);
                for (int i = 0; i < particles.Count; i++)
                {
                    particles[i].localPosition = directions[i] * radius;
                }
                yield return null;
            }

            if (completeAction != null)
            {
                completeAction();
            }
        }
    }
}
