/*
 * Passes each completed quest to the callback kept in the base handler's action field, or does
 * nothing when no callback is set.
 */
using UnityEngine;
using Veltafen.Quests;
using System;

[AddComponentMenu("Quests/Quest Completed Handler")]
public class QuestCompletedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestCompleted( Quest q )
    {
        if ( this.action != null )
        {
            this.action( q );
        }
    }
}
