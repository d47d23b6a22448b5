/*
 * Shows one collection element as it appears in one location: its icon, its name, the rank it
 * needs there, and its probability. The component passes Init and ResetView on to its serialized
 * Controls, which fill or clear the sprites and texts. Init looks up the location info for
 * InitData.LocationId each time it reads it, so the element must have info for that location.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/EnterRoom/Collection Element Data View Container")]
	public class CollectionElementDataViewContainer : MonoBehaviour, IGameObject, IDataView<CollectionElementDataViewContainer.InitData>
	{
		public class InitData
        {
            public CollectionElementData Data { get; set; }
            public int LocationId { get; set; }
        }
		
		[System.Serializable]
		public class Controls : BaseViewControls<CollectionElementDataViewContainer.InitData>
		{
			public SpriteBase icon;
			
			public SpriteText elementName;
			
			public SpriteText rankText;
			
			public SpriteText probText;
			
			public SpriteBase probPan;
			
			public override void Init (CollectionElementDataViewContainer.InitData data, IGameObject parent)
            {
				base.Init (data, parent);
				
				icon.SetTex(data.Data.GetTexture());

				elementName.Text = data.Data.GetName();

				// Ranks are compared as ints, so the order of the enum values must follow rank
				// order. A player rank equal to the minimum counts as reached and makes the panel
				// green.
				int roomRank = (int)Game.GetPlayerLocationsManager().GetLocationRank(data.LocationId);
				if(roomRank >= (int)data.Data.GetLocationInfo(data.LocationId).GetMinRank())
				{
					rankText.Text = Localization.GetText("Loc_rank_completed"); 
					probPan.SetTex(TexturesHolder.GetCeGreenTexture());
				}
				else
				{
					// Rank names are matched by the enum's ToString text. A rank missing from this
					// list leaves rankText with whatever text it already had, though the panel
					// still turns red.
					if(data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Beginner")
					{
						rankText.Text = Localization.GetText("Loc_rank_beginner");	
					}
					else if(data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Advanced")
					{
						rankText.Text = Localization.GetText("Loc_rank_advanced");	
					}
					else if(data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Detective")
					{
						rankText.Text = Localization.GetText("Loc_rank_detective");	
					}
					else if(data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Explorer")
					{
						rankText.Text = Localization.GetText("Loc_rank_explorer");	
					}
					else if(data.Data.GetLocationInfo(data.LocationId).GetMinRank().ToString() == "Hunter")
					{
						rankText.Text = Localization.GetText("Loc_rank_hunter");	
					}		
					probPan.SetTex(TexturesHolder.GetCeRedTexture());
				}
				
				// The probability is shown exactly as returned, with a percent sign added; for
				// example, 15 shows as 15%.
				probText.Text = data.Data.GetLocationInfo(data.LocationId).GetProb() + "%"; 
			}
			
			public override void Reset ()
            {
				// Textures are replaced with a transparent one and texts emptied, so the view
				// shows nothing until Init runs again.
				icon.SetTex(TexturesHolder.GetTransparentTexture());
				probPan.SetTex(TexturesHolder.GetTransparentTexture());
				
				ObjectUtils.SetEmptySpriteTexts(new SpriteText[]{elementName, rankText, probText});
			}
		}
		
		public Controls controls;

        public void Init(InitData data)
        {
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
