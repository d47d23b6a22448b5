/*
 * Keeps the list of active enemies, each an enemy id placed in a room, and the visuals that show
 * them: entries in ActiveEnemiesPanel, plan icons in map scenes and enemy objects in hallway
 * scenes. Load rebuilds the list from save data and creates the visuals that fit the current
 * scene's location type. AddEnemy, RemoveEnemy and KillEnemy change the list and then call
 * EnemyManager.Save. KillEnemy also removes the matching visuals, updates kill quests and sends
 * messages. Created plan icons are kept in planIcons so later calls can find and destroy them.
 */
using System.Collections.Generic;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen
{
    public class ActiveEnemyProcessor
    {
        /// <summary>
        /// Main state. AddEnemy does not check for duplicates, so the same id and room pair can
        /// appear more than once.
        /// </summary>
        private List<ActiveEnemy> enemies = new List<ActiveEnemy>();
        /// <summary>
        /// Entries can refer to objects Unity has already destroyed, so every loop over this list
        /// tests each entry before using it.
        /// </summary>
        private List<GameObject> planIcons = new List<GameObject>();

        public ActiveEnemyProcessor()
        {
            enemies = new List<ActiveEnemy>();
            planIcons = new List<GameObject>();
        }

        /// <summary>
        /// Replaces both lists with new ones instead of clearing them, so a list handed out earlier
        /// by GetEnemies keeps its old contents. Nothing is saved here.
        /// </summary>
        public void RemoveAllEnemies()
        {
            if (ActiveEnemiesPanel.GetSingleton())
            {
                ActiveEnemiesPanel.GetSingleton().RemoveAllEnemies();
            }

            var enemyPlanIcons = planIcons;
            foreach (var g in enemyPlanIcons)
            {
                // Unity's bool conversion is false for destroyed objects, so icons already
                // destroyed elsewhere are skipped.
                if (g)
                {
                    UnityEngine.GameObject.Destroy(g);
                }
            }

            enemies = new List<ActiveEnemy>();
            planIcons = new List<GameObject>();
        }

        private void DestroyPlanIcons()
        {
            var pIcons = planIcons;
            foreach (var g in pIcons)
            {
                if (g)
                {
                    UnityEngine.GameObject.Destroy(g);
                }
            }
            planIcons = new List<GameObject>();
        }

        /// <summary>
        /// Clears the panel and existing icons first, so loading twice does not leave duplicates.
        /// Location types other than MAP and hallway get only panel entries.
        /// </summary>
        public void Load(EnemyManager.SaveInfo saveInfo)
        {
            if (ActiveEnemiesPanel.GetSingleton())
            {
                ActiveEnemiesPanel.GetSingleton().RemoveAllEnemies();
            }
            DestroyPlanIcons();

            enemies = new List<ActiveEnemy>();
            foreach (var d in saveInfo.enemies)
            {
                enemies.Add(new ActiveEnemy() { EnemyId = d.enemy, RoomId = d.room });
            }

            foreach (var e in enemies)
            {
                AddEnemyIcon(e);
            }

            // The scene id also serves as the room id when looking up enemies in a hallway.
            var locationType = Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId());

            var sceneId = SceneManager.GetSingleton().GetSceneId();
            if (locationType == LocationType.MAP)
            {
                CreateIcons();
            }
            else if (locationType == LocationType.hallway)
            {
                // Only enemies whose RoomId equals this hallway's scene id are spawned as objects.
                var enemiesInLocation = GetEnemiesInLocation(sceneId);
                foreach (var enemyId in enemiesInLocation)
                {
                    var data = Res.GetNpcResourceManager().GetEnemy(enemyId);
                    EnemyManager.GetSingleton().CreateEnemyObject(data, sceneId, false);
                }
            }
        }

        /// <summary>
        /// Returns the enemies whose own room lists roomId among its affected locations. Example:
        /// an enemy in room 5 whose affected list is {5, 7} is returned for a query on 7. The break
        /// keeps an enemy from being added twice if its list repeats the room.
        /// </summary>
        public List<ActiveEnemy> GetActiveEnemyWhichAffectedOnLocation(int roomId)
        {
            List<ActiveEnemy> list = new List<ActiveEnemy>();
            foreach (var activeEnemy in enemies)
            {
                var affectedRooms = Res.GetNpcResourceManager().GetAffectedLocationsForRoom(activeEnemy.RoomId);
                foreach (var room in affectedRooms)
                {
                    if (room == roomId)
                    {
                        list.Add(activeEnemy);
                        break;
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the field itself, so a caller that changes the list changes this processor's
        /// state.
        /// </summary>
        public List<ActiveEnemy> GetEnemies()
        {
            return enemies;
        }

        public bool ExistEnemy(int roomId)
        {
            foreach (var enemy in enemies)
            {
                if (enemy.RoomId == roomId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on room only, so every enemy in that room goes, whatever its id. Matches are
        /// collected first because removing while enumerating enemies would throw. Panel entries
        /// and icons are left as they are.
        /// </summary>
        public void RemoveEnemy(int roomId)
        {
            var removes = new List<ActiveEnemy>();
            foreach (var activeEnemy in enemies)
            {
                if (activeEnemy.RoomId == roomId)
                {
                    removes.Add(activeEnemy);
                }
            }

            foreach (var e in removes)
            {
                enemies.Remove(e);
            }

            EnemyManager.GetSingleton().Save();
        }

        public void AddEnemy(string enemyId, int roomId)
        {
            ActiveEnemy enemy = new ActiveEnemy()
            {
                EnemyId = enemyId,
                RoomId = roomId
            };

            enemies.Add(enemy);

            AddEnemyIcon(enemy);
            EnemyManager.GetSingleton().Save();

            if (XCODE.GetSingleton())
            {
                XCODE.GetSingleton().SendEnemyCreated(enemies.Count);
            }

            if (SceneUtils.IsMap())
            {
                CreateIcon(enemy);
            }
        }

        /// <summary>
        /// Ids come back in list order, and duplicates are kept.
        /// </summary>
        public List<string> GetEnemiesInLocation(int roomId)
        {
            List<string> list = new List<string>();

            foreach (var enemy in enemies)
            {
                if (enemy.RoomId == roomId)
                {
                    list.Add(enemy.EnemyId);
                }
            }

            return list;
        }

        #region Enemies plan icons

        public void AddEnemyIcon(ActiveEnemy ae)
        {
            if (ActiveEnemiesPanel.GetSingleton())
            {
                ActiveEnemiesPanel.GetSingleton().AddEnemyIcon(ae);
            }
        }

        /// <summary>
        /// Adds one icon for each enemy without destroying the existing ones, so a second call
        /// doubles them. The "Pinch" layer, the BoxCollider and the InputHandler make the icon
        /// receive input. EnemyPlanIcon stores the data and room that KillEnemy later matches on.
        /// </summary>
        public void CreateIcons()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                var data = Res.GetNpcResourceManager().GetEnemy(enemies[i].EnemyId);
                var go = GameObject.Instantiate(data.GetPlanIconPrefab());
                go.layer = LayerMask.NameToLayer("Pinch");
                go.AddComponent<BoxCollider>();
                go.AddComponent<InputHandler>();
                go.AddComponent<EnemyPlanIcon>().Init(data, enemies[i].RoomId);
                go.GetComponent<SpriteBase>().SetMaxSize(80.0f);
                planIcons.Add(go);
            }
        }

        /// <summary>
        /// Builds a single icon in the same way as CreateIcons.
        /// </summary>
        public void CreateIcon(ActiveEnemy enemy)
        {
            var data = Res.GetNpcResourceManager().GetEnemy(enemy.EnemyId);
            var go = GameObject.Instantiate(data.GetPlanIconPrefab());
            go.layer = LayerMask.NameToLayer("Pinch");
            go.AddComponent<BoxCollider>();
            go.AddComponent<InputHandler>();
            go.AddComponent<EnemyPlanIcon>().Init(data, enemy.RoomId);
            go.GetComponent<SpriteBase>().SetMaxSize(80.0f);
            planIcons.Add(go);
        }

        #endregion

        /// <summary>
        /// Copies the pairs first because KillEnemy removes from enemies. Two identical entries are
        /// both removed by the first call; the second call finds no match but still saves,
        /// completes quests and sends the analytics count.
        /// </summary>
        public void KillEnemies()
        {
            var remove = new List<EnemyRoom>();
            foreach (var enemy in enemies)
            {
                remove.Add(new EnemyRoom()
                {
                    Enemy = enemy.EnemyId,
                    Room = enemy.RoomId
                });
            }

            foreach (var e in remove)
            {
                KillEnemy(e.Enemy, e.Room);
            }
        }

        /// <summary>
        /// Removes every entry matching both id and room, together with its panel entry and its
        /// scene visual for the current location type. It then records kills, saves, sends messages
        /// and completes quests in that order.
        /// </summary>
        public void KillEnemy(string id, int roomId)
        {
            var removes = new List<ActiveEnemy>();
            foreach (var activeEnemy in enemies)
            {
                if (activeEnemy.EnemyId == id && activeEnemy.RoomId == roomId)
                {
                    removes.Add(activeEnemy);
                }
            }

            if (ActiveEnemiesPanel.GetSingleton())
            {
                ActiveEnemiesPanel.GetSingleton().RemoveEnemy(id, roomId);
            }

            if (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.MAP)
            {
                List<GameObject> rems = new List<GameObject>();

                foreach (var go in planIcons)
                {
                    if (go)
                    {
                        var comp = go.GetComponent<EnemyPlanIcon>();
                        // Icons are matched by the room stored in EnemyPlanIcon and by the id of
                        // its enemy data.
                        if (comp && comp.GetRoomId() == roomId && comp.GetData().GetId() == id)
                        {
                            rems.Add(go);
                        }
                    }
                }

                // Icons are taken out of planIcons before Destroy, so the list never keeps
                // references to them.
                foreach (var r in rems)
                {
                    planIcons.Remove(r);
                }

                foreach (var r in rems)
                {
                    GameObject.Destroy(r);
                }
            }
            else if (Res.GetLocationManager().GetLocationType(SceneManager.GetSingleton().GetSceneId()) == LocationType.hallway)
            {
                //находим объект
                var objects = SceneUtils.FindObjectsOfType<EnemyGameObject>();
                foreach (var enemy in objects)
                {
                    if (enemy.GetData().GetId() == id && enemy.GetRoomId() == roomId)
                    {
                        GameObject.Destroy(enemy.gameObject);
                    }
                }
            }

            // Each removed entry counts once: it becomes the last killed enemy and adds 1 to
            // matching side kill quest counters.
            foreach (var enemy in removes)
            {
                enemies.Remove(enemy);
                EnemyManager.GetSingleton().SetLastKilledEnemy(enemy.EnemyId);
                Game.GetQuestManager().IncreaseEnemyCounterOnRunningSideKillEnemyQuests(enemy.EnemyId, 1);
            }

            // Saves after the list has been updated and before any kill message goes out.
            EnemyManager.GetSingleton().Save();

            foreach (var enemy in removes)
            {
                MessageSender.SendKilledEnemyMessage(enemy.EnemyId);
            }

            // Runs after the counters have been raised, so quests that these kills complete are
            // finished in this call.
            Game.GetQuestManager().CompleteQuests(Veltafen.Quests.QuestType.side_kill_enemy);


            if (XCODE.GetSingleton())
            {
                // Reports the count left after the removals.
                XCODE.GetSingleton().SendEnemyKilled(enemies.Count);
            }
        }
    }

    /// <summary>
    /// Plain pair of enemy id and room id. KillEnemy matches entries on both fields, RemoveEnemy on
    /// RoomId only.
    /// </summary>
    public class ActiveEnemy
    {
        public int RoomId { get; set; }
        public string EnemyId { get; set; }
    }
}
