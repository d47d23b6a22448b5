using UnityEngine;
using Veltafen.Quests;
using System;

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
