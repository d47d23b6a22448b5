/*
 * Credits screen that fades a background in, scrolls the developers text, and fades back out on a
 * tap. Create instantiates the prefab and calls Show; when the show transition ends, Init starts
 * the scroller and Update drives the "_Age" shader value from ageStart to ageEnd. After fadeTime
 * the background accepts touches; a tap on it starts the reverse fade, and Hide then destroys the
 * object.
 */
using System;
using UnityEngine;
using Veltafen.DataResources;


namespace Veltafen
{
    [AddComponentMenu("Game/Panels/Credits Panel")]
	[RequireComponent(typeof(UIPanel))]
	public class CreditsPanel : Singleton<CreditsPanel>, IPanel, IHudPanel<object>
	{
        public const string PANEL_NAME = "CREDITS_PANEL";
		
		[SerializeField]
		TextScroller textScroller;
		
		[SerializeField] GameObject back;
		
		bool 	inStarted	=	false;
		bool	outStarted	=	false;
		float 	timer		=	0;
		/// <summary>
		/// Set by the first accepted tap so that a second tap cannot restart the fade-out.
		/// </summary>
		bool	clicked		=	false;
		
		[SerializeField]
		float	ageStart	=	27.0f;
		[SerializeField]
		float	ageEnd		=	-21.0f;
		[SerializeField]
		float	fadeTime	=	4.0f;

		public void Init(object initData)
		{
			textScroller.StartScroll(Res.GetDevelopersString());
		}
		
		public void Show(Action completeAction)
        {
            Game.GetWindowState().AddWindow(PANEL_NAME);
            
			this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
            {
                if (completeAction != null)
                {
                    completeAction();
                }
				
                Init(null);
				
				timer		=	0;
				inStarted	=	true;
            });
            this.Panel().BringInForward();
        }
        
        public void Hide(Action<object> completeAction)
        {
			this.Panel().AddTempTransitionDelegate((UIPanelBase p, EZTransition t) => 
            {
                Game.GetWindowState().RemoveWindow(PANEL_NAME);
                
                if (completeAction != null)
                {
                    completeAction(null);
                }
                
                Destroy(this.gameObject);
            });
            this.Panel().DismissForward();
        }
        
		void Update()
        {
			if (inStarted)
			{
				timer += Time.deltaTime;	
				
				// Mathf.Lerp clamps its fraction to 0..1; with the defaults, timer 1 of 4 gives 27
				// + (−21 − 27) × 0.25 = 15, and any overshoot past fadeTime stays at −21.
				float age			=	Mathf.Lerp(ageStart, ageEnd, timer / (float)fadeTime);
				back.GetComponent<Renderer>().material.SetFloat("_Age", age);
				
				if(timer >= fadeTime)
				{
					inStarted	=	false;
					// OnTouch is only hooked up once the fade-in ends, so taps made during it are
					// not handled.
					back.GetComponent<InputHandler>().RegisterAction(OnTouch);
				}
				
			}
			
			if (outStarted)
			{
				timer += Time.deltaTime;
				
				float age			=	Mathf.Lerp(ageEnd, ageStart, timer / (float)fadeTime);
				back.GetComponent<Renderer>().material.SetFloat("_Age", age);
				
				
				if(timer >= fadeTime)
				{
					outStarted	=	false;
					Hide(null);
				}
			}
		}
		
		void OnTouch(Vector2 pos)
		{
			if (SceneUtils.MainCameraRaycastName(pos) == back.name && !clicked)
			{
				clicked			=	true;
				// Resetting timer lets the fade-out reuse it from 0.
				timer			=	0;
				
				textScroller.EmptyText();
				outStarted		=	true;
				
			}
		}
		
		public static void Create()
		{
			GameObject menu =  ObjectUtils.CreateGameObject(PrefabsHolder.GetCreditsPanelPrefab(), 0, 0, -400);
			((CreditsPanel)menu.GetComponent<CreditsPanel>()).Show(null);
		}	
	}	
}
