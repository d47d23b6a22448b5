/*
 * Tracks a cooldown end time for each store item ID and tells registered callbacks whether that
 * item's timer is still running. Init must run first: it sets the static instance and builds both
 * static dictionaries. It then loads each item's stored end time, requests server time
 * asynchronously, and registers with TimerController, whose second ticks advance timerGame. The
 * current time is estimated as timerServer plus timerGame, so until the server time arrives it is
 * only the seconds counted since Init. timerStart sets an end six hours ahead, saves it, and
 * notifies the callback registered through setActionStart.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Veltafen
{
    public class AmazonUndergoundTimerSystem : MonoBehaviour, ITimerListener
    {
		/// <summary>
		/// Prefix of the SaveManager key that holds each ID's end time as text.
		/// </summary>
		const string LAST_INNAP ="LAST_PURCHARE_TIME_";
        static AmazonUndergoundTimerSystem instance;
        public static Dictionary<string, AmazonBankTimerData> dictTimerInnap;
        public static Dictionary<string, UnityEngine.Events.UnityAction<AmazonBankTimerData>> dictTimerStart;
		#region main method(important)

		/// <summary>
		/// Requires Init to have run with this ID. Dictionary.Add throws on a second registration
		/// for the same ID. The callback fires once immediately with the refreshed data.
		/// </summary>
		public static void setActionStart(string ID, UnityEngine.Events.UnityAction<AmazonBankTimerData> start)
        {

            dictTimerStart.Add(ID, start);
            instance.RefreshData(ID);
            start.Invoke(dictTimerInnap[ID]);
        }

        public static void removeActionStart(string ID)
        {
            
            dictTimerStart.Remove(ID);

        }

		#endregion

		#region timer execute for call all dependent every second

		double timerGame = 0;
		double timerServer = 0;
        public void UpdateTimerSeconds()
		{
            // Counts TimerController second ticks, which are added on top of the server time in
            // timerServer.
            timerGame ++;
		}

		public void UpdateTimerMinutes ()
		{
			
		}
		
		#endregion
		#region initialize program

		/// <summary>
		/// Cooldown length in seconds: 6 * 3600 = 21600, which is six hours.
		/// </summary>
		static int actualTime = 6 * 3600;
		public void Init(List<GameStoreItem> dataList)
		{
            Debug.Log("Init Amazon Underground = " + dataList.Count);
            instance = this;

			//initalize dictionary
            dictTimerInnap = new Dictionary<string, AmazonBankTimerData>();

			//initalize dictionary
            dictTimerStart = new Dictionary<string, UnityEngine.Events.UnityAction<AmazonBankTimerData>>();
            
			//scrolling the store list and create timer innap for each store item
			foreach(GameStoreItem load in dataList)
			{
                CreateTimerInnap(load.getID());
			}

            NetworkSystem.Instance.GetActualTime(RefreshActialTime);

			//regist dependent to timer system
			Singleton<TimerController>.GetSingleton(false).AddListener(this);
		}

		void RefreshActialTime(double d)
		{
			// A result of zero is treated as a failed request, and timerServer keeps its previous
			// value.
			if (d==0) {
                Debug.LogError("Refresh Actial Time");
			} else {
				timerServer = d;
			}
		}

		#endregion

		public void timerStart(string ID)
		{
            // Example: server time 1000 and 50 counted seconds give an end of 1050 + 21600 =
            // 22650.
            dictTimerInnap[ID].LastTimeInnap = timerServer + timerGame + actualTime;
			SaveManager.SetString(LAST_INNAP + ID, dictTimerInnap[ID].LastTimeInnap+"", true);
			RefreshData(ID);
			// The indexer throws if no callback was registered for this ID through setActionStart.
			dictTimerStart[ID].Invoke(dictTimerInnap[ID]);
		}
			

		#region public void method for control


		private void RefreshData(string ID)
		{
			var data = dictTimerInnap[ID];
			// Remaining seconds are end minus (server + game). With end 22650 and 60 seconds later
			// this is 21590. A negative value means expired, while exactly zero still counts as
			// active.
			data.timeFoNoActive = (int)(data.LastTimeInnap-timerServer - timerGame);
			if(data.timeFoNoActive < 0)
				data.isActiveTimer = false;
			else
			{
				data.isActiveTimer = true;
			}
		}

        private void timeComplete(string ID)
        {
			Debug.Log("Time Complete for innap id = "+ID);
        }

		#endregion
        private void CreateTimerInnap(string ID)
        {
            Debug.Log("Create Timer Innap = "+ ID);
            if(!SaveManager.HasKey(LAST_INNAP + ID))
            {
				// An ID seen for the first time starts with end time 0, which is in the past once
				// server time is known.
				SaveManager.SetString(LAST_INNAP + ID, "0", true);
			
            }

			string s = SaveManager.GetString(LAST_INNAP + ID, string.Empty);
			Debug.Log (s);

			AmazonBankTimerData data = new AmazonBankTimerData()
			{
				ID = ID,
				LastTimeInnap = long.Parse(s),
				complete = timeComplete
            };
            // Add throws if dataList contains the same ID twice.
            dictTimerInnap.Add(ID, data);
        }
    }
}
