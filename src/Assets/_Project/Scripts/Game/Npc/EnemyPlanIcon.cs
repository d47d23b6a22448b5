/*
 * Plan-view enemy icon that loops along its room's path on the plan background and leaves a trail
 * of two alternating footstep objects. A tap that raycasts to this object opens the kill panel,
 * unless a window is already open. Init must run first: it attaches the looping animator, loads
 * the step prefabs that the step coroutine reads, and registers the touch handler. CreateArrow
 * adds a tutorial arrow for enemy E0001 while quest MQ0004 runs.
 */
using UnityEngine;
using System.Collections;
using Veltafen;
using Veltafen.DataResources;

namespace Veltafen
{
    public class EnemyPlanIcon : MonoBehaviour, IEnemyIcon
    {
        private EnemyData data;
        private int roomId;
        private GameObject s1;
        private GameObject s2;
        /// <summary>
        /// Holds the two loaded step prefabs in the order CorSteps alternates them.
        /// </summary>
        private GameObject[] stepPrefabs;

        private LoopByPathAnimatable loop;


        /// <summary>
        /// Loads both step prefabs. This must happen before CorSteps starts, because the coroutine
        /// reads stepPrefabs immediately.
        /// </summary>
        private void InitSteps()
        {
            s1 = null;
            s2 = null;

            Utils.LoadPrefab(ref s1, "Prefabs/Step1");
            Utils.LoadPrefab(ref s2, "Prefabs/Step2");

            stepPrefabs = new GameObject[] { s1, s2 };
        }
        public void CreateArrow()
        {
            UnityEngine.Debug.Log(data.GetId());
            // Arrow 107 is removed first, so repeated calls leave at most one arrow.
            ManualArrow.DestroyArrow(107);
            if (data.GetId() == "E0001")
            {
                var quest = Game.GetQuestManager().GetQuest("MQ0004");
                if (quest.IsRunning())
                {
                    var arrowData = new ManualArrow.ManualArrowData()
                        {
                            NeedDestroy = false,
                            MoveDirection = ManualArrow.ManualArrowMoveDirection.UpToDown,
                            Type = ManualArrow.ArrowType.Tap,
                            ArrowId = 107
                        };
                    ManualArrow.Create(arrowData, new Vector3(0, 200, -0.2f), transform);
                }
            }
        }
        void OnDestroy()
        {
            s1 = null;
            s2 = null;
            stepPrefabs = null;
        }

        /// <summary>
        /// Reuses an existing LoopByPathAnimatable or adds one. Path animation and footsteps start
        /// only when a PlanBackground exists, and the icon becomes its child. The InputHandler is
        /// fetched without a check, so it must already be on the object.
        /// </summary>
        public void Init(EnemyData data, int roomId)
        {
            name += System.Guid.NewGuid().ToString();
            this.data = data;
            this.roomId = roomId;

            loop = GetComponent<LoopByPathAnimatable>();
            if (!loop)
            {
                loop = gameObject.AddComponent<LoopByPathAnimatable>();
            }
            InitSteps();

            var background = PlanBackground.GetSingleton();
            if (background)
            {
                var positions = EnemyManager.GetSingleton().GetPlanPath(roomId);
                transform.parent = background.transform;

                // Every point of the room path gets the value 8; a three-point path passes {8, 8,
                // 8}.
                loop.Animate(positions, GetArray(positions.Length, 8));
                StartCoroutine(CorSteps());
            }

            GetComponent<InputHandler>().RegisterAction(OnTouch);
        }

        public float[] GetArray(int len, float initValue)
        {
            float[] res = new float[len];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = initValue;
            }

            return res;
        }

        #region IEnemyIcon implementation

        public int GetRoomId()
        {
            return roomId;
        }

        public EnemyData GetData()
        {
            return data;
        }

        #endregion

        /// <summary>
        /// Reacts only when input is unlocked and the pinch-camera raycast hits an object with this
        /// icon's GUID-suffixed name. The kill panel opens only if neither it nor any other window
        /// is already open. The weapon data is looked up by the enemy's weapon id and cast to
        /// WeaponData.
        /// </summary>
        private void OnTouch(Vector2 position)
        {
            if (!Game.GetGameState().IsInputLocked() && SceneUtils.PinchCameraRaycastName(position) == name)
            {
                if (!Game.GetWindowState().ExistWindow("KILL_ENEMY_PANEL") && !Game.GetWindowState().ExistWindows())
                {
                    EnemyManager.CreateKillEnemyPanel(GetData(), (WeaponData)Res.GetStoreResourceManager().GetDiffManager().GetData(GetData().GetWeaponId()), roomId);
                }
            }
        }

        /// <summary>
        /// Creates both step objects once, as children of the plan background, and hides them by
        /// zeroing their alpha. The loop then alternates between them: it restores a step's colour,
        /// places it 50 units below the icon, and starts it from the loop's current position to the
        /// next one. Per room, the third argument and the wait are: 8 → 4 and 1 s, 1 → 4 and 2 s, 2
        /// → 4 and 1 s, 5 → 2 and 1 s, 3 → 6 and 2.5 s, any other room → 2 and 1 s. The coroutine
        /// runs while this component lives.
        /// </summary>
        private IEnumerator CorSteps()
        {
            int index = 0;

            var objs = new GameObject[2];
            objs[0] = ObjectUtils.CreateGameObject(stepPrefabs[0], 0, 0, 100);
            objs[1] = ObjectUtils.CreateGameObject(stepPrefabs[1], 0, 0, 100);
            int ind = 0;
            while (ind < stepPrefabs.Length)
            {
                objs[ind].transform.parent = PlanBackground.GetSingleton().transform;
                objs[ind].layer = LayerMask.NameToLayer("Pinch");
                ind++;
            }

            var startColor = new Color[2];
            startColor[0] = objs[0].GetComponent<Renderer>().material.GetColor("_Color");
            startColor[1] = objs[1].GetComponent<Renderer>().material.GetColor("_Color");
            objs[0].GetComponent<Renderer>().material.SetColor("_Color", new Color(startColor[0].r, startColor[0].g, startColor[0].b, 0.0f));
            objs[1].GetComponent<Renderer>().material.SetColor("_Color", new Color(startColor[1].r, startColor[1].g, startColor[1].b, 0.0f));

            while (true)
            {
                // Wraps index back to 0 after the last step, giving the sequence 0, 1, 0, 1 and so
                // on.
                if (index == stepPrefabs.Length)
                {
                    index = 0;
                }
                objs[index].GetComponent<Renderer>().material.SetColor("_Color", startColor[index]);
                objs[index].transform.localPosition = transform.localPosition + Vector3.down * 50 + Vector3.forward * 0.1f;
                if (roomId == 8)
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4);
                    yield return new WaitForSeconds(1f);
                }
                else if (roomId == 1)
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4);
                    yield return new WaitForSeconds(2f);
                }
                else if (roomId == 2)
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 4);
                    yield return new WaitForSeconds(1f);
                }
                else if (roomId == 5)
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2);
                    yield return new WaitForSeconds(1f);
                }
                else if (roomId == 3)
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 6);
                    yield return new WaitForSeconds(2.5f);
                }
                else
                {
                    objs[index].GetComponent<Step>().StartStep(loop.GetCurPosition(), loop.GetNextPosition(), 2);
                    yield return new WaitForSeconds(1f);
                }


                index++;
            }
        }
    }
}
