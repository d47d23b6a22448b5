/*
 * Passes each quest whose stage changed to the inherited action, if one is set.
 */
using UnityEngine;
using Veltafen.Quests;

[AddComponentMenu("Manual/Quest stage changed handler")]
public class QuestStageChangedHandler : BaseHandler<System.Action<Quest>>
{
    public void OnQuestStageChanged(Quest quest)
    {
        if (action != null)
            action(quest);
    }
}
