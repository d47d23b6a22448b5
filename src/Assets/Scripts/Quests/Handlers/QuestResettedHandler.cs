/*
 * Passes a reset quest to the action set on it; without one, nothing happens.
 */
using UnityEngine;
using Veltafen.Quests;

[AddComponentMenu("Quests/Quest Resetted Handler")]
public class QuestResettedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestResetted( Quest q )
    {
        if ( this.action != null )
        {
            this.action( q );
        }
    }
}
