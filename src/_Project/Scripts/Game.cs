/*
 * Static entry point that owns the game-wide GameState, Player and WindowState, and hands out the
 * player's managers, the resource managers and scene singletons through accessors. InitGame builds
 * that state and loads saved data; ReloadGame rebuilds only the player and loads again. Save and
 * Load walk the same set of managers in fixed orders. The storage manager is picked once,
 * server-backed or local. Most accessors go through GetPlayer, so InitGame must have run first.
 */
using UnityEngine;
using Veltafen.PlayerAPI;
using Veltafen.Data;
using Veltafen.DataResources;
using Veltafen.Quests;
using Veltafen.Achievments;
using Veltafen.MS;

namespace Veltafen
{
	public class Game
	{
    /// <summary>
    /// Save key whose absence marks the first run of GummingGameVersions; that run writes the
    /// current game version under it.
    /// </summary>
    private const string VERSION_GUM_KEY = "GAME_VERSION_FOR_UPDATE_GUMMING";

		private static WindowState windowState;

		private static Player player;

		private static IStorageManager storageManager;

		/// <summary>
		/// False while InitGame or ReloadGame is loading and true once either finishes; exposed
		/// through Initialized.
		/// </summary>
		private static bool initialized = false;

		private static GameState gameState = null;

    /// <summary>
    /// Audio is muted while Load runs, and the volumes as they stand after Load are kept. Audio is
    /// then muted again while the HUD is set up from the player's stats, and the kept volumes are
    /// put back last, so any sound played during loading or HUD setup is silent.
    /// </summary>
    public static void InitGame()
    {
      gameState = new GameState();
      
      player = new Player(new PlayerStats("choose your name",1,0,0,0,50,50,1));
      
      windowState = new WindowState ();

      Singleton<SoundManager>.GetSingleton(false).SetVolume(0f);
      Singleton<MusicManager>.GetSingleton(false).SetVolume(0f);

      Load();

      float tempSoundVolume = Singleton<SoundManager>.GetSingleton(false).GetVolume();
      float tempMusicVolume = Singleton<MusicManager>.GetSingleton(false).GetVolume();

      Singleton<SoundManager>.GetSingleton(false).SetVolume(0f);
      Singleton<MusicManager>.GetSingleton(false).SetVolume(0f);

      if(Singleton<HUDPanel>.GetSingleton(false))
      {
        Singleton<HUDPanel>.GetSingleton(false).Init(player.GetStatsManager().GetStats().GetParam(StatsType.all));
      }

      initialized = true;

      Singleton<SoundManager>.GetSingleton(false).SetVolume(tempSoundVolume);
      Singleton<MusicManager>.GetSingleton(false).SetVolume(tempMusicVolume);
    }

    /// <summary>
    /// The body only acts while VERSION_GUM_KEY is absent: that call writes the key and reads
    /// TRAILER_ALREADY_PLAYER, defaulting to 0. Later calls leave val at 0 and change nothing. A
    /// non-zero value passes the player's current gold to AddGold and then adjusts the chapter.
    /// </summary>
    public static void GummingGameVersions()
    {
      int val = 0;

      if(SaveManager.HasKey(Game.VERSION_GUM_KEY) == false)
      {
        SaveManager.SetInt(Game.VERSION_GUM_KEY, Settings.GetGameVersion());

        val = SaveManager.GetInt("TRAILER_ALREADY_PLAYER", 0);
      }
      else
      {
        val = 0;
      }

      if(val != 0)
      {
        int gold = Game.GetPlayerStats().GetGold();

        Game.GetPlayerStats().AddGold(gold, false);

				//set for nightmare
				if(Game.GetGameState().GetChapter() == 3 && Game.GetGameState().GetGameMode() == GameMode.nightmare)
				{
					Game.GetGameState().SetChapter(5);
				}

				// This runs after the nightmare check, so a chapter 3 nightmare save with CHQ0004
				// completed goes 3 to 5 to 7; an endless-mode save reaching 7 here is switched to
				// nightmare.
				if(GetGameState().GetChapter() == 5 && Game.GetQuestManager().GetQuest("CHQ0004").GetState().GetStatus() == QuestStatus.completed)
				{
					GetGameState().SetChapter(7);
					if(GetGameState().GetGameMode() == GameMode.endless)
					{
						GetGameState().SetGameMode(GameMode.nightmare);
					}
				}
      }
    }

    public static bool Initialized()
    {
      return initialized;
    }

    public static void ResetGame()
    {
      Game.GetPlayer().Reset();
    }

