/*
 * Runs the FAMEHALL panel. Create instantiates the prefab, Init wires the close button, and Show
 * registers the panel name with the window state, places a darkening texture one unit behind the
 * panel on Z, plays the appear sound when a SoundManager exists and brings the panel in. Hide
 * undoes this, but inside the dismiss-transition callback, so the window entry, the darkening and
 * the game object go away only once the panel has left. The tutorial methods lock or unlock the
 * close button and switch the touch input of the FamehallElement objects in the scene.
 */
using UnityEngine;
using System;
using Veltafen.DataResources;

namespace Veltafen
{
	[AddComponentMenu("Game/Panels/Famehall")]
	[RequireComponent(typeof(UIPanel))]
    public class Famehall : Singleton<Famehall>, IPanel, IHudPanel<object>
	{
		public const string PANEL_NAME = "FAMEHALL";

		public UIButton closeButton;

	    private DarkTextureManager dark = new DarkTextureManager();


        // IHudPanel<object>
	    public void Init(object initData)
	    {
		    closeButton.SetValueChangedDelegate(OnClose);
        }

        public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);

            dark.Create(StandardPositions.GetCenterVectorOnZ(transform.position.z + 1));

            // The callback is attached before BringInForward starts the transition, so
            // completeAction runs when that transition ends rather than at once.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
			{
				if(completeAction != null)
				    completeAction();
			});
	
		    // The sound plays only when GetSingleton(false) returns an object; otherwise the panel
		    // opens silently.
		    if(Singleton<SoundManager>.GetSingleton(false))
		    {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelAppear();
            }

            this.Panel().BringInForward();

        }

        public void Hide(Action<object> completeAction)
        {
            // Cleanup waits for the dismiss transition, so the window stays registered and
            // darkened until the panel is gone; completeAction receives null, and Destroy runs
            // last.
            this.Panel().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);

                dark.Destroy();

                if(completeAction != null)
                {
                    completeAction(null);
                }
                Destroy(gameObject);
            });

            if(Singleton<SoundManager>.GetSingleton(false))
            {
                Singleton<SoundManager>.GetSingleton(false).PlayPanelDisappear();
            }

            this.Panel().DismissForward();

        }

        // Вызывается при нажатии на крестик
        private void OnClose(IUIObject btn)
		{
            Hide(null);
        }

	    // Создание панели
	    public static void Create()
		{
		    // The prefab is spawned at a fixed position, and Init precedes Show so the close
		    // button is wired before the panel appears.
		    GameObject prefab = Instantiate(PrefabsHolder.GetFamehallPrefab(), 
                                                            new Vector3(85f, 143f, -30f), Quaternion.identity) as GameObject;
			prefab.GetComponent<Famehall>().Init(null);
		    prefab.GetComponent<Famehall>().Show(null);
	    }

        public void DisableTutorialElements()
        {
            closeButton.controlIsEnabled = false;
            FamehallElement[] elements = SceneUtils.FindObjectsOfType<FamehallElement>();
            foreach(FamehallElement element in elements)
            {
                // Only the element whose set id is SC0001 keeps its touch handler; every other
                // element has it cleared, and the close button is locked as well.
                if(element.GetSetId() != "SC0001")
                {
                    element.DisableElement();
                }
            }
        }

        public void EnableTutorialElements()
        {
            closeButton.controlIsEnabled = true;
            FamehallElement[] elements = SceneUtils.FindObjectsOfType<FamehallElement>();
            foreach (FamehallElement element in elements)
            {
                element.EnableElement();
            }
        }

    }
}
