/*
 * Wraps one collection element id; GetData looks up the element's data through the resource
 * manager on every call, and Give only logs.
 */
using UnityEngine;
using Veltafen.DataResources;

public class CollectionElement {

	private string elementId;

	public CollectionElement (string elementId) {
		this.elementId = elementId;
	}

	public string GetElementId () {
		return elementId;
	}

	public CollectionElementData GetData () {
		return Res.GetCollectionDataManager().GetCollectionElementData(elementId);
	}

	public void Give () {
		Debug.Log ("Give Collection Element");
	}

}
