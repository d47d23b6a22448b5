/*
 * Draws one element of a story collection: its icon, its name, and a check or a cross for whether
 * the player has collected it. The component keeps the element data for GetData, which the
 * collection panel reads for each view. It passes Init and ResetView on to its serialized
 * controls.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/StoryCollection/Element View")]
    public class StoryCollectionElementView : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.StoryCollectionElementData>
    {
        [System.Serializable]
        public class Controls : BaseViewControls<StoryCollectionElementData>
        {
            public SpriteBase icon;
            public SpriteBase checkIcon;
            public SpriteText name;

            /// <summary>
            /// Both colors use the same grey and differ only in alpha. Collected elements draw
            /// fully opaque; missing ones draw at half opacity.
            /// </summary>
            private Color HAS_COLOR = new Color(0.59f, 0.59f, 0.59f, 1f);
            private Color NO_COLOR = new Color(0.59f, 0.59f, 0.59f, 0.5f);

            public override void Init(StoryCollectionElementData data, IGameObject parent)
            {
                base.Init(data, parent);

                icon.SetTex(data.GetTexture());

                // Whether the element is collected comes from the player's story collection
                // manager, looked up by element id.
                if (Game.GetPlayerStoryCollectionManager().Contains(data.GetId()))
                {
                    icon.SetColor(HAS_COLOR);
                    checkIcon.SetTex(TexturesHolder.GetCheckTexture());
                }
                else
                {
                    icon.SetColor(NO_COLOR);
                    checkIcon.SetTex(TexturesHolder.GetCrossTexture());
                }
                
                name.Text = data.GetName();
            }

            public override void Reset()
            {
                icon.SetTex(TexturesHolder.GetTransparentTexture());
                checkIcon.SetTex(TexturesHolder.GetTransparentTexture());
                name.Text = string.Empty;
            }
        }

        public Controls controls;

        private Veltafen.DataResources.StoryCollectionElementData initData;

        /// <summary>
        /// Returns the data last passed to Init, or null if Init has not run yet.
        /// </summary>
        public Veltafen.DataResources.StoryCollectionElementData GetData()
        {
            return this.initData;
        }

        public void Init(Veltafen.DataResources.StoryCollectionElementData data)
        {
            this.initData = data;

            controls.Init(data, this);
        }

        public void ResetView()
        {
            controls.Reset();
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
