/*
 * Fills one list row of the achievements screen from an Achievment: its icon, its name, the
 * description and counter progress of the next rank to open, that rank's first reward, and the
 * medal views. Init picks which rank to show. InitWithRank fills the text and the progress bar.
 * InitReward looks up the reward's item in the store resource managers to get its icon and count.
 * The widgets are serialized fields set in the editor.
 */
using UnityEngine;
using Veltafen.Achievments;
using Veltafen.DataResources;

namespace Veltafen
{	
	[RequireComponent(typeof(UIListItemContainer))]
	public class AchievmentDataContainer : MonoBehaviour, IGameObject, IDataView<Achievment>
	{
		[SerializeField]
		SpriteText rankDescriptionText;

		[SerializeField]
		SpriteText rankNameText;

		[SerializeField]
		SpriteText rankProgressText;

		[SerializeField]
		UIProgressBar	progress;

		[SerializeField]
		SpriteText rewardCountText;

		[SerializeField]
		SpriteBase achievmentTexture;

		[SerializeField]
		SpriteBase rewardTexture;

		[SerializeField]
		AchievmentMedalView[] medalViews;


		public AchievmentDataContainer ()
		{
		}

		public void Init (Achievment data)
		{
			achievmentTexture.SetTex(data.Data.Icon);

			rankNameText.Text = data.Data.Name;		
			int nextRank = data.NextNotOpenedRank;

			// A next rank below 6 still has a rank to reach, since MAX_RANK is 5. At rank 5,
			// NextNotOpenedRank is 6, so the row shows rank 5's text with a full bar and no
			// reward.
			if (nextRank < 6) {
				AchievmentRankData ard = data.Data.GetRankData (nextRank); 
				InitWithRank (ard, false);
			} else {
				AchievmentRankData ard = data.Data.GetRankData (5);
				InitWithRank(ard, true);

			}

			// Each medal view decides on its own whether its rank has been reached.
			foreach (AchievmentMedalView amv in medalViews) {
				amv.Init(data);
			}
		}

		private void InitWithRank (AchievmentRankData rankData, bool alreadyMax)
		{
			if (rankData != null) {
				// A maxed row shows the description but clears the progress text and the reward
				// count, and puts a transparent texture in place of the reward icon.
				if (alreadyMax) {
					this.rankDescriptionText.Text = rankData.RankText;
					rankProgressText.Text = string.Empty;
					progress.Value = 1.0f;
					rewardCountText.Text = string.Empty;
					rewardTexture.SetTex(TexturesHolder.GetTransparentTexture());
				} else {
					this.rankDescriptionText.Text = rankData.RankText;

					// Progress comes only from the rank's first game-counter condition; other
					// condition types are not shown.
					GameCounterBaseCondition gcbc = rankData.GetGameCounterCondition();

					if (gcbc != null) {
						string progressStr = gcbc.GetCurrentCount ().ToString () + "/" + gcbc.GetTotalCount ();
						rankProgressText.Text = progressStr;

						// Example: a counter at 4 with a total of 10 shows "4/10" and a bar value
						// of 0.4.
						float progressVal = ((float)gcbc.GetCurrentCount ()) / ((float)gcbc.GetTotalCount ());
						progress.Value = progressVal;
					} else {
						Debug.LogError ("GameCounterBaseCondition not founded");
						rankProgressText.Text = string.Empty;
						progress.Value = 0;
					}

					InitReward (rankData);
				}
			} else {
				// When no rank entry is found, every field is blanked, and InitReward(null) puts
				// the transparent texture in the reward slot.
				this.rankDescriptionText.Text = string.Empty;
				rankProgressText.Text = string.Empty;
				progress.Value = 0;
				InitReward(null);
			}
		}


		private void InitReward (AchievmentRankData ard)
		{
			if (ard != null) {
				// Only the first reward of the rank is shown; with an empty reward list, the
				// reward widgets keep whatever they held before.
				if (ard.Rewards.Count > 0) {
					Reward r = ard.Rewards [0];

					// Each case casts the reward to its concrete type and looks its element id up
					// in the matching store manager. If the item is found, the row shows "x" plus
					// the count and that item's texture; if not, the miss is only logged.
					switch (r.GetRewardType()) {
					
					case RewardType.food:{
 							FoodReward fReward = (FoodReward)r;
							string fId = fReward.GetElementId();

							FoodData fData = Res.GetStoreResourceManager().GetFoodManager().GetFood(fId);

							if (fData != null) {
								this.rewardCountText.Text = "x"+fReward.GetCount().ToString();
								rewardTexture.SetTex(fData.GetTexture());
							} else {
								Debug.LogError("food with id: " + fId + " not founded");
							}
						}
						break;			

					case RewardType.bonus:{
 							BonusReward bReward = (BonusReward)r;
							string bId = bReward.GetElementId();

							BonusData bData = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bId);

							if (bData != null) {
								this.rewardCountText.Text = "x"+bReward.GetCount().ToString();
								rewardTexture.SetTex(bData.GetTexture());
							} else {
								Debug.LogError("bonus with id: " + bId + " not founded");
							}
						}
						break;			
					
					case RewardType.weapon:{
 							WeaponReward wReward = (WeaponReward)r;
							string wId = wReward.GetElementId();
							
							// Weapons and charges come from the shared diff manager as
							// BaseResource and are cast to their concrete data type.
							BaseResource bres = Res.GetStoreResourceManager().GetDiffManager().GetData(wId);
							WeaponData wData = (WeaponData) bres;

							if (wData != null) {
								this.rewardCountText.Text = "x"+wReward.GetCount().ToString();
								rewardTexture.SetTex(wData.GetTexture());
							} else {
								Debug.LogError("weapon with id: " + wId + " not founded");
							}
						}
						break;			
						
					case RewardType.charge:{
 							ChargeReward cReward = (ChargeReward)r;
							string cId = cReward.GetElementId();

							BaseResource bres = Res.GetStoreResourceManager().GetDiffManager().GetData(cId);
							ChargeElementData cData = (ChargeElementData) bres;
							
							if (cData != null) {
								this.rewardCountText.Text = "x"+cReward.GetCount().ToString();
								rewardTexture.SetTex(cData.GetTexture());
							} else {
								Debug.LogError("charge data with id: " + cId + " not founded");
							}
						}
						break;			
						
					case RewardType.tool:{
 							ToolReward tReward = (ToolReward)r;
							string tId = tReward.GetElementId();

							ToolData tData = Res.GetStoreResourceManager().GetToolManager().GetTool(tId);
							
							if (tData != null) {
								this.rewardCountText.Text = "x"+tReward.GetCount().ToString();
								rewardTexture.SetTex(tData.GetTexture());
							} else {
								Debug.LogError("tool data with id: " + tId + " not founded");
							}
						}
						break;						
					}
				}
			} else {
				rewardCountText.Text = string.Empty;
				rewardTexture.SetTex(TexturesHolder.GetTransparentTexture());
			}


		}

		public void ResetView ()
		{
			
		}

		public GameObject GetGameObject ()
		{
			return gameObject;
		}

		void OnDestroy ()
		{
			rankDescriptionText = null;
			rankNameText = null;
			rankProgressText = null;
			progress = null;
			rewardCountText = null;
			achievmentTexture = null;
			rewardTexture = null;
			medalViews = null;
		}
	}
}
