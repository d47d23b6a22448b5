/*
 * Holds per-location player state (open flag, rank, progress, record and room mode) in a list
 * searched linearly by location id, and persists it under its own save key. Queries return a
 * default for unknown ids. Open, SetRecord, AddProgress and GetLocationRank add a missing entry on
 * the fly. Load rebuilds the list from the resource manager's search-type locations, so that
 * catalogue decides which entries exist. Changes to the open flag are announced with MessageSender
 * room-state messages.
 */
using System.Collections.Generic;
using Veltafen.DataResources;

namespace Veltafen.PlayerAPI
{
  public class PlayerLocationsManager : ISaveableObject, ISaveable<PlayerLocationsManager.SaveInfo>
  {
    /// <summary>
    /// Entries are not kept unique by id, since AddLocation appends without checking. Getters that
    /// return stop at the first match, while SetLocationMode, GenerateNewLocationMode,
    /// ResetLocation and Close act on every match.
    /// </summary>
    private List<PlayerLocationInfo> locations = new List<PlayerLocationInfo>();

    public class SaveInfo
    {
      public List<LocationSaveInfo> savedLocations;
    }

    public class LocationSaveInfo
    {
      public int locationId;
      public LocationRank locationRank;
      public bool isOpened;
      public float progress;
      public int record;
      public int roomMode;
    }

