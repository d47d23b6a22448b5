/*
 * Forwards notifications that a quest's accepted state changed to a single callback;
 * RegisterAction replaces any earlier callback, and notifications received before registration are
 * ignored.
 */
using UnityEngine;
using Veltafen.Quests;
using System;

[AddComponentMenu("Quests/Handlers/Quest Accepted State Changed Handler")]
public class QuestAcceptedStateChangedHandler : MonoBehaviour
{
    System.Action<Quest> questAction = null;

    public void OnAccepetedQuestStateChanged( Quest quest )
    {
        if ( this.questAction != null )
        {
            this.questAction( quest );
        }
    }

    public void RegisterAction( System.Action<Quest> qa )
    {
        this.questAction = qa;
    }
}
