/*
 * Stores an integer id on an arrow object for callers to set and read.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour 
{
	private int arrowId;

	public void SetId(int aid)
    {
        arrowId = aid;
    }
    
    public int GetId()
    {        
        return arrowId;
    }
}
