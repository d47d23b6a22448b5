/*
 * Shows short on-screen notices when silver, gold, bonuses, food or tools are added. The first
 * instance to run Start persists across scene loads and registers one callback with each of five
 * handler components; any later instance destroys itself. Each callback with a positive count
 * builds a message and starts CorSetText. CorSetText runs one at a time: it shifts the visible
 * texts down a slot, then creates the new text in the top slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen
{
	[RequireComponent(typeof(ToolAddedHandler))]
	[RequireComponent(typeof(PlayerSilverAddedHandler))]
	[RequireComponent(typeof(FoodAddedHandler))]
	[RequireComponent(typeof(PlayerGoldAddedHandler))]
	[RequireComponent(typeof(BonusAddedHandler))]
	public class InventoryNotifier : Singleton<InventoryNotifier> {
		/// <summary>
		/// Static, so it is shared by all instances; only the first Start keeps the registrations.
		/// </summary>
		static bool started = false;

		const float LIFE_TIME = 5f;
		const float ANIM_TIME = 0.2f;

		/// <summary>
		/// Slot 0 is the newest text; ShiftTexts moves the text in slot i to slot i+1.
		/// </summary>
		Vector3[] positions = {
			new Vector3(-856.9f, -383.2f, -110), new Vector3(-856.9f, -338.3f, -110), new Vector3(-856.9f, -293.9f, -110), new Vector3(-856.9f, -248.5f, -110)
		};

		List<InventoryNotifierText> nTexts = new List<InventoryNotifierText>();
		/// <summary>
		/// While set, later CorSetText runs poll each frame, so shifts and inserts never overlap.
		/// </summary>
		bool settingText = false;

		void Start()
		{
			if(started == false)
			{
				started = true;

				DontDestroyOnLoad(gameObject);

				GetComponent<PlayerSilverAddedHandler>().RegisterAction(OnSilverAdded);
				GetComponent<PlayerGoldAddedHandler>().RegisterAction(OnGoldAdded);
				GetComponent<BonusAddedHandler>().RegisterAction(OnBonusAdded);
				GetComponent<ToolAddedHandler>().RegisterAction(OnToolAdded);
				GetComponent<FoodAddedHandler>().RegisterAction(OnFoodAdded);
			}
			else
			{
				Destroy(gameObject);
				return;
			}
		}

		void OnSilverAdded(int c)
		{
			if(c > 0) StartCoroutine(CorSetText(c.ToString() + " silver added"));
		}
		void OnGoldAdded(int c)
		{
			if(c > 0) StartCoroutine(CorSetText(c.ToString() + " gold added"));
		}
		void OnBonusAdded(string bid, int c)
		{
			if(c > 0)
			{
				BonusData b = Res.GetStoreResourceManager().GetBonusManager().GetBonus(bid);
				if(b != null)
				{
					if(c > 1) StartCoroutine(CorSetText("x" + c.ToString() + " " + b.GetName() + " added"));
					else StartCoroutine(CorSetText(b.GetName() + " added"));
				}
			}
		}
		void OnFoodAdded(string fid, int c)
		{
			if(c > 0)
			{
				FoodData f = Res.GetStoreResourceManager().GetFoodManager().GetFood(fid);
				if(f != null)
				{
					if(c > 1) StartCoroutine(CorSetText("x" + c.ToString() + " " + f.GetName() + " added"));
					else StartCoroutine(CorSetText(f.GetName() + " added"));
				}
			}
		}
		void OnToolAdded(string tid, int c)
		{
			if(c > 0)
			{
				ToolData t = Res.GetStoreResourceManager().GetToolManager().GetTool(tid);
				if(t != null)
				{
					if(c > 1) StartCoroutine(CorSetText("x" + c.ToString() + " " + t.GetName() + " added"));
					else StartCoroutine(CorSetText(t.GetName() + " added"));
				}
			}
		}

		/// <summary>
		/// Removes only the first match from the list and leaves its object alone.
		/// </summary>
		public void RemoveTextWithId(string tId)
		{
			int index = -1;
			for(int i=0; i < nTexts.Count; i++)
			{
				if(nTexts[i].TextId == tId)
				{
					index = i;
					break;
				}
			}
			if(index >= 0)
			{
				nTexts.RemoveAt(index);
			}
		}

		void ShiftTexts()
		{
			// A full list deletes the oldest text in slot 3 first, so the list never holds more
			// than four texts.
			if(nTexts.Count >= 4)
			{
				InventoryNotifierText notCreatedText = nTexts[3];
				nTexts.RemoveAt(3);
				notCreatedText.DeleteSelf();
				for(int i = 2; i >= 0; i--)
				{
					nTexts[i].GetComponent<TranslateAnimatable>().Animate(positions[i], positions[i+1], ANIM_TIME, null);	
				}
			}
			else
			{
				// Runs from the end so each text moves to the next slot; with two texts, text 1
				// goes to slot 2 and text 0 to slot 1.
				for(int i = nTexts.Count - 1; i >= 0; i--)
				{
					nTexts[i].GetComponent<TranslateAnimatable>().Animate(positions[i], positions[i+1], ANIM_TIME, null);	
				}
			}
		}

		InventoryNotifierText CreateText(string msg)
		{
			// Created off-screen; CorSetText then moves it to slot 0.
			GameObject t = ObjectUtils.CreateGameObject(PrefabsHolder.GetNoteTextPrefab(), 5000f, 5000f, -10);
			t.AddComponent<TranslateAnimatable>();
			t.AddComponent<ColorAnimatable>();
			t.GetComponent<SpriteText>().Text = msg;
			return t.AddComponent<InventoryNotifierText>();
		}

		IEnumerator CorSetText(string msg)
		{
			while(settingText) yield return null;
			settingText = true;
			ShiftTexts();
			// Waits 0.3 seconds, which covers the 0.2-second shift plus a margin, before placing
			// the new text.
			yield return new WaitForSeconds(ANIM_TIME+0.1f);
			InventoryNotifierText text = CreateText(msg);
			text.transform.position = positions[0];
			nTexts.Insert(0, text);
			// The new GUID is the id that RemoveTextWithId matches.
			text.InitWithTime(System.Guid.NewGuid().ToString(), LIFE_TIME);
			settingText = false;
		}
	}
}
