/*
 * Sits on a row of the side-quest list, storing the quest behind that row and showing its name as
 * the row text. The panel reads GetData back from the row to fill its detail view.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using Veltafen.Quests;
using UnityEngine;

namespace Veltafen
{
	[AddComponentMenu("Quests/Side Quest List item")]
	[RequireComponent(typeof (UIListItem))]
	public class SideQuestListItem : MonoBehaviour, IGameObject, IDataView<SideQuestListItem.Data>
	{
        private Data questData;

		public void Init(Data data)
		{
			questData = data;
			GetComponent<UIListItem>().Text = data.Quest.GetData().GetName();
		}
		
        public void ResetView()
        {
			// Only the text is cleared; the stored quest data stays until the next Init.
			GetComponent<UIListItem>().Text = string.Empty;
        }
		
		public GameObject GetGameObject()
		{
			return gameObject;
		}
        
        public Data GetData()
        {
            return questData;
        }
		
		public class Data
		{
			public Quest Quest { get; set; }
		}
	}
}
