/*
 * Decides which enemies occupy hallway rooms and keeps that record in an ActiveEnemyProcessor that
 * persists across scene loads. When a map scene loads, it rolls enemies for empty hallway rooms
 * and has the processor create map icons. When a hallway scene loads, it either rolls a new enemy
 * for that room or rebuilds the objects of the enemies already recorded there. The same processor
 * is written to and read from saves as enemy/room pairs. It also answers which active enemies
 * affect a location, draws the designer-set plan paths as gizmos, and opens the kill panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Veltafen.Quests;
using System.Linq;
using Veltafen.DataResources;

namespace Veltafen
{
    [AddComponentMenu("Game/Npc/Enemy Manager")]
    public class EnemyManager : Singleton<EnemyManager>, ISaveableObject, ISaveable<EnemyManager.SaveInfo>
    {
        /// <summary>
        /// Fixed enemy ids. ROOM_TIME_ENEMY_ID is the one GenerateEnemyE0001InLocation1 places in
        /// room 1.
        /// </summary>
        public const string ROOM_TIME_ENEMY_ID = "E0001";
        public const string ROOM_EXP_ENEMY_ID = "E0002";
        public const string ROOM_SILVER_ENEMY_ID = "E0003";
        public const string ROOM_SHUFFLE_WORDS_ENEMY_ID = "E0004";

        /// <summary>
        /// Waypoint loops, one per room, set in the inspector. GetPlanPath reads them for plan
        /// icons, and OnDrawGizmos draws them.
        /// </summary>
        public EnemyPlanMovingPath[] planMovingPaths;
        /// <summary>
        /// Only stored and returned here through SetLastKilledEnemy and GetLastKilledEnemy. It
        /// stays empty until the setter is called.
        /// </summary>
        private string lastKilledEnemy = string.Empty;

        /// <summary>
        /// Holds every active enemy with its room. All generation, killing, queries and save/load
        /// go through this one instance.
        /// </summary>
        private ActiveEnemyProcessor processor = new ActiveEnemyProcessor();

        /// <summary>
        /// Save payload returned by GetSaveable and handed to processor.Load.
        /// </summary>
        public class SaveInfo
        {
            public List<SaveData> enemies;
        }

        /// <summary>
        /// One active enemy: its id and the room it stands in.
        /// </summary>
        public class SaveData
        {
            public string enemy;
            public int room;
        }

        /// <summary>
        /// Static, so it outlives any single instance. The first EnemyManager to wake sets it, and
        /// every later one sees it as true.
        /// </summary>
        private static bool started = false;

        private void Awake()
        {
            // The first instance survives scene changes. A copy created by reloading a scene that
            // contains this component destroys itself, so the processor state is never reset by a
            // scene load.
            if (!started)
            {
                started = true;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
                return;
            }
        }

        /// <summary>
        /// Unity message sent after a scene loads. It is skipped until the game is initialized and
        /// a SceneManager exists, because the location lookup depends on both.
        /// </summary>
        void OnLevelWasLoaded(int lvl)
        {
            if (!Singleton<GameController>.GetSingleton().GameInitialized)
                return;

            if (SceneManager.GetSingleton() == null)
                return;

            var locationType = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());

            if (locationType == LocationType.MAP)
            {
                GenerateEnemyOnMap();
                if (processor != null)
                {
                    // Icons are created only after the new rolls, so rooms filled just now also
                    // get icons.
                    processor.CreateIcons();
                }
            }

            if (locationType == LocationType.hallway)
            {
                GenerateEnemy();
            }
        }

        /// <summary>
        /// Returns the positions of the first path whose roomId matches. If no path matches, it
        /// returns an empty array, which EnemyPlanIcon then animates with zero positions.
        /// </summary>
        public Vector3[] GetPlanPath(int roomId)
        {
            foreach (EnemyPlanMovingPath path in planMovingPaths)
            {
                if (path.roomId == roomId)
                {
                    return path.positions;
                }
            }

            return new Vector3[0];
        }

        /// <summary>
        /// Runs one roll per hallway room that has neither an enemy nor a patient. Among the
        /// enemies allowed there at the player's level, one is picked uniformly, then kept with its
        /// GetProb percent chance. For example, GetProb 25 gives val 0.25, so it is added when
        /// Random.value is at most 0.25. Only the processor is updated; objects are built later by
        /// GenerateEnemy when the room is entered.
        /// </summary>
        public void GenerateEnemyOnMap()
        {
            if (Game.GetManualManager().IsQuestsGenerationAllowed())
            {
                var locations = Res.GetLocationManager().GetLocationsOfType(LocationType.hallway);
                var playerLevel = Game.GetPlayerStats().GetLevel();
                foreach (var location in locations)
                {
                    if (!processor.ExistEnemy(location.GetId()) && !Singleton<PatientManager>.GetSingleton().ExistPatient(location.GetId()))
                    {
                        var enemiesForLocation = Res.GetNpcResourceManager().GetEnemiesForLocation(location.GetId());
                        enemiesForLocation = enemiesForLocation.Where(e => e.GetMinPlayerLevel() <= playerLevel).ToList();
                        if (enemiesForLocation.Count > 0)
                        {
                            var e = enemiesForLocation[Utils.Random.Next() % enemiesForLocation.Count];
                            float val = e.GetProb() / 100f;
                            if (Random.value <= val)
                            {
                                processor.AddEnemy(e.GetId(), location.GetId());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If room 1 is the current scene, the enemy is instantiated and registered at once.
        /// Otherwise it is only registered, and GenerateEnemy's recorded-enemy branch builds it
        /// when room 1 loads.
        /// </summary>
        public void GenerateEnemyE0001InLocation1()
        {
            if (Singleton<SceneManager>.GetSingleton().GetSceneId() == 1)
            {
                CreateEnemyObject(Res.GetNpcResourceManager().GetEnemy(ROOM_TIME_ENEMY_ID), 1, true);
            }
            else
            {
                processor.AddEnemy(ROOM_TIME_ENEMY_ID, 1);
            }
        }

        /// <summary>
        /// Does nothing until the manual is completed.
        /// </summary>
        public void GenerateEnemy()
        {
            if (!Game.GetManualManager().IsManualCompleted())
            {
                return;
            }
            var location = SceneManager.GetSingleton().sceneId;
            var locationType = Res.GetLocationManager().GetLocationType(location);
            // A new roll happens only in a hallway with no recorded enemy, no patient in this
            // room, and the parameterless patient check also false.
            if (locationType == LocationType.hallway && !processor.ExistEnemy(location))
            {
                if (Singleton<PatientManager>.GetSingleton() != null && !Singleton<PatientManager>.GetSingleton().ExistPatient(location) && !Singleton<PatientManager>.GetSingleton().ExistPatient())
                {
                    var enemiesForLocation = Res.GetNpcResourceManager().GetEnemiesForLocation(location);
                    var playerLevel = Game.GetPlayerStats().GetLevel();
                    enemiesForLocation = enemiesForLocation.Where(e => e.GetMinPlayerLevel() <= playerLevel).ToList();
                    if (enemiesForLocation.Count > 0)
                    {
                        // Candidates are tried in list order and the first one whose roll succeeds
                        // is spawned, so earlier entries get the first chance. If every roll
                        // fails, the room stays empty.
                        foreach (var foreachEnemy in enemiesForLocation)
                        {
                            float val = foreachEnemy.GetProb() / 100f;
                            if (Random.value <= val)
                            {
                                CreateEnemyObject(foreachEnemy, location, true);
                                break;
                            }
                            else
                            {
                                Debug.Log("enemy not success generad: " + foreachEnemy.GetId());
                            }
                        }
                    }
                }
            }
            else if (processor.ExistEnemy(location))
            {
                var enemies = processor.GetEnemiesInLocation(location);
                for (int i = 0; i < enemies.Count; i++)
                {
                    var enemyId = enemies[i];
                    var data = Res.GetNpcResourceManager().GetEnemy(enemyId);
                    CreateEnemyObject(data, location, false);
                }
            }
        }

        /// <summary>
        /// Picks the prefab by scene and game mode. If there is none, nothing is created and
        /// nothing is registered. The object goes on the "Pinch" layer with a BoxCollider and an
        /// InputHandler, so pinch-camera raycasts can hit it. The position is set as localPosition
        /// on an object with no parent.
        /// </summary>
        public void CreateEnemyObject(EnemyData data, int sceneId, bool addToProcessor)
        {
            var prefab = data.GetGamePrefab(sceneId, Game.GetGameState().GetGameMode());
            if (prefab)
            {
                GameObject go = (GameObject)GameObject.Instantiate(prefab);
                go.layer = LayerMask.NameToLayer("Pinch");
                go.transform.localPosition = data.GetPosition(sceneId, Game.GetGameState().GetGameMode());
                go.AddComponent<BoxCollider>();
                go.AddComponent<InputHandler>();
                go.AddComponent<EnemyGameObject>().Init(data, sceneId);
                if (addToProcessor)
                {
                    processor.AddEnemy(data.GetId(), sceneId);
                }
            }
        }

        public void KillEnemy(string id, int roomId)
        {
            processor.KillEnemy(id, roomId);
        }

        public bool ExistEnemy(int roomId)
        {
            return processor.ExistEnemy(roomId);
        }

        public void Clear()
        {
            processor.KillEnemies();
        }

        /// <summary>
        /// Draws each path with at least two points as a closed loop. Segments between consecutive
        /// points are green and the closing segment is red; with three points, 0→1 and 1→2 are
        /// green and 2→0 is red.
        /// </summary>
        void OnDrawGizmos()
        {
            if (planMovingPaths != null)
            {
                for (int i = 0; i < planMovingPaths.Length; i++)
                {
                    var planPath = planMovingPaths[i];
                    if (planPath.positions.Length >= 2)
                    {
                        for (int k = 0; k < planPath.positions.Length; k++)
                        {
                            if (k != planPath.positions.Length - 1)
                            {
                                Gizmos.color = Color.green;
                                Gizmos.DrawLine(planPath.positions[k], planPath.positions[k + 1]);
                            }
                            else
                            {
                                Gizmos.color = Color.red;
                                Gizmos.DrawLine(planPath.positions[k], planPath.positions[0]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Instantiates the kill panel at a fixed position, initializes it with the enemy, weapon
        /// and room, then shows it.
        /// </summary>
        public static void CreateKillEnemyPanel(EnemyData enemyData, WeaponData weaponData, int roomId)
        {
            var killEnemyPanel = (GameObject)GameObject.Instantiate(PrefabsHolder.GetKillEnemyPanelPrefab(), new Vector3(0, 120, -35), Quaternion.identity);
            killEnemyPanel.GetComponent<KillEnemyPanel>().Init(new KillEnemyPanel.InitData()
            {
                Enemy = enemyData,
                Weapon = weaponData,
                RoomId = roomId
            });
            killEnemyPanel.GetComponent<KillEnemyPanel>().Show(null);
        }

        #region ISaveable implementation

        /// <summary>
        /// Snapshot of every processor enemy as an enemy id and room pair.
        /// </summary>
        public EnemyManager.SaveInfo GetSaveable()
        {
            var enemiesData = new List<SaveData>();
            foreach (var enemy in processor.GetEnemies())
            {
                enemiesData.Add(new SaveData() { enemy = enemy.EnemyId, room = enemy.RoomId });
            }

            return new SaveInfo()
            {
                enemies = enemiesData
            };
        }

        public void Save()
        {
            SaveManager.Save(this);
        }

        public void Load()
        {
            var saveInfo = SaveManager.Load(this);
            // A null load leaves the processor as it is, so a missing save keeps the current
            // enemies.
            if (saveInfo != null)
                processor.Load(saveInfo);
        }

        #endregion

        #region ISaveableObject implementation

        /// <summary>
        /// Fixed key passed to SaveManager through this object for both Save and Load.
        /// </summary>
        public string GetSaveKey()
        {
            return "ENEMIES_KEY";
        }

        #endregion ISaveableObject implementation

        /// <summary>
        /// True if any active enemy that affects the location has this id.
        /// </summary>
        public bool ExistEnemyWhichAffectOnLocation(string enemyId, int locationId)
        {
            var activeEnemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
            foreach (var e in activeEnemies)
            {
                if (e.EnemyId == enemyId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Number of active enemies with this id that affect the location. It is computed the same
        /// way as GetEnemyWhichAffectOnLocationCount.
        /// </summary>
        public int GetEnemyCountWhichAffectOnLocation(string enemyId, int locationId)
        {
            var count = 0;
            var activeEnemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
            foreach (var e in activeEnemies)
            {
                if (e.EnemyId == enemyId)
                {
                    count++;
                }
            }
            return count;
        }

        public int GetEnemyWhichAffectOnLocationCount(string enemyId, int locationId)
        {
            var count = 0;
            var activeEnemies = processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
            foreach (var e in activeEnemies)
            {
                if (e.EnemyId == enemyId)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the processor's list directly.
        /// </summary>
        public List<ActiveEnemy> GetEnemiesWhichAffectOnLocation(int locationId)
        {
            return processor.GetActiveEnemyWhichAffectedOnLocation(locationId);
        }

        public void SetLastKilledEnemy(string str)
        {
            lastKilledEnemy = str;
        }

        public string GetLastKilledEnemy()
        {
            return lastKilledEnemy;
        }

        public ActiveEnemyProcessor GetProcessor()
        {
            return processor;
        }

    }
}
