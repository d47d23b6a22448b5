/*
 * A tappable search item whose take sequence flies particles to its slot in SearchableList and
 * then removes the object. Activate must run first: it marks the item active, registers OnTouch
 * with the InputHandler, makes the name unique and adds any missing animation components. A touch
 * that raycasts to this name while no window is open and the item is active clears isActive. It
 * then starts particles, shrink, path movement and spin, and finally runs CorTake. CorExplode runs
 * a similar sequence with a circles effect. CorTake reports the element to SearchManager, frees
 * the attached particles and destroys the object; OnDestroy drops references and unloads both
 * particle prefabs.
 */
using Veltafen;
using UnityEngine;
using System;
using System.Collections;

namespace Veltafen {
    [AddComponentMenu("Search/Searchable Object")]
    public class SearchableObject : MonoBehaviour, ISearchable {
        public string elementId;
        /// <summary>
        /// OnTouch requires this flag, so clearing it when a take starts stops later touches from
        /// starting a second take.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Assigned only in Activate; OnTouch and CorExplode use it with no null check.
        /// </summary>
        private IPulseAnimatable pulseAnimatable;
        private GameObject soParticles;
        private TakeParticlesEmitter emitter;

        public bool IsActive () {
            return isActive;
        }
        
        public void Activate () {           
            isActive = true;            
            
            GetComponent<InputHandler>().RegisterAction(OnTouch);
            // Appending a GUID makes the name unique, so the raycast-name comparison in OnTouch
            // matches only this instance even when clones share a prefab name.
            name += Guid.NewGuid().ToString();
            // Reuses an existing PulseAnimatable or adds one; the other components are added so
            // the GetComponent calls in OnTouch find them.
            pulseAnimatable = GetComponent<PulseAnimatable>();
            if (!GetComponent<PulseAnimatable>()) {
                pulseAnimatable = gameObject.AddComponent<PulseAnimatable>();          
            }   
            if (!GetComponent<Bezier2Animatable>()) {
                 gameObject.AddComponent<Bezier2Animatable>();
            }
            if (!GetComponent<RotationBySpeedAnimatable>()) {
                 gameObject.AddComponent<RotationBySpeedAnimatable>();
            }
            if (!GetComponent<SOPathObject>()) {
                 gameObject.AddComponent<SOPathObject>();
            } 
        }

        /// <summary>
        /// Spawns the take-particle prefab at Start and translates it to End over Time seconds,
        /// then stops emission and destroys it one second later.
        /// </summary>
        public class TakeParticlesEmitter : IEffect<TakeParticlesEmitter.InitData> {
            public GameObject particlesInstance;
            private TakeParticlesEmitter.InitData data;

            public TakeParticlesEmitter(Vector3 defaultLayerStartPoint, Vector3 defaultLayerEndPoint, float time) {
                Init (new TakeParticlesEmitter.InitData {Start = defaultLayerStartPoint, End = defaultLayerEndPoint, Time = time});
            }

            public void Init(TakeParticlesEmitter.InitData data) {
                this.data = data;
            }
            
            public void Emit () {
                // Kept in a public field so the completion delegate and OnDestroy can reach the
                // instance.
                particlesInstance = UnityEngine.Object.Instantiate(PrefabsHolder.GetTakeSearchableObjectParticlesPrefab(), data.Start, Quaternion.identity) as GameObject;	
                particlesInstance.gameObject.AddComponent<TranslateAnimatable>();
                particlesInstance.GetComponent<TranslateAnimatable>().Animate(
                    data.Start,
                    data.End,
                    data.Time,
                    delegate {
                        // Stopping emission before the delayed Destroy lets already emitted
                        // particles fade instead of vanishing at arrival.
                        particlesInstance.GetComponent<ParticleEmitter>().emit = false;
					    UnityEngine.Object.Destroy(particlesInstance, 1f);
				    }
                );
            }

            public class InitData {
                public Vector3 Start { get; set; }
                public Vector3 End { get; set; }
                public float Time { get; set; }
            }
        }