    /// <summary>
    /// Returns mode 0 when no entry has this id.
    /// </summary>
    public int GetLocationMode(int locationId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locationId)
        {
          return info.GetLocationMode();
        }
      }
      return 0;
    }

    public void SetLocationMode(int locationId, int mode)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locationId)
        {
          info.SetLocationMode(mode);
        }
      }
    }

    public bool IsOpened(int locId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          return info.IsOpened();
        }
      }
      return false;
    }

    /// <summary>
    /// When quest generation is allowed, each matching entry draws a new mode. Otherwise its mode
    /// is forced to 0, the same value the reset methods use.
    /// </summary>
    public void GenerateNewLocationMode(int locationId)
    {
      if(Game.GetManualManager().IsQuestsGenerationAllowed())
      {
        UnityEngine.Debug.Log("generate new mode for location " + locationId);
        foreach(PlayerLocationInfo info in locations)
        {
          if(info.GetLocationId() == locationId)
          {
            info.GenerateMode();
          }
        }
      }
      else
      {
        UnityEngine.Debug.Log("generate 000 new mode for location " + locationId);
        foreach (PlayerLocationInfo info in locations)
        {
          if (info.GetLocationId() == locationId)
          {
            info.SetLocationMode(0);
          }
        }
      }
    }

    /// <summary>
    /// Closes every entry and resets it to Beginner rank, zero progress and mode 0, leaving the
    /// record as it is. Each message reports IsOpened as read after Close.
    /// </summary>
    public void ResetLocations()
    {
      foreach( PlayerLocationInfo info in locations)
      {        
        info.Close();
        info.SetRank(LocationRank.Beginner);
        info.SetProgress(0f);
        info.SetLocationMode(0);
        MessageSender.SendRoomStateChangedMessage(info.GetLocationId(), info.IsOpened());
      }      
    }

    public void ResetLocation(int lid)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == lid)
        {
          info.Close();
          info.SetRank(LocationRank.Beginner);
          info.SetProgress(0f);
          info.SetLocationMode(0);
          MessageSender.SendRoomStateChangedMessage(info.GetLocationId(), info.IsOpened());
        }
      }
    }

    /// <summary>
    /// Opens each search location whose unlock minimum level is at most the player's level. For
    /// example, level 5 opens a location needing 5 but not one needing 6. Locations that are
    /// already open are skipped, so no repeat message is sent for them.
    /// </summary>
    public void UpdateLockedLocations()
    {
      List<Location> locs= Res.GetLocationManager().GetLocationsOfType(LocationType.search);
      foreach(Location loc in locs)
      {
        if (Game.GetPlayerStats().GetLevel() >= loc.GetUnlockInfo().GetMinLevel() && !this.IsOpened(loc.GetId()))
        {
          this.Open(loc.GetId());
        }
      }
    }

    /// <summary>
    /// First opens every closed search location. Then it sets every entry, including any non-search
    /// entry already in the list, to Hunter rank with progress reset to 0.
    /// </summary>
    public void SetMaxOpenOnAllRooms()
    {
      foreach(Location loc in Res.GetLocationManager().GetLocations())
      {
        if (loc.GetLocationType() == LocationType.search && !IsOpened(loc.GetId()))
          Open(loc.GetId());
      }
      foreach(PlayerLocationInfo info in locations)
      {
        info.SetRank(LocationRank.Hunter);
        info.SetProgress(0f);
        MessageSender.SendRoomStateChangedMessage(info.GetLocationId(), info.IsOpened());
      }
    }

    /// <summary>
    /// Reopens the first matching entry or, if there is none, adds an open Beginner entry with mode
    /// 0. The open message is sent in both cases.
    /// </summary>
    public void Open(int locId)
    {
      bool contains = false;
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          info.Open();
          contains = true;
          break;
        }
      }
      if (!contains)
      {
        PlayerLocationInfo pli = new PlayerLocationInfo(locId, LocationRank.Beginner, true, 0);
        locations.Add(pli);
      }
      MessageSender.SendRoomStateChangedMessage(locId, true);
    }

    /// <summary>
    /// Only entries that were open are closed and announced, so closing a closed or unknown
    /// location sends nothing.
    /// </summary>
    public void Close(int locationId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locationId && info.IsOpened())
        {
          info.Close();
          MessageSender.SendRoomStateChangedMessage(locationId, false);
        }
      }
    }

    public int GetRecord(int locId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          return info.GetRecord();
        }
      }
      // An unknown location reports int.MaxValue, the largest possible record value.
      return int.MaxValue;
    }

    /// <summary>
    /// An unknown id gets a new open Beginner entry holding the record. Unlike Open, this sends no
    /// room message.
    /// </summary>
    public void SetRecord(int locId, int r)
    {
      bool contains = false;
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          info.SetRecord(r);
          contains = true;
          break;
        }
      }
      if (!contains)
      {
        PlayerLocationInfo pli = new PlayerLocationInfo(locId, LocationRank.Beginner, true, 0);
        pli.SetRecord(r);
        locations.Add(pli);
      }
    }

    /// <summary>
    /// A missing entry is created open at Beginner rank before the progress is added, with no room
    /// message.
    /// </summary>
    public void AddProgress(int locId, float p)
    {
      bool contains = false;
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          info.AddProgress(p);
          contains = true;
          break;
        }
      }
      if (!contains)
      {
        PlayerLocationInfo pli = new PlayerLocationInfo(locId, LocationRank.Beginner, true, 0);
        pli.AddProgress(p);
        locations.Add(pli);
      }
    }

    public bool ContainsLocationEntry(int locId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          return true;
        }
      }
      return false;
    }

    public void AddLocation(int locId, LocationRank rank, bool isOpened)
    {
      locations.Add(new PlayerLocationInfo(locId, rank, isOpened, 0));
    }

    /// <summary>
    /// Asking about an unknown id adds a closed Beginner entry, so this getter can grow the list,
    /// and that entry is then saved.
    /// </summary>
    public LocationRank GetLocationRank(int locId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          return info.GetRank();
        }
      }
      PlayerLocationInfo pli = new PlayerLocationInfo(locId, LocationRank.Beginner, false, 0);
      locations.Add(pli);
      return pli.GetRank();
    }

    /// <summary>
    /// Unknown ids give 0 progress without adding an entry.
    /// </summary>
    public float GetProgress(int locId)
    {
      foreach (PlayerLocationInfo info in locations)
      {
        if (info.GetLocationId() == locId)
        {
          return info.GetProgress();
        }
      }
      return 0f;
    }

    /// <summary>
    /// Builds a new list with one LocationSaveInfo per entry, in list order.
    /// </summary>
    public SaveInfo GetSaveable()
    {
      List<LocationSaveInfo> list = new List<LocationSaveInfo>();
      foreach (PlayerLocationInfo info in locations)
      {
        list.Add(new LocationSaveInfo { locationId = info.GetLocationId(), locationRank = info.GetRank(), isOpened = info.IsOpened(), progress = info.GetProgress(), record = info.GetRecord(), roomMode = info.GetLocationMode() });
      }
      SaveInfo saveInfo = new SaveInfo { savedLocations = list };
      return saveInfo;
    }

    public void Save()
    {
      SaveManager.Save(this);
    }

    /// <summary>
    /// Only search-type locations from the resource manager end up in the list, so saved entries
    /// for other ids are dropped. Each search location missing from the save, or every one when
    /// there is no save, starts closed at Beginner with mode 0. The fourth constructor argument
    /// carries the saved room mode.
    /// </summary>
    public void Load()
    {
      SaveInfo saveInfo = SaveManager.Load<SaveInfo>(this);
      List<PlayerLocationInfo> list = new List<PlayerLocationInfo>();
      foreach (Location loc in Res.GetLocationManager().GetLocationsOfType(LocationType.search))
      {
        if (saveInfo != null)
        {
          bool flag = false;
          foreach (LocationSaveInfo info in saveInfo.savedLocations)
          {
            if (info.locationId == loc.GetId())
            {
              PlayerLocationInfo pli = new PlayerLocationInfo(info.locationId, info.locationRank, info.isOpened, info.roomMode);
              pli.SetProgress(info.progress);
              pli.SetRecord(info.record);
              list.Add(pli);
              flag = true;
              break;
            }
          }
          if (!flag)
          {
            PlayerLocationInfo pli2 = new PlayerLocationInfo(loc.GetId(), LocationRank.Beginner, false, 0);
            list.Add(pli2);
          }
        }
        else
        {
          PlayerLocationInfo pli2 = new PlayerLocationInfo(loc.GetId(), LocationRank.Beginner, false, 0);
          list.Add(pli2);
        }
      }
      // The list is replaced as a whole, so entries added before Load are discarded.
      locations = list;
    }

    public string GetSaveKey()
    {
      return "PLAYER_LOCATIONS_KEY";
    }
  }
}
