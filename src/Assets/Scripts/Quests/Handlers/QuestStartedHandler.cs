/*
 * Passes a started quest to the action set on it; without one, nothing happens.
 */
using UnityEngine;
using Veltafen.Quests;

[AddComponentMenu("Quests/Quest Started Handler")]
public class QuestStartedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestStarted( Quest q )
    {
        if ( this.action != null )
        {
            this.action( q );
        }
    }
}
