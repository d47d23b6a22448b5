/*
 * Shows a short warning panel stating the time penalty, waits 0.7 seconds, then applies the
 * penalty to the search timer and hides the panel. Create instantiates the prefab and calls Init,
 * which fills both texts and starts the show/hide coroutine.
 */
using UnityEngine;
using System.Collections;
using Veltafen.DataResources;

namespace Veltafen
{
	public class SearchPenaltyPanel : BasePanel<object> 
	{
		/// <summary>
		/// Stored as a negative number so the label reads as a deduction ("-5 ..."). CorShowHide
		/// passes Mathf.Abs of it, 5, to Penalty.
		/// </summary>
		private const int NUMBER_SECONDS = -5;
		
		[SerializeField]
		private SpriteText warningText;
		
		[SerializeField]
		private SpriteText numberSecondsText;
		
		private static GameObject prefab = null;
		
		public override string GetPanelName()
		{
			return "PENALTY_PANEL";
		}
		
		public override void Init (object initData)
		{
			base.Init (initData);
			
			warningText.Text = Localization.GetText("search_penalty_panel_warning_text");
			
			numberSecondsText.Text = NUMBER_SECONDS.ToString() + " " +  
				Localization.GetText("search_penalty_panel_seconds_text");
			
			StartCoroutine(CorShowHide());
		}
		
		private IEnumerator CorShowHide()
		{
			Show(null);
			
			// The penalty is applied only after this delay, so the panel is already visible when
			// the timer changes.
			yield return new WaitForSeconds(0.7f);
			
			//make a penalty
			Singleton<SearchTimer>.GetSingleton(false).Penalty(Mathf.Abs(NUMBER_SECONDS));
			
			Hide(null);
		}
		
		private static GameObject GetPrefab()
		{					
			Utils.LoadPrefab(ref prefab, "Panels/SearchPenaltyPanel");
			return prefab;
		}
		
		public static void Create()
		{
			GameObject obj = ObjectUtils.CreateGameObject(GetPrefab(), 0, 0, -100);
			obj.GetComponent<SearchPenaltyPanel>().Init(null);
		}
	}
}
