/*
 * Describes one story collection: its id, a localized name, its chapter, its elements, two texture
 * sets and the id of the chargeable item linked to it. All fields are set by the constructor and
 * only read afterwards. Either texture set may be null when the XML reader found no matching node.
 */
using System.Collections.Generic;

namespace Veltafen.DataResources
{
    public class StoryCollectionData
    {
    	private string id;
    	private string name;
    	private string chargeItemId;
    
    	private List<StoryCollectionElementData> elements;

    	private FamehallStoryCollectionTextures famehallTexturesData;
    	
    	private StoryPanelCollectionTextures storyPanelCollectionTextures;
    	
    	private int chapter;
    
    	public StoryCollectionData (string id, string name, string chargeItemId, List<StoryCollectionElementData> elems, int chapter, FamehallStoryCollectionTextures fameHallTextures, StoryPanelCollectionTextures spcTextures)
    	{
    		this.id = id;
    		this.name = name;
    		this.chargeItemId = chargeItemId;
    		elements = elems;
    		this.chapter = chapter;
    		
    		this.famehallTexturesData = fameHallTextures;
    		this.storyPanelCollectionTextures = spcTextures;
    	}
        
        public string GetId() { return id; }
        
        public string GetName() { return Localization.GetText(name); }
    
        /// <summary>
        /// Scans the store's story chargeable objects on every call and returns the first whose id
        /// equals chargeItemId, or null when none does; the result is not kept.
        /// </summary>
        public DifferentData GetChargeItem()
        {
            foreach (DifferentData d in Res.GetStoreResourceManager().GetDiffManager().GetStoryChargeableObjects())
            {
                if (d.GetId() == chargeItemId)
                    return d;
            }
    
            return null;
        }
    
        public List<StoryCollectionElementData> GetElements() { return elements; }
        
        public int GetChapter() { return chapter; }
        
        public FamehallStoryCollectionTextures GetFamehallTexturesData() { return famehallTexturesData; }
        
        public StoryPanelCollectionTextures GetStoryPanelCollectionTextures() { return storyPanelCollectionTextures;}
	}
}
