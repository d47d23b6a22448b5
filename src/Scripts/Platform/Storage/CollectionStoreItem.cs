/*
 * Sells one collection element with store id "_" and amount 1. Give adds one copy to the player's
 * collection, and the texture and description come from the element data.
 */
using UnityEngine;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class CollectionStoreItem : GameStoreItem
    {
		private string collectionItemId;
		private CollectionElementData collectionItem;
		
		public CollectionStoreItem( string id, string item_id, string realPrice ) : base( id,  GameStoreItemType.collectionItem, "_", realPrice, 1, true )
		{
			this.collectionItemId = collectionItemId;
            // The lookup runs once here; Give and the getters call into its result.
            collectionItem = Game.GetCollectionResourceManager().GetCollectionElementData(item_id);

            Debug.Log(collectionItem);
		}

		public override void Give (){
			Game.GetPlayerCollectionManager ().AddCollectionElement(collectionItem.GetId(),1);
		}

		public Texture2D GetTexture()
		{
			return collectionItem.GetTexture ();
		}

		public string GetDescription ()
		{
			return collectionItem.GetName ();
		}
	}
}
