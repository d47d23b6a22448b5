/*
 * Places rings of particles that spread from a center one after another. Init stores the settings;
 * Emit must follow it because both Emit and Update read them. Emit moves the object to Center and
 * starts a coroutine that adds one ring every DelayBetweenCircles seconds. Update ages each
 * particle, pushes it outward along its fixed direction, and destroys it once its age reaches
 * ParticleEnergy. The ring emitter and Update share the particles list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// rings of particles that spread from a center one after another (the dynamite's blast); drawing is the engine's, here only their places
public class CirclesEffect : MonoBehaviour, IEffect<CirclesEffect.InitData> {

	public class InitData {
		public float MinRadius {get;set;}
		public int NumberParticles {get;set;}
		public int NumberCircles {get;set;}
		public float DelayBetweenCircles {get;set;}
		public Vector3 Center {get;set;}
		public float ParticleSize {get;set;}
		public float ParticleEnergy {get;set;}
		public Color ParticleColor {get;set;}
		public float Speed {get;set;}
	}

	class Particle {
		public Transform Transform;
		public Vector3 Direction;
		public float Age;
	}

	InitData data;

	List<Particle> particles = new List<Particle>();

	public void Init(InitData data){
		this.data = data;
	}

	public void Emit(){
		transform.position = data.Center;
		StartCoroutine(CorEmit());
	}

	IEnumerator CorEmit(){
		for (int i = 0; i < data.NumberCircles; i++) {
			EmitCircle();
			yield return new WaitForSeconds(data.DelayBetweenCircles);
		}
		// The last ring gets a full lifetime before the object and any children left are
		// destroyed. For example, 3 rings with a 0.2 s delay and energy 1 end at 0.6 + 1 = 1.6 s.
		yield return new WaitForSeconds(data.ParticleEnergy);
		Destroy(gameObject);
	}

	void EmitCircle(){
		for (int i = 0; i < data.NumberParticles; i++) {
			// Particles are spaced evenly around the circle. With 4 particles the angles are 0,
			// π/2, π and 3π/2; with 0 particles the loop body never runs.
			float angle = 2 * Mathf.PI * i / data.NumberParticles;
			GameObject p = new GameObject("Particle");
			// Each particle takes the effect's layer and becomes a child of it, so local positions
			// follow the effect's transform.
			p.layer = gameObject.layer;
			p.transform.parent = transform;
			p.transform.localScale = Vector3.one * data.ParticleSize;
			Particle particle = new Particle { Transform = p.transform, Direction = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) };
			particle.Transform.localPosition = particle.Direction * data.MinRadius;
			particles.Add(particle);
		}
	}

	void Update(){
		// Iterating backwards lets RemoveAt drop a particle without skipping the next one.
		for (int i = particles.Count - 1; i >= 0; i--) {
			Particle p = particles[i];
			p.Age += Time.deltaTime;
			if (p.Age >= data.ParticleEnergy) {
				Destroy(p.Transform.gameObject);
				particles.RemoveAt(i);
			} else {
				// Distance grows linearly with age. With MinRadius 1, Speed 2 and Age 0.5, the
				// particle sits 2 units out in the XY plane.
				p.Transform.localPosition = p.Direction * (data.MinRadius + data.Speed * p.Age);
			}
		}
	}
}
