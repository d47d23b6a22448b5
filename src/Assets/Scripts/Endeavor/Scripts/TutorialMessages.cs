/*
 * Holds two static, parameterless methods for the inventory-shown and inventory-closed tutorial
 * messages.
 */
using UnityEngine;

public static class TutorialMessages 
{
	
	public static void SendInventoryShownMessage()
    {
    }

    public static void SendInventoryClosedMessage()
    {
    }
}
