/*
 * Lets the player leave a search once the manual is completed: Start either disables the button or
 * registers OnExit, and OnExit opens a confirmation dialog whose positive button ends the search
 * as failed.
 */
using UnityEngine;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Search/Exit Search Button"), RequireComponent(typeof(UIButton))]
    public class ExitSearchRoomButton : MonoBehaviour
	{
		private void Start ()
		{
			if (Game.GetManualManager().IsManualCompleted() == false)
			{
				// No delegate is registered on this path, so OnExit is never wired up.
				this.GetComponent<UIButton>().controlIsEnabled = false;
				
				return;
			}
			
			this.GetComponent<UIButton>().SetValueChangedDelegate(this.OnExit);
		}
		
		private void OnExit(IUIObject btn)
		{
			if (Game.GetManualManager().IsManualCompleted())
			{
				string positiveButtonTitle = Localization.GetText("Loc_ambp_positiveBtn");
				string negativeButtonTitle = Localization.GetText("Loc_ambp_negativeBtn");
				
				// The search ends only when the player picks the positive button; the negative
				// button has no action attached.
				System.Action positiveAction = () => SearchManager.GetSingleton(false).EndSearch(SearchResultStatus.fail, 0.01f);
				System.Action negativeAction = null;
				
				string dialogText = Localization.GetText("Loc_ambp_text");
				
				ActionMessageBoxPanel.Data data = new ActionMessageBoxPanel.Data()
				{
					PositiveButtonTitle = positiveButtonTitle,
					NegativeButtonTitle = negativeButtonTitle,
					DialogText = dialogText,
					PositiveAction = positiveAction,
					NegativeAction = negativeAction
				};
				
				ActionMessageBoxPanel.Create(data);
			}
		}
	}
}
