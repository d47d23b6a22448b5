/*
 * A debug overlay, persisted through MakePersistent, that draws a three-tab selection grid. It
 * forwards OnGUI to the store test under "Buttons" and to the quest test under "Quests". Under
 * "Hide" it draws nothing else.
 */
namespace Veltafen
{
	using UnityEngine;
	using System;
	
	[AddComponentMenu("Test/Test Object")]
	public class TestObject : MonoBehaviour 
	{	
		int selectionGridSelectedIndex = 0;
		string[] selections = new string[] { "Buttons", "Quests", "Hide" };
		
		//test objects
		private BaseTest testChargeCollectionQuests = new TestChargeCollectionsQuests();
		private BaseTest printItemsTest = new PrintItemsIdNamesTest();
		private BaseTest facebookTest = new FacebookTest();
		VideoTest videoTest = new VideoTest();
		NetworkTest networkTest = new NetworkTest();
		MSTest msTest = new MSTest();
		StoreTest storeTest = new StoreTest();
		ManualTest manualTest = new ManualTest();
		BaseTest questTest = new QuestTest();
		
		/// <summary>
		/// Static, so it is shared by all instances; Awake passes it by ref to MakePersistent.
		/// </summary>
		static bool created = false;
		
		void Awake()
		{
			if(ObjectUtils.MakePersistent(gameObject, ref created))
			{
			}
		}
		
		//draws gui
		void OnGUI()
		{
			GUILayout.BeginVertical();
			
			// SelectionGrid returns the clicked index, or the previous one if nothing is clicked,
			// so the chosen tab persists between frames.
			selectionGridSelectedIndex = GUILayout.SelectionGrid(selectionGridSelectedIndex, selections, 3,
				GUILayout.MinWidth(210), GUILayout.MinHeight(60));
			switch ( selectionGridSelectedIndex )
				{
				case 0:
					//buttons
					storeTest.OnGUI();
					break;
					
				case 1:
					questTest.OnGUI();
					break;
					
				case 2:
					//hide window
					break;
				}
				
			GUILayout.EndVertical();
		}
	}
}