    /// <summary>
    /// Replaces only the player; the existing GameState and WindowState objects are kept and loaded
    /// again by Load. The quest list panel, if present, is reloaded after the HUD.
    /// </summary>
    public static void ReloadGame()
    {
      initialized = false;

      player = new Player(new PlayerStats("choose your name",1,0,0,0,50,50,1));
      
      Load();

      if(Singleton<HUDPanel>.GetSingleton(false))
      {
        Singleton<HUDPanel>.GetSingleton(false).Init(player.GetStatsManager().GetStats().GetParam(StatsType.all));
      }

      if(Singleton<QuestListPanel>.GetSingleton(false))
      {
        Singleton<QuestListPanel>.GetSingleton(false).Reload();
      }

      initialized = true;
    }

    public static GameState GetGameState()
    {
      return gameState;
    }

		public static WindowState GetWindowState()
		{
			return windowState;
		}
		
		public static Player GetPlayer()
		{
			return player;
		}


    /// <summary>
    /// Chosen on first access from GameSettings.EnableNetworkFeature, server-backed if set and
    /// local otherwise, and kept afterwards. A null result is not kept, so the next access looks
    /// again.
    /// </summary>
    public static IStorageManager StorageManager
    {
      get
      {
        if(storageManager == null)
        {
					if(GameSettings.EnableNetworkFeature)
					{
          	storageManager = Singleton<ServerDataManager>.GetSingleton(false);
					}
					else
					{
						storageManager = Singleton<LocalDataManager>.GetSingleton(false);
					}
        }

        return storageManager;
      }
    }


    /// <summary>
    /// Player-based accessors like this one throw until InitGame has created the player.
    /// </summary>
    public static PlayerInventoryManager GetInventoryManager()
    {
      return GetPlayer().GetInventoryManager();
    }

    public static PlayerFriendsManager GetFriendsManager()
    {
      return GetPlayer().GetFriendsManager();
    }

    public static PlayerStats GetPlayerStats()
    {
      return GetPlayer().GetStatsManager().GetStats();
    }

    public static PlayerCollectionManager GetPlayerCollectionManager()
    {
      return GetPlayer().GetCollectionManager();
    }

    /// <summary>
    /// Resource managers come from Res and do not depend on the player.
    /// </summary>
    public static CollectionDataManager GetCollectionResourceManager()
    {
      return Res.GetCollectionDataManager();
    }

    public static NpcDataManager GetNpcResourceMananger()
    {
			return Res.GetNpcResourceManager();
    }

    public static StockManager GetStockManager()
    {
      return Singleton<StockManager>.GetSingleton(false);
    }

    public static QuestManager GetQuestManager()
    {
			return Res.GetQuestManager();
    }

		public static PlayerStatsManager GetPlayerStatsManager()
		{
			return GetPlayer().GetStatsManager();
		}

		public static PlayerLocationsManager GetPlayerLocationsManager()
		{
			return GetPlayer().GetLocationsManager();
		}

		public static PlayerStoryCollectionManager GetPlayerStoryCollectionManager()
		{
			return GetPlayer().GetStoryCollectionManager();
		}

		public static ActiveBonusManager GetActiveBonusManager()
		{
			return GetPlayer().GetActiveBonusManager();
		}

		public static GameCountersManager GetGameCountersManager()
		{
			return GetPlayer().GetGameCountersManager();
		}
		
		public static AchievmentManager GetAchievmentManager()
		{
			return GetPlayer().GetAchievmentManager();
		}
		
		public static MSJournalManager GetMSJournalManager()
		{
			return GetPlayer().GetMSJournalManager();
		}

		public static MSManager GetMSManager()
		{
			return Singleton<MSManager>.GetSingleton(false);
		}

		public static TipsManager GetTipsManager()
		{
			return GetPlayer().GetTipsManager();
		}

    public static GameCenterManager GetGameCenterManager()
    {
      return GetPlayer().GetGameCenterManager();
    }
		
		public static ManualManager GetManualManager()
		{
			return GetPlayer().GetManualManager();
		}


