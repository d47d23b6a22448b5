/*
 * Connects a free-silver button to a handler that only logs the press. Start and Init both attach
 * that same handler. CreateWaitPlank spawns the bank wait plank prefab at
 * StandardPositions.LAYER_MAX depth.
 */
using UnityEngine;

namespace Veltafen {
	public class BankFreeSilverButton : MonoBehaviour {
		
		[SerializeField] private UIButton freeSilverButton;
		
		
		
		void Start() {
			Debug.Log("Bank Free Silver Button : START");
			freeSilverButton.SetValueChangedDelegate(OnFreeSilverButton);
		}
		
		public void CreateWaitPlank() {
			ObjectUtils.CreateGameObject(PrefabsHolder.GetBankWaitPlankPrefab(), 0, 0, StandardPositions.LAYER_MAX.z);
		}

		public void Init() {
			freeSilverButton.SetValueChangedDelegate(OnFreeSilverButton);
		}
		
		private void OnFreeSilverButton(IUIObject btn) {
			Debug.Log("Bank Free Silver Button : OnFreeSilverButton");
		}
	}
}
