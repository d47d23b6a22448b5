/*
 * Builds a paged help screen the first time Start runs. It clears the scroll list, adds a contents
 * item, then adds sixteen help pages, each loaded with two localization keys and its page number.
 * The contents button and the first scroll both go to item 0. Whenever the list snaps onto an
 * item, OnSnapped reads that item's page number from whichever container component it carries and
 * passes it to the page-point controller. That controller is initialized with a count of 17, which
 * matches the contents item plus sixteen pages.
 */
using UnityEngine;
using System;
using Veltafen;


namespace Veltafen
{
    public class _Help : Singleton<_Help>, IGameObject
    {

        // INITIALIZED
        protected bool initialized = false;

        // CONTENTS BUTTON
        public UIButton button_contents;

        // PREFAB OF CUSTOM LIST
        public UIScrollList helpScrollList;

        // PREFAB OF LIST ITEM
        public GameObject ScrollContainer_Help_Prefab;
        public GameObject ScrollContainer_HelpContests_Prefab;

        // PREFAB OF POINTS
        public Vector3 pointPosition;
        /// <summary>
        /// Page-indicator controller, created with the object. It stays inert until Init runs at
        /// the end of Start, so OnSnapped should only fire after the list has been built.
        /// </summary>
        private PagePointController poinrController = new PagePointController();


        /// <summary>
        /// Start is public, so the initialized guard keeps a second call from rebuilding and
        /// duplicating the seventeen list items.
        /// </summary>
        public void Start()
        {

            if (!initialized)
            {
                // The flag is set before any list work, so an exception partway through still
                // blocks a retry.
                initialized = true;    

                // CLEAR SCROLL LIST
                helpScrollList.ClearList(true);

                // ADD CONTESTS
                IUIListObject buttons = helpScrollList.CreateItem(ScrollContainer_HelpContests_Prefab);
                // Created first, so the contents item sits at list index 0, which is the index
                // both scroll calls below target.
                buttons.gameObject.GetComponent<HelpContastsContainer>().Init(helpScrollList, 0);


                // ==============================
                // LOAD PAGES PREFABS
                // ============================

                // PAGE 1
                IUIListObject containerHelp1 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                // Load gets two localization keys and a page number. Creation order equals page
                // number, so page N lands at list index N; for example, "Loc_HelpP_map" with 6 is
                // the seventh item. A new page must keep this order, and it needs the 17 below and
                // the 16 in OnSnapped raised to match.
                containerHelp1.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_findObj", "Loc_HelpP_findObjText", 1);

                // PAGE 2
                IUIListObject containerHelp2 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp2.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_pass", "Loc_HelpP_passText", 2);

                // PAGE 3
                IUIListObject containerHelp3= helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp3.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_use", "Loc_HelpP_useText", 3);

                // PAGE 4
                IUIListObject containerHelp4 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp4.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_tools", "Loc_HelpP_toolsText", 4);

                // PAGE 5
                IUIListObject containerHelp5 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp5.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_mode", "Loc_HelpP_modeText", 5);

                // PAGE 6
                IUIListObject containerHelp6 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp6.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_map", "Loc_HelpP_mapText", 6);

                // PAGE 7
                IUIListObject containerHelp7 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp7.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_storyQ", "Loc_HelpP_storyQText", 7);
                
                // PAGE 8
                IUIListObject containerHelp8 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp8.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_qitem", "Loc_HelpP_qitemText", 8);

                // PAGE 9
                IUIListObject containerHelp9 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp9.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_storyColl", "Loc_HelpP_storyCollText", 9);

                // PAGE 10
                IUIListObject containerHelp10 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp10.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_we", "Loc_HelpP_weText", 10);

                // PAGE 11
                IUIListObject containerHelp11 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp11.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_wb", "Loc_HelpP_wbText", 11);

                // PAGE 12
                IUIListObject containerHelp12 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp12.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_quests", "Loc_HelpP_questsText", 12);

                // PAGE 13
                IUIListObject containerHelp13 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp13.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_collections", "Loc_HelpP_collectionsText", 13);

                // PAGE 14
                IUIListObject containerHelp14 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp14.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_levelup", "Loc_HelpP_levelupText", 14);

                // PAGE 15
                IUIListObject containerHelp15 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp15.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_asNetw", "Loc_HelpP_asNetwText", 15);

                // PAGE 16
                IUIListObject containerHelp16 = helpScrollList.CreateItem(ScrollContainer_Help_Prefab);
                containerHelp16.gameObject.GetComponent<HelpContainer>().Load("Loc_HelpP_inEndOfStory", "Loc_HelpP_inEndOfStoryText", 16);



                // SWITCH TO CONTESTS
                button_contents.SetValueChangedDelegate((btn) =>
                {
                    // Pressing the contents button returns the list to the contents item at index
                    // 0.
                    helpScrollList.ScrollToItem(0, 1.0f);
                 }
                );

                // Sets the button to opaque white: all four channels are 1.
                button_contents.SetColor(new Color(1f,1f,1f,1f));

                // SCROLL TO FIRST PAGE
                helpScrollList.ScrollToItem(0, 1.0f);
                // Registered after the whole list is built. Each snap reports the item the list
                // settled on.
                helpScrollList.AddItemSnappedDelegate(OnSnapped);

                // CREATE POINTS PREFAB
                poinrController.Init(this, pointPosition, 17);
            }
        }


        // ==============================
        // SNAPED THIS PAGE OF SCROLL
        // ==============================
        private void OnSnapped(IUIListObject obj)
        {
            // Gets the snapped item's page number, from 0 for contents to 16 for the last page.
            int T;
            // INIT POINTS
            if (obj.gameObject.GetComponent<HelpContainer>() == null)
            {
                // An item without a HelpContainer is treated as the contents item, which is the
                // only item built from the other prefab.
                T = obj.gameObject.GetComponent<HelpContastsContainer>().pageNumber;
            }
            else
            {
                T = obj.gameObject.GetComponent<HelpContainer>().pageNumber;
            }
            // Only numbers from 0 to 16 reach the controller. That covers the seventeen items
            // counted in the Init call, and any other value is silently ignored.
            if (T >= 0 && T <= 16)
            {
                // MonoBehaviour's print writes to the Unity console on every snap.
                print("SELECT PAGE: " + T);
                poinrController.SelectPage(T);
            }
        }


        /// <summary>
        /// GetGameObject
        /// </summary>
        /// <returns> GameObject </returns>
        public GameObject GetGameObject()
        {
            // Exposes the host GameObject through the IGameObject interface.
            return this.gameObject;
        }


        void OnEnable()
        {
        }

        // == Memory cleaning
        void OnDestroy()
        {  
            // Clears the scene and prefab references when the object is destroyed. The initialized
            // flag is left as it is.
            button_contents = null;
            helpScrollList = null;
            // After this, a late OnSnapped call would find the controller null.
            poinrController = null;
            ScrollContainer_Help_Prefab = null;
            ScrollContainer_HelpContests_Prefab = null;
            
        }
    }


}