		/// <summary>
		/// Writes each manager's state and skips any that is null. The storage manager saves after
		/// the quests and before the locations, and SaveManager.SaveAll runs last, after all
		/// managers have written.
		/// </summary>
		public static void Save()
		{
			if (GetPlayerCollectionManager () != null) 
      {
				GetPlayerCollectionManager().Save();
			} 
      else 
      {
       Debug.Log("Dont save GetPlayerCollectionManager()");
			}

      if (GetInventoryManager () != null) 
      {
        GetInventoryManager().Save();
      } 
      else 
      {
       Debug.Log("Dont save GetPlayerCollectionManager()");
      }

      if (GetPlayerStatsManager () != null) 
      {
        GetPlayerStatsManager().Save();
      } 
      else 
      {
       Debug.Log("Dont save GetPlayerCollectionManager()");
      }

      if (GetGameState () != null) 
      {
        GetGameState().Save();
      } 
      else 
      {
       Debug.Log("Dont save GetPlayerCollectionManager()");
      }
			
			if(GetQuestManager() != null)
			{
				GetQuestManager().Save();
			}

      StorageManager.Save();


			if(GetPlayerLocationsManager() != null)
			{
				GetPlayerLocationsManager().Save();
			}

			if(GetPlayerStoryCollectionManager() != null)
			{
				GetPlayerStoryCollectionManager().Save();
			}
			
			if(GetActiveBonusManager() != null)
			{
				GetActiveBonusManager().Save();
			}
			
			if(GetAchievmentManager() != null)
			{
				GetAchievmentManager().Save();
			}

			if(GetGameCountersManager() != null)
			{
				GetGameCountersManager().Save();
			}
			
			if(GetMSJournalManager()!=null)
			{
				GetMSJournalManager().Save();
			}
			
			if(GetMSManager() != null)
			{
				GetMSManager().Save();
			}
			
			if(GetManualManager()!=null)
			{
				GetManualManager().Save();
			}
			else
			{
				Debug.Log("Dont save ManualManager()");
			}

      // Scene singletons save only when GetSingleton returns one.
      if(Singleton<EnemyManager>.GetSingleton(false))
      {
        Singleton<EnemyManager>.GetSingleton(false).Save();
      }

      if(Singleton<PatientManager>.GetSingleton(false))
      {
				Singleton<PatientManager>.GetSingleton(false).Save();
      }

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).Save();
      }

      if(Singleton<MusicManager>.GetSingleton(false))
      {
        Singleton<MusicManager>.GetSingleton(false).Save();
      }

			SaveManager.SaveAll();
		}

		/// <summary>
		/// Reads the same managers as Save but in a different order: the enemy, patient, sound and
		/// music singletons load before the achievement, counter, journal, MS and manual managers.
		/// Null core managers are logged as errors, while sound, music and those last five are
		/// skipped without a log.
		/// </summary>
		public static void Load()
		{
			if (GetPlayerCollectionManager () != null) 
      {
				GetPlayerCollectionManager().Load();
			} 
      else 
      {
				Debug.LogError("player collection manager is null");
			}

      if (GetInventoryManager () != null) 
      {
        GetInventoryManager().Load();
      } 
      else 
      {
        Debug.LogError("inventory manager is null");
      }

      if (GetPlayerStatsManager () != null) 
      {
        GetPlayerStatsManager().Load();
      } 
      else 
      {
        Debug.LogError("stats manager is null");
      }

      if (GetGameState () != null) 
      {
        GetGameState().Load();
      } 
      else 
      {
        Debug.LogError("game state is null ");
      }

      if(GetQuestManager() != null)
			{
				GetQuestManager().Load();
			}
			else
			{
				Debug.LogError("quest manager is null ");
			}

			// Loads after the quest manager and before the player's locations.
			StorageManager.Load();

			if(GetPlayerLocationsManager() != null)
			{
				GetPlayerLocationsManager().Load();
			}
			else
			{
				Debug.LogError("player location manager is null");
			}

			if (GetPlayerStoryCollectionManager () != null) 
      {
				GetPlayerStoryCollectionManager().Load();
			} 
      else 
      {
				Debug.LogError("player story collections manager not founded");
			}


			if (GetActiveBonusManager () != null) 
      {
				GetActiveBonusManager().Load();
			} 
      else 
      {
				Debug.LogError("ActiveBonusManager is null");
			}

      if(Singleton<EnemyManager>.GetSingleton(false))
      {
        Singleton<EnemyManager>.GetSingleton(false).Load();
      }
      else
      {
        Debug.LogError("Enemy manager not exist ");
      }

      if(Singleton<PatientManager>.GetSingleton(false))
      {
        Singleton<PatientManager>.GetSingleton(false).Load();
      }
      else
      {
        Debug.LogError("Patient manager not exist ");
      }

      if(Singleton<SoundManager>.GetSingleton(false))
      {
        Singleton<SoundManager>.GetSingleton(false).Load();
      }

      if(Singleton<MusicManager>.GetSingleton(false))
      {
        Singleton<MusicManager>.GetSingleton(false).Load();
      }
			
			if(GetAchievmentManager() != null)
			{
				GetAchievmentManager().Load();
			}
			
			if(GetGameCountersManager() != null)
			{
				GetGameCountersManager().Load();
			}
			
			if(GetMSJournalManager()!=null)
			{
				GetMSJournalManager().Load();
			}
			
			if(GetMSManager() != null)
			{
				GetMSManager().Load();
			}
			
			if(GetManualManager()!=null)
			{
				GetManualManager().Load();
			}
		}
	}
}
