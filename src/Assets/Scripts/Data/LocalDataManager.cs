/*
 * Keeps a single persistent instance that owns the user, top and records managers and moves their
 * data to and from SaveManager. Awake lets only the first instance survive scene loads and
 * destroys any later copy. Load reads the saved info, sets the player, loads records and rebuilds
 * the top list from the records server for the current profile, then saves. Save always stores
 * records, but writes its own save info only when the player id is positive.
 */
using System;
using System.Collections.Generic;
using Veltafen.PlayerAPI;
using UnityEngine;

namespace Veltafen.Data
{
  [RequireComponent(typeof(ExistUserHandler))]
  public class LocalDataManager : Singleton<LocalDataManager>, ISaveableObject, IStorageManager, ISaveable<LocalDataManager.SaveInfo>
  {
    public class SaveInfo
    {
      public long id;

      public DateTime saveTime;
    }

    public class InitInfo
    {
      public UserData Player { get; set;}

      public List<UserData> Friends{ get; set;}
    }

    private bool playerInitialized = false;

    /// <summary>
    /// Static, so it is shared by every instance: the first Awake claims it, and each later copy
    /// destroys its own game object.
    /// </summary>
    private static bool managerInitialized = false;

    private UserDataManager userDataManager = new UserDataManager();

    private TopManager topManager = new TopManager(new List<TopData>(), new List<TopData>());

    private RecordsManager recordsManager = new RecordsManager();

    public TopManager GetTopManager()
    {
      return topManager;
    }

    public UserDataManager GetUserManager()
    {
      return userDataManager;
    }

    public RecordsManager GetRecordsManager()
    {
      return recordsManager;
    }

    private void Awake()
    {
      if (!managerInitialized)
      {
        managerInitialized = true;

        // The handler is present because the RequireComponent attribute on the class adds it.
        GetComponent<ExistUserHandler>().RegisterAction(OnExistUser, OnExistUserError);
        DontDestroyOnLoad(gameObject);
      }
      else
      {
        Destroy(gameObject);
      }
    }

    private void OnExistUser(long user, int status)
    {
      Debug.Log("On Exist User");
    }

    private void OnExistUserError(int error)
    {
      Debug.LogError(error);
    }

    private UserData getPlayer()
    {
      UserData player = new UserData(1, "Player1", 2, 1, string.Empty);

      return player;
    }

    /// <summary>
    /// The player is set before the closing Save so that GetSaveable reads the new player's id.
    /// </summary>
    public void Load()
    {
      SaveInfo saveInfo = SaveManager.Load<SaveInfo>(this);

      userDataManager.SetPlayer(this.getPlayer());
      recordsManager.Load();

      // Replaces the empty top manager built at field initialization with all records plus the
      // records of the current profile.
      topManager = new TopManager(SaveManager.RecordsServer.getAllRecords(), SaveManager.RecordsServer.getUserRecords(SaveManager.CurrentProfile.ID));

      Debug.Log("Local Manager : CorInit : User id : " + getPlayer().GetId());


      // Saving at the end stores a fresh timestamp from GetSaveable.
      this.Save();
    }

    public void Save()
    {
      recordsManager.Save();

      SaveInfo saveable = GetSaveable();
      // A zero or negative id skips writing the save info, but the records were already saved just
      // above.
      if (saveable.id != 0 && saveable.id > 0)
      {
        SaveManager.Save(this);
      }
      else
        Debug.LogError("Network Manager : Save : ID is null or negative, save not complete");
    }

    public string GetSaveKey()
    {
      return "LOCAL_DATA_MANAGER";
    }

    public bool PlayerInitialized()
    {
      return playerInitialized;
    }

    /// <summary>
    /// Only location and count reach the records manager, and they are persisted on the next Save.
    /// </summary>
    public void WriteRecord(string user_name, int location, int count)
    {
      Debug.Log("Local Data Manager : WriteRecord");
      recordsManager.AddRecord(location, count);
    }

    public void WriteUser(string uname, int level, int avatar)
    {
      Debug.Log("Local Manager : WriteUser");
      MessageSender.SendPlayerWrittenMessage(1);
    }

    /// <summary>
    /// Builds the snapshot from the current player id and local time, and returns null when the
    /// user data manager is null.
    /// </summary>
    public SaveInfo GetSaveable()
    {
      if (this.userDataManager != null)
      {
        return new SaveInfo
        {
          id = userDataManager.GetPlayerId(),
          saveTime = DateTime.Now
        };
      }
      else
      {
        Debug.LogError("user data manager is null");
      }
      return null;
    }
  }

}
