/*
 * Displays one collection with its owned count, name, and experience and silver rewards, and keeps
 * that display current while it exists. Init stores the collection and attaches a
 * PlayerCollectionChangedHandler if the object has none. It then registers a callback that re-runs
 * the control setup whenever the changed id matches this collection. Animate plays a short scale
 * animation on the icon plus a red particle burst. OnDisable stops any icon Animation and restores
 * unit scale.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/Collection/Price Collection Frame")]
    public class PriceCollectionFrame : MonoBehaviour, IGameObject, IDataView<CollectionData>
    {
        public Controls controls;

        private CollectionData initCollectionData;

        private PlayerCollectionChangedHandler collectionHandler;

        public void Init(CollectionData data)
        {
            initCollectionData = data;

            collectionHandler = GetComponent<PlayerCollectionChangedHandler>();
            // Reusing an existing handler avoids adding a second component when Init runs again on
            // the same object.
            if (!collectionHandler)
            {
                collectionHandler = gameObject.AddComponent<PlayerCollectionChangedHandler>();
            }

            collectionHandler.RegisterAction(OnCollectionChanged);
            controls.Init(data, this);
        }

        /// <summary>
        /// Changes to other collections are ignored; a match rebuilds every field, so the count
        /// text and icon opacity follow the new total.
        /// </summary>
        void OnCollectionChanged(string id, int count)
        {
            if (initCollectionData != null && initCollectionData.GetId() == id)
            {
                controls.Init(initCollectionData, this);
            }
        }

        [Serializable]
        public class Controls
        {
            public SpriteText nameText;
            public SpriteText countText;
            public SpriteBase icon;

            private CollectionData data;
            private IGameObject parent;

            public SpriteText expReward;
            public SpriteText silverReward;

            public void Init(CollectionData data, IGameObject parent)
            {
                this.data = data;
                this.parent = parent;

                nameText.Text = data.GetName();

                // The count comes from the player's collection manager rather than from data, so
                // each refresh reflects the current total.
                int count = Game.GetPlayerCollectionManager().GetCollectionsCount(data.GetId());
                if (count == 0)
                    countText.Text = string.Empty;
                else
                    countText.Text = count.ToString();

                icon.SetTexture(data.GetTexture());
                icon.SetUVs(new Rect(0f, 0f, 1f, 1f));

                // Unowned collections show a half-transparent icon and no number: a count of 0
                // gives an empty count text and alpha 0.5, while 3 gives "3" and full opacity.
                if (count == 0)
                {
                    icon.SetColor(new Color(1f, 1f, 1f, 0.5f));
                }
                else
                {
                    icon.SetColor(new Color(1f, 1f, 1f, 1f));
                }
                
                // Either reward may be absent; its label is then cleared, so text from an earlier
                // Init does not remain.
                ExpReward expReward = data.GetRewards().GetRewardOfType<ExpReward>(RewardType.exp);
                SilverReward silverReward = data.GetRewards().GetRewardOfType<SilverReward>(RewardType.silver);

                if (expReward != null)
                {
                    this.expReward.Text = expReward.GetCount().ToString();
                }
                else
                {
                    this.expReward.Text = string.Empty;
                }

                if (silverReward != null)
                {
                    this.silverReward.Text = silverReward.GetCount().ToString();
                }
                else
                {
                    this.silverReward.Text = string.Empty;
                }
            }

            /// <summary>
            /// Only the name and count are cleared; the icon, colour and reward texts keep their
            /// last values.
            /// </summary>
            public void Reset()
            {
                nameText.Text = string.Empty;
                countText.Text = string.Empty;
            }
        }

        public void Animate(Action completeAction)
        {
            ChargeCollectionAnimatable scaleScript = controls.icon.GetComponent<ChargeCollectionAnimatable>();
            if (!scaleScript)
            {
                scaleScript = controls.icon.gameObject.AddComponent<ChargeCollectionAnimatable>();
            }

            // completeAction is passed to the animatable together with a 0.3 second duration.
            scaleScript.Animate(controls.icon.transform.localScale, controls.icon.transform.localScale * 1f, 0.3f, completeAction);

            GameObject particles = (GameObject)Instantiate(PrefabsHolder.GetChargeParticlesEffectPrefab());
            particles.AddComponent<ChargeParticlesEffect>();
            particles.GetComponent<ChargeParticlesEffect>().Init(new ChargeParticlesEffect.InitData()
                {
                    Radius = 100f,
                    Number = 50,
                    Speed = 80f,
                    LifeTime = 1f,
                    Color = Color.red,
                    Center = controls.icon.transform.position - Vector3.forward,
                    Size = 40f
                });
            // The particle object is destroyed through the emit completion callback, so callers
            // need not clean it up.
            particles.GetComponent<ChargeParticlesEffect>().Emit(()=>{ Destroy(particles); });
        }

        void OnDisable()
        {
            // The checks let this run when the icon or its object has already been destroyed.
            if (controls.icon && controls.icon.gameObject)
            {
                Animation anim = controls.icon.GetComponent<Animation>();
                if (anim) anim.Stop();

                controls.icon.transform.localScale = Vector3.one;
            }
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return gameObject;
        }
    }
}
