/*
 * Abstract base for one line of an offer pack: an item id, its kind and a quantity, all fixed at
 * construction. Subclasses supply how the item's store data is found and how the item is granted.
 */
using UnityEngine;

namespace Veltafen.DataResources
{
    public abstract class OfferElement
    {
    	private string elementId;
    	private OfferElementType elementType;
    	private int count;
    	
    	
        public OfferElement (string elementId, OfferElementType elementType, int count)        
    	{
    		this.elementId = elementId;
    		this.elementType = elementType;
    		this.count = count;
    	}
    	
    	public string GetElementId() { return elementId; }
    	
    	public OfferElementType GetElementType() { return elementType; }
    	
    	public int GetCount() { return count; }
        
        public abstract IStoreElementData GetData();
        public abstract void Give();
    }
}
