/*
 * Keeps one server-data object alive across scenes, turns the existing-user reply into a loaded
 * player, and saves a snapshot of the player id and random-user friend data under its own key.
 * Awake registers this object's callbacks on the required ExistUserHandler. A reply with either
 * status runs InitUser, which copies the server's player into the UserDataManager, marks the
 * player as initialized and then saves.
 */
using Veltafen.PlayerAPI;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Veltafen.Data
{
  [RequireComponent(typeof(ExistUserHandler))]
  public class ServerDataManager : Singleton<ServerDataManager>, ISaveableObject, IStorageManager, ISaveable<ServerDataManager.SaveInfo>
  {
    public class SaveInfo
    {
      public long id;

      public List<long> randomUsers;

      public int randomUserTimer;

      public DateTime saveTime;
    }

    private bool playerInitialized = false;

    /// <summary>
    /// Static so that it outlives any one instance and records that the first ServerDataManager has
    /// already been set up.
    /// </summary>
    private static bool managerInitialized = false;

    private UserDataManager userDataManager = new UserDataManager();

    public bool PlayerInitialized()
    {
      return playerInitialized;
    }

    public UserDataManager GetUserManager()
    {
      return userDataManager;
    }

    /// <summary>
    /// The first instance survives scene loads and listens for user replies. Any later copy, such
    /// as one in a reloaded scene, destroys its own game object instead of registering again.
    /// </summary>
    private void Awake()
    {
      if(!managerInitialized)
      {
        managerInitialized = true;

        DontDestroyOnLoad(gameObject);

        GetComponent<ExistUserHandler>().RegisterAction(OnExistUser, OnExistUserError);
      }
      else
      {
        Destroy(gameObject);
        return;
      }
    }

    public SaveInfo GetSaveable()
    {
      if (userDataManager != null)
      {
        // The snapshot pulls the random-user ids and timer from NetworkSystem's friends manager.
        // saveTime is local time from DateTime.Now.
        return new SaveInfo
        {
          id = userDataManager.GetPlayerId(),
          randomUsers = NetworkSystem.Instance.GetFriendsManager().GetRandomUsersIds(),
          randomUserTimer = NetworkSystem.Instance.GetFriendsManager().GetRandomTimer(),
          saveTime = DateTime.Now
        };
      }
      else
      {
        Debug.Log(this.ToString() + "user data manager is null");
      }
      return null;
    }

    public void Save()
    {
      SaveInfo saveable = GetSaveable();
      // Saving goes ahead in both branches. A zero or negative id only adds an error log before
      // the save.
      if (saveable.id != 0 && saveable.id > 0)
      {
        SaveManager.Save(this);
      }
      else
      {
        Debug.LogError(this.ToString() + " Save : ID is null or negative, save not complete");
        SaveManager.Save(this);
      }
    }

    public void Load()
    {
      SimpleLoad();
    }

    public string GetSaveKey()
    {
      return "NETWORK_MANAGER";
    }

    private void SimpleLoad()
    {
    }

    private void OnExistUser(long user, int status)
    {
      // Both status values lead to InitUser.
      if (status == 1)
      {
        InitUser();
      }
      else
      {
        InitUser();
      }
    }

    private void OnExistUserError(int error)
    {
      Debug.Log(this.ToString() + "On Exist User error");
    }

    public void WriteUser(string uname, int level, int avatar)
    {
      NetworkSystem.Instance.WriteUser(uname, level, avatar);
      Game.Save();
    }

    private void InitUser()
    {
      UserData player = NetworkSystem.Instance.ServerData.Player;
      // When the server has no player yet, nothing changes: playerInitialized stays false and no
      // save happens.
      if (player != null)
      {
        userDataManager.SetPlayer(player);
        playerInitialized = true;

        this.Save();
        Debug.Log("Player Initialised");
      }
    }
  }
}
