/*
 * Draws a story collection's picture. The background texture goes on this object's own sprite. The
 * inner sprite is moved, sized and textured from the collection's panel textures, using the
 * collected or the not-collected texture depending on whether the player has collected the set.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/StoryCollection/Collection View")]
    public class StoryCollectionObjectView : MonoBehaviour, IGameObject, IDataView<Veltafen.DataResources.StoryCollectionData>
    {
        public SpriteBase collectionSprite;

        public void Init(Veltafen.DataResources.StoryCollectionData data)
        {
            this.GetComponent<SpriteBase>().SetTex(data.GetStoryPanelCollectionTextures().GetBackTexture());
            collectionSprite.transform.localPosition = data.GetStoryPanelCollectionTextures().GetPosition();
            // The sprite size is taken from the x and y of the stored size vector.
            collectionSprite.SetSize(data.GetStoryPanelCollectionTextures().GetSize().x, data.GetStoryPanelCollectionTextures().GetSize().y);

            if (Game.GetPlayerStoryCollectionManager().IsCollectedSet(data.GetId()))
            {
                collectionSprite.SetTex(data.GetStoryPanelCollectionTextures().GetCollectedTexture());
            }
            else
            {
                collectionSprite.SetTex(data.GetStoryPanelCollectionTextures().GetNotCollectedTexture());
            }
        }

        public void ResetView()
        {

        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
