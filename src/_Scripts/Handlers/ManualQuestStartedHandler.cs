/*
 * Passes the id of a started manual quest to the inherited action, if one is set.
 */
using UnityEngine;
using Veltafen.Quests;

public class ManualQuestStartedHandler : BaseHandler<System.Action<string>>
{
    public void OnManualQuestStarted(string questId)
    {
        if (action != null)
            action(questId);
    }

}