        void OnTouch (Vector2 position) {	
            if (SceneUtils.PinchCameraRaycastName(position) == name &&			
                !Game.GetWindowState().ExistWindows() &&
                IsActive()      
            ) {
                // On tutorial step "ms_104" the manual manager is notified and the take continues.
                if (Game.GetManualManager().GetCurrentStep() == "ms_104") {
                    Game.GetManualManager().click_on_search_object_when_ms_104();
                }
                // On "ms_106", if the magnifier has not been clicked, the touch is ignored and the
                // item stays active.
                if (Game.GetManualManager().GetCurrentStep() == "ms_106" &&
                    !Game.GetManualManager().IsMagnifierClicked()
                ) {
                    Debug.Log("before click on magnifier tool");
                    return;
                } 
                
                
                isActive = false;            
				ObjectUtils.DeleteToolLights();

                // move to 3d space layer for particles
                Vector3 defaultLayerStartPoint = SceneUtils.FromPinchPointToDefaultPoint(transform.position);
                // Start and end share z = -50, so a slot at (120, 300, 7) becomes (120, 300, -50)
                // and the flight stays in one plane.
                Vector3 targetDefaultLayerStartPoint = new Vector3(defaultLayerStartPoint.x, defaultLayerStartPoint.y, -50f);
                Vector3 searchableListPoint = Singleton<SearchableList>.GetSingleton().GetGlobalSlotPosition(elementId);
                Vector3 targetDefaultLayerEndPoint = new Vector3(searchableListPoint.x, searchableListPoint.y, -50f);

                emitter = new TakeParticlesEmitter(targetDefaultLayerStartPoint, targetDefaultLayerEndPoint, 0.8f);
                emitter.Emit();
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 20f); // to add effect that object is hiding under fog				
                // The particles become a child at the object's origin on the Pinch layer, so they
                // follow the object until CorTake detaches them.
                soParticles = UnityEngine.Object.Instantiate(PrefabsHolder.GetSOParticlesPrefab()) as GameObject;	
                soParticles.layer = LayerMask.NameToLayer("Pinch");					
                soParticles.transform.parent = transform;
                soParticles.transform.localPosition = Vector3.zero;
					
                // Shrinks to 70% over 0.5 s, e.g. scale (2, 2, 1) goes to (1.4, 1.4, 0.7).
                pulseAnimatable.Animate(transform.localScale, transform.localScale * 0.7f, 0.5f, delegate {
                });
                // CorTake destroys the object at 0.6 + 0.4 + 0.4 = 1.4 s, before this 1.6 s path
                // completes.
                GetComponent<SOPathObject>().Move(targetDefaultLayerStartPoint, targetDefaultLayerEndPoint, 1.6f);
                GetComponent<RotationBySpeedAnimatable>().Animate(new RotationBySpeedAnimatable.Data { AngleAcceleration = 200f, StartSpeed = 700f, Time = 0.9f });	

                // The SoundManager singleton may be absent, so the sound is optional.
                if (Singleton<SoundManager>.GetSingleton()) {
                    Singleton<SoundManager>.GetSingleton().PlayObjectHit();
                }
                StartCoroutine(CorTake(0.6f));
            }
        }

        /// <summary>
        /// Unlike OnTouch it checks nothing, grows the item to 150% and adds a four-circle burst
        /// before taking after the given delay.
        /// </summary>
        public IEnumerator CorExplode(float delay) {
            isActive = false;            

            // move to 3d space layer for particles									
            Vector3 xyStart = SceneUtils.FromPinchPointToDefaultPoint(transform.position);
            Vector3 xyzStart = new Vector3(xyStart.x, xyStart.y, -50f);
            Vector3 xyEnd = Singleton<SearchableList>.GetSingleton().GetGlobalSlotPosition(elementId);
            Vector3 xyzEnd = new Vector3(xyEnd.x, xyEnd.y, -50f);

            emitter = new TakeParticlesEmitter(xyzStart, xyzEnd, 0.8f);
            emitter.Emit();
            
            pulseAnimatable.Animate(transform.localScale, transform.localScale * 1.5f, 0.5f, delegate {
            });	

            // Emit particles
            CirclesEffect.InitData ceData = new CirclesEffect.InitData {
                MinRadius = 100f,
                NumberParticles = 50,
                NumberCircles = 4,
                DelayBetweenCircles = 0.3f,
                Center = new Vector3(transform.position.x, transform.position.y, -10f), // in default point
                ParticleSize = 35f,
                ParticleEnergy = 3f,
                ParticleColor = new Color(0.95f, 0.2f, 0.05f, 0.7f),
                Speed = 100f
            };
            // The circles are emitted on the Pinch layer.
            new CirclesEffectManager().Emit("Pinch", ceData);

            yield return StartCoroutine(CorTake(delay));            
        }

        public void Take () {             
            Singleton<SearchManager>.GetSingleton().Take(elementId);
        }

        /// <summary>
        /// The timeline runs as follows: wait for the delay, report the take, wait 0.4 s, release
        /// the particles, wait 0.4 s, then destroy the object.
        /// </summary>
        public IEnumerator CorTake (float delay) {
            yield return new WaitForSeconds(delay);
            Take();
            yield return new WaitForSeconds(0.4f);
            // Only OnTouch creates soParticles, so after CorExplode alone it is null and this
            // block is skipped.
            if (soParticles) {
                // Unparenting keeps the particles alive when the object is destroyed; they stop
                // emitting and are destroyed 5 s later on their own.
                soParticles.transform.parent = null;
                soParticles.GetComponent<ParticleEmitter>().emit = false;
                Destroy(soParticles, 5f);
            }
            yield return new WaitForSeconds(0.4f);
            Destroy(gameObject);    
        }

        public string GetId () {
            return elementId;
        }
        
        public void Highlight () {
            StartCoroutine(CorHightlight());
        }
        
        private IEnumerator CorHightlight () {
            // The original colour is saved so it can be restored after the 0.5 s white flash.
            Color oldColor = GetComponent<Renderer>().material.GetColor("_Color");
            GetComponent<Renderer>().material.SetColor("_Color", Color.white);
            yield return new WaitForSeconds(0.5f);
            GetComponent<Renderer>().material.SetColor("_Color", oldColor);
        }
		
		/// <summary>
		/// Each destroyed item unloads both particle prefabs through PrefabsHolder and drops its
		/// references, including the emitter's particle instance.
		/// </summary>
		void OnDestroy () {
			pulseAnimatable = null;
			soParticles = null;
			if (emitter != null) {
				emitter.particlesInstance = null;
				emitter = null;
			}
			
			PrefabsHolder.UnloadSearchableObjectParticlesPrefab();
			PrefabsHolder.UnloadSOParticlePrefab();
		}
    }
}
