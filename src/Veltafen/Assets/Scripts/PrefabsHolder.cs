/*
 * Keeps a process-wide set of prefab GameObjects for panels, dialogs, effects, icons and tutorial
 * markers, each in its own private static field that starts out null. Each getter passes its field
 * by reference to one of the Utils loaders (LoadPrefab, LoadPanelPrefab, LoadDialogPrefab or
 * LoadTextPrefab) along with a resource name, then returns whatever the field holds. The loader
 * therefore decides how and when a field is filled, and this class only hands back the result. A
 * few getters choose between two resource names by reading GameSettings or CrSettings flags at
 * call time. The matching Unload methods only set a field back to null, so the next getter call
 * hands the loader an empty field again.
 */
using UnityEngine;

namespace Veltafen
{
    /// <summary>
    /// Static, so every field below is shared by the whole process and there is no instance to
    /// create or pass around; all access goes through the getters and Unload methods.
    /// </summary>
    public static class PrefabsHolder
    {
        /// <summary>
        /// Shared by GetCenteredSpriteTextSz60Prefab and GetSearchableSpriteTextPrefab, so
        /// UnloadCenteredSpriteTextSz60Prefab clears what both of them return.
        /// </summary>
        private static GameObject centeredSpriteTextSz60Prefab;

        //Effects:
        private static GameObject takeSearchableObjectParticlesPrefab;
        private static GameObject bezierParticlesPrefab;

        //Panels:
        private static GameObject darkPanelPrefab;

        //Icons:
        private static GameObject silverIconPrefab;
        private static GameObject goldIconPrefab;
        private static GameObject expIconPrefab;

        //Shop
        private static GameObject storePanelPrefab;

        //Inventory
        private static GameObject inventoryPanelPrefab;

        //Avatar
        private static GameObject avatarPanelPrefab;

        //Help
        private static GameObject helpPanelPrefab;

        //Journal
        private static GameObject journalPanelPrefab;
        /// <summary>
        /// Filled from Objects/DarkTexture. darkTexturePrefab1 below is a separate field filled
        /// from Objects/BlackTexture, and UnloadDarkTexturePrefab clears only this one.
        /// </summary>
        private static GameObject darkTexturePrefab;
        private static GameObject darkTexturePrefab1;
        private static GameObject buttonWithTextPrefab;

        //kill enemy panel
        private static GameObject killEnemyPanelPrefab;

        // patient reward panel
        private static GameObject patientRewardPanelPrefab;

        // collection panel
        private static GameObject collectionPanelPrefab;

        //dots prefabs
        private static GameObject dotOnPrefab;

        private static GameObject dotOffPrefab;

        //particles effects
        private static GameObject chargeParticlesEffectPrefab;
        private static GameObject androidBordersPrefab;

        /// <summary>
        /// Holds whichever bank prefab GetBankPrefab asked for, Panels/LocalBank or Panels/Bank,
        /// depending on GameSettings.LocalBank at the time of that call.
        /// </summary>
        private static GameObject bankPrefab;

        //pause
        private static GameObject strikePrefab;

        //confirmDialog
        private static GameObject confirmDialogPrefab;

        //net
        private static GameObject socialPanel;
        /// <summary>
        /// Cleared by UnloadWaitOperationObjectPrefab. No network setting is involved in loading
        /// it, despite its place under the net heading.
        /// </summary>
        private static GameObject waitOperationObject;
        private static GameObject sendMessagePanelPrefab;
        private static GameObject friendWallPanelPrefab;
        private static GameObject textFieldDialogPrefab;
        private static GameObject askFriendsPanelPrefab;
        private static GameObject giftFriendsPanelPrefab;
        private static GameObject chargeElementInfoPanel;

        //new quest system
        private static GameObject questDialogPanel;

        private static GameObject questOwnerPanel;

        private const string PHONE_PATH = "iPhone/";

        private static GameObject contourParticles;

        private static GameObject giftsPanelPrefab;

        private static GameObject enterRoomPanel;
        private static GameObject exitRoomPanel;
        private static GameObject storyCollectionPanel;
        private static GameObject circlesEffectPrefab;

        private static GameObject buyProductDialogPrefab;

        //objectives
        private static GameObject objectivePanelPrefab;

        //FullStoryCollectionPanel
        private static GameObject fullStoryCollectionPanelPrefab;

        //MessageBoxPanel
        private static GameObject messageBoxPanelPrefab;
        private static GameObject soParticlesPrefab;
        private static GameObject addedCollectionElementPanelPrefab;
        private static GameObject questStartedTextPanelPrefab;
        private static GameObject levelUpPanelPrefab;

        //famehall
        private static GameObject famehallPrefab;

        //emptySprite
        private static GameObject emptySpritePrefab;

        //finding cE
        private static GameObject findCollectionElementRewardPanelPrefab;

        //side quests
        private static GameObject sideQuestRewardPanelPrefab;

        //Paused
        private static GameObject pausedPanelPrefab;

        private static GameObject dailyBonusPanelPrefab;

        private static GameObject enemyRewardPanelPrefab;
        private static GameObject actionMessageBoxPanelPrefab;
        private static GameObject collectionFullDialogPrefab;
        private static GameObject chargedCollectionRewardPanelPrefab;

        // Settings panel
        private static GameObject settingsPanelPrefab;

        private static GameObject screenshotPanelPrefab;
        private static GameObject waitPlankPrefab;
        private static GameObject fullscreenColliderPrefab;
        private static GameObject tutorialTextPanelPrefab;
        private static GameObject lookArrowPrefab;
        private static GameObject tapArrowPrefab;
        private static GameObject spotPrefab;
        private static GameObject spot4Prefab;
        private static GameObject spot2Prefab;
        private static GameObject loadLevelPanelPrefab;
        /// <summary>
        /// A single field serves every splash screen name, so each GetSpleshScreenPrefab call
        /// writes into the same slot, whatever text it is given.
        /// </summary>
        private static GameObject loadSpleshSccreenPrefab;
        private static GameObject renewableQuestRewardPanelPrefab;

        //StoryAnimationPanel
        private static GameObject storyAnimationPanelPrefab;

        private static GameObject bankWaitPlank;

        //infoDialog
        private static GameObject infoIconDialogPrefab;

        //credits panel
        private static GameObject creditsPanel;

        private static GameObject infoIconDialogYesNoPrefab;

        private static GameObject redPerspectivePrefab;

        private static GameObject noteTextPrefab;
        private static GameObject achievmentPanelPrefab;
        private static GameObject achievmentRankRewardPanelPrefab;

        private static GameObject notePanel;

        private static GameObject starPrefab;
        private static GameObject msItemPanelPrefab;
        private static GameObject msPlayerMindPanelPrefab;
        private static GameObject expSilverRewardPanelPrefab;
        private static GameObject moviePanelPrefab;
        private static GameObject learningPanelPrefab;
        private static GameObject manualArrowPrefab;
        private static GameObject manualArrowLookPrefab;
        private static GameObject manualArrowTapPrefab;
        private static GameObject storeBuyUseDialogPrefab;

        private static GameObject inputNameDialogPrefab;

        private static GameObject HotOfferPanelPrefab;

        private static GameObject nightSpotPrefab;
        private static GameObject pausePrefab;

        private static GameObject hourBonusPanelPrefab;
        private static GameObject hourBonusTimerPanelPrefab;
        private static GameObject alchemyPanelPrefab;
        private static GameObject alchemyParticles;
        private static GameObject discountPanelPrefab;
        private static GameObject blocksPanelPrefab;
        private static GameObject firstPurchaseBonusPanelPrefab;
        private static GameObject endOfStoryMessagePanelPrefab;
        /// <summary>
        /// GetBankBonusPanelPrefab fills this field, and no Unload method in this class clears it.
        /// </summary>
        private static GameObject bankBonusPanelPrefab;


        /// <summary>
        /// Loads through plain LoadPrefab with a Panels/ folder path rather than through
        /// LoadPanelPrefab. No matching Unload method exists in this class.
        /// </summary>
        public static GameObject GetBlocksPanelPrefab()
        {
            Utils.LoadPrefab(ref blocksPanelPrefab, "Panels/BlocksPanel");
            return blocksPanelPrefab;
        }

        public static GameObject GetAlchemyParticlesPrefab()
        {
            // Nothing in this class clears alchemyParticles, so once the loader sets it, the
            // reference stays for the rest of the run.
            Utils.LoadPrefab(ref alchemyParticles, "Prefabs/AlchemyParticles");
            return alchemyParticles;
        }

        public static GameObject GetAlchemyPanelPrefab()
        {
            // The flag is read on every call. With network features on, the panel comes through
            // LoadPanelPrefab by its bare name; otherwise it comes through LoadPrefab from the
            // NoNetwork variant. Both branches write the same field, so the caller gets a single
            // reference whichever variant was picked.
            if (GameSettings.EnableNetworkFeature)
                Utils.LoadPanelPrefab(ref alchemyPanelPrefab, "AlchemyPanel");
            else
                Utils.LoadPrefab(ref alchemyPanelPrefab, "Panels/AlchemyPanelNoNetwork");
            return alchemyPanelPrefab;
        }

        public static void UnloadAlchemyPanelPrefab()
        {
            // Only the reference held here is dropped. The next GetAlchemyPanelPrefab call hands
            // the loader a null field and returns whatever the loader stores in it.
            alchemyPanelPrefab = null;
        }

        public static GameObject GetNightSpotPrefab()
        {
            // The field is returned right after the loader call, so if the loader leaves it null,
            // the caller receives null too.
            Utils.LoadPrefab(ref nightSpotPrefab, "Prefabs/NightSpot");
            return nightSpotPrefab;
        }

        public static GameObject GetInputNameDialogPrefab()
        {
            // Dialog prefabs go through LoadDialogPrefab with a bare name. Which folder that name
            // resolves to is decided in Utils, not here.
            Utils.LoadDialogPrefab(ref inputNameDialogPrefab, "InputNameDialog");
            return inputNameDialogPrefab;
        }

        public static GameObject GetStoreBuyUseDialogPrefab()
        {
            // Paired with UnloadStoreBuyUseDialogPrefab below, which drops this reference once the
            // dialog is no longer needed.
            Utils.LoadDialogPrefab(ref storeBuyUseDialogPrefab, "StoreBuyUseDialog");
            return storeBuyUseDialogPrefab;
        }

        public static void UnloadStoreBuyUseDialogPrefab()
        {
            storeBuyUseDialogPrefab = null;
        }

        public static GameObject GetManualArrowLookPrefab()
        {
            // One of three manual arrow prefabs (plain, Look and Tap), each loaded independently
            // into its own field. None of them has an Unload method in this class.
            Utils.LoadPrefab(ref manualArrowLookPrefab, "Prefabs/ManualArrowLook");
            return manualArrowLookPrefab;
        }

        public static GameObject GetManualArrowTapPrefab()
        {
            Utils.LoadPrefab(ref manualArrowTapPrefab, "Prefabs/ManualArrowTap");
            return manualArrowTapPrefab;
        }

        public static GameObject GetExpSilverRewardPanelPrefab()
        {
            // Reward panel loaded by bare name through LoadPanelPrefab.
            // UnloadExpSilverRewardPanelPrefab is its counterpart.
            Utils.LoadPanelPrefab(ref expSilverRewardPanelPrefab, "ExpSilverRewardPanel");
            return expSilverRewardPanelPrefab;
        }

        public static void UnloadExpSilverRewardPanelPrefab()
        {
            expSilverRewardPanelPrefab = null;
        }

        public static GameObject GetMSPlayerMindPanelPrefab()
        {
            // The path includes the MS subfolder under Panels, the same folder GetNotePanelPrefab
            // reads from.
            Utils.LoadPrefab(ref msPlayerMindPanelPrefab, "Panels/MS/MSPlayerMindPanel");
            return msPlayerMindPanelPrefab;
        }

        public static GameObject GetMSItemPanelPrefab()
        {
            // Despite the MS prefix in its name, this panel is read from Panels/ directly and not
            // from the Panels/MS subfolder.
            Utils.LoadPrefab(ref msItemPanelPrefab, "Panels/MSItemPanel");
            return msItemPanelPrefab;
        }

        /// <summary>
        /// A property rather than a Get method, but its getter follows the same pattern: it loads
        /// into the field and then returns it, so every read of StarPrefab goes through the loader
        /// call.
        /// </summary>
        public static GameObject StarPrefab
        {
            get
            {
                Utils.LoadPrefab(ref starPrefab, "Prefabs/Star");
                return starPrefab;
            }
        }

        public static GameObject GetBankWaitPlankPrefab()
        {
            // Kept apart from the field and resource used by GetWaitPlankPrefab; the two planks
            // never share a reference.
            Utils.LoadPrefab(ref bankWaitPlank, "Panels/BankWaitPlank");
            return bankWaitPlank;
        }

        public static GameObject GetCenteredSpriteTextSz60Prefab()
        {
            // This is the only getter in the class that goes through LoadTextPrefab. Its bare name
            // is resolved by that loader.
            Utils.LoadTextPrefab(ref centeredSpriteTextSz60Prefab, "Txt_CenteredSz60");
            return centeredSpriteTextSz60Prefab;
        }

        public static void UnloadCenteredSpriteTextSz60Prefab()
        {
            // GetSearchableSpriteTextPrefab returns this same field, so clearing it also affects
            // that getter's next result.
            centeredSpriteTextSz60Prefab = null;
        }

        public static GameObject GetSearchableSpriteTextPrefab()
        {
            // A pure alias that delegates to GetCenteredSpriteTextSz60Prefab, so both getters
            // share one field, one loader call and one Unload method.
            return GetCenteredSpriteTextSz60Prefab();
        }

        public static GameObject GetTakeSearchableObjectParticlesPrefab()
        {
            // Particle effects are read from the Effects/ folder through plain LoadPrefab.
            Utils.LoadPrefab(ref takeSearchableObjectParticlesPrefab, "Effects/Ptcl_SOTake");
            return takeSearchableObjectParticlesPrefab;
        }

        public static void UnloadSearchableObjectParticlesPrefab()
        {
            // Despite the missing Take in its name, this clears
            // takeSearchableObjectParticlesPrefab, the field filled by
            // GetTakeSearchableObjectParticlesPrefab.
            takeSearchableObjectParticlesPrefab = null;
        }

        public static GameObject GetBezierParticlesPrefab()
        {
            Utils.LoadPrefab(ref bezierParticlesPrefab, "Effects/Ptcl_Bezier");
            return bezierParticlesPrefab;
        }

        public static void UnloadBezierParticlesPrefab()
        {
            bezierParticlesPrefab = null;
        }

        public static GameObject GetDarkPanelPrefab()
        {
            // DarkPanel under Panels/ is a different resource and field from the two dark textures
            // under Objects/.
            Utils.LoadPrefab(ref darkPanelPrefab, "Panels/DarkPanel");
            return darkPanelPrefab;
        }

        public static GameObject GetSilverIconPrefab()
        {
            // Silver, gold and exp icons are three independent fields read from Icons/ with
            // lowercase names. None of them has an Unload method here.
            Utils.LoadPrefab(ref silverIconPrefab, "Icons/silver");
            return silverIconPrefab;
        }

        public static GameObject GetGoldIconPrefab()
        {
            Utils.LoadPrefab(ref goldIconPrefab, "Icons/gold");
            return goldIconPrefab;
        }

        public static GameObject GetExpIconPrefab()
        {
            Utils.LoadPrefab(ref expIconPrefab, "Icons/exp");
            return expIconPrefab;
        }

        public static GameObject GetStorePrefab()
        {
            // Fills storePanelPrefab. The matching clear is UnloadStorePanelPrefab near the end of
            // the class, which also logs the cleared value.
            Utils.LoadPanelPrefab(ref storePanelPrefab, "ShopPanel");
            return storePanelPrefab;
        }

        public static GameObject GetInventoryPrefab()
        {
            // Fills inventoryPanelPrefab, which UnloadInventoryPanelPrefab near the end of the
            // class sets back to null.
            Utils.LoadPanelPrefab(ref inventoryPanelPrefab, "InventoryPanel");
            return inventoryPanelPrefab;
        }

        public static GameObject GetDarkTexturePrefab()
        {
            Utils.LoadPrefab(ref darkTexturePrefab, "Objects/DarkTexture");
            return darkTexturePrefab;
        }

        public static GameObject GetDarkTexturePrefab1()
        {
            // Loads Objects/BlackTexture into darkTexturePrefab1. UnloadDarkTexturePrefab does not
            // touch this field.
            Utils.LoadPrefab(ref darkTexturePrefab1, "Objects/BlackTexture");
            return darkTexturePrefab1;
        }

        public static void UnloadDarkTexturePrefab()
        {
            // Clears only darkTexturePrefab. The BlackTexture reference in darkTexturePrefab1 is
            // kept.
            darkTexturePrefab = null;
        }

        public static GameObject GetButtonWithTextPrefab()
        {
            Utils.LoadPrefab(ref buttonWithTextPrefab, "Buttons/ButtonWithText");
            return buttonWithTextPrefab;
        }

        public static GameObject GetKillEnemyPanelPrefab()
        {
            // Fills killEnemyPanelPrefab by bare panel name. UnloadKillEnemyPanelPrefab clears it.
            Utils.LoadPanelPrefab(ref killEnemyPanelPrefab, "KillEnemyPanel");
            return killEnemyPanelPrefab;
        }

        public static void UnloadKillEnemyPanelPrefab()
        {
            killEnemyPanelPrefab = null;
        }

        public static GameObject GetPatientRewardPanelPrefab()
        {
            Utils.LoadPanelPrefab(ref patientRewardPanelPrefab, "PatientRewardPanel");
            return patientRewardPanelPrefab;
        }

        public static void UnloadPatientRewardPanelPrefab()
        {
            patientRewardPanelPrefab = null;
        }

        public static GameObject GetCollectionPanelPrefab()
        {
            // Same network switch as the alchemy panel. With EnableNetworkFeature false, the
            // NoNetwork resource is read from Panels/; either way the result lands in
            // collectionPanelPrefab, which UnloadCollectionPanelPrefab clears.
            if (GameSettings.EnableNetworkFeature)
                Utils.LoadPanelPrefab(ref collectionPanelPrefab, "CollectionPanel");
            else
                Utils.LoadPrefab(ref collectionPanelPrefab, "Panels/CollectionPanelNoNetwork");
            return collectionPanelPrefab;
        }

        public static GameObject GetHelpPanelPrefab()
        {
            // The branch order is reversed here compared with the other network switches. The
            // negated flag sends offline builds to Panels/InformationNoNews through LoadPrefab,
            // while networked builds get InformationPanel through LoadPanelPrefab.
            if (!GameSettings.EnableNetworkFeature)
                Utils.LoadPrefab(ref helpPanelPrefab, "Panels/InformationNoNews");
            else
                Utils.LoadPanelPrefab(ref helpPanelPrefab, "InformationPanel");

            return helpPanelPrefab;
        }

        public static void UnloadHelpPanelPrefab()
        {
            helpPanelPrefab = null;
        }

        public static GameObject GetJournalPanelPrefab()
        {
            // Fills journalPanelPrefab. UnloadJournalPanelPrefab is its counterpart.
            Utils.LoadPanelPrefab(ref journalPanelPrefab, "JournalPanel");
            return journalPanelPrefab;
        }

        public static void UnloadJournalPanelPrefab()
        {
            journalPanelPrefab = null;
        }

        public static GameObject GetAvatarPanelPrefab()
        {
            // Switches on CrSettings.EnableStandaloneBuild rather than a GameSettings flag.
            // Standalone builds get Panels/ProfilePanel and other builds get AvatarPanel; both are
            // stored in avatarPanelPrefab.
            if (CrSettings.EnableStandaloneBuild)
                Utils.LoadPrefab(ref avatarPanelPrefab, "Panels/ProfilePanel");
            else
                Utils.LoadPanelPrefab(ref avatarPanelPrefab, "AvatarPanel");
            return avatarPanelPrefab;
        }

        public static void UnloadAvatarPanelPrefab()
        {
            avatarPanelPrefab = null;
        }

        public static GameObject GetDotOnPrefab()
        {
            // DotOn and DotOff are separate fields, so a caller that shows both states gets two
            // distinct prefab references.
            Utils.LoadPrefab(ref dotOnPrefab, "Objects/DotOn");
            return dotOnPrefab;
        }

        public static GameObject GetDotOffPrefab()
        {
            Utils.LoadPrefab(ref dotOffPrefab, "Objects/DotOff");
            return dotOffPrefab;
        }

        public static GameObject GetChargeParticlesEffectPrefab()
        {
            Utils.LoadPrefab(ref chargeParticlesEffectPrefab, "Effects/Charge");
            return chargeParticlesEffectPrefab;
        }

        public static GameObject GetAndroidBordersPrefab()
        {
            // The resource sits in its own AndroidBorders folder rather than in one of the shared
            // folders used above.
            Utils.LoadPrefab(ref androidBordersPrefab, "AndroidBorders/AndroidBorders");
            return androidBordersPrefab;
        }

        public static GameObject GetBankPrefab()
        {
            // With GameSettings.LocalBank true, the path becomes Panels/LocalBank; with false, it
            // becomes Panels/Bank. Both land in bankPrefab, which is read on every call.
            Utils.LoadPrefab(ref bankPrefab, GameSettings.LocalBank ? "Panels/LocalBank" : "Panels/Bank");
            return bankPrefab;
        }

        public static void UnloadBankPrefab()
        {
            // Clears whichever bank variant was last stored, so the next GetBankPrefab call starts
            // again from a null field.
            bankPrefab = null;
        }

        // Pause

        public static GameObject GetStrikePrefab()
        {
            // Listed under the Pause heading, but no Unload method in this class clears
            // strikePrefab.
            Utils.LoadPrefab(ref strikePrefab, "Objects/Strike");
            return strikePrefab;
        }

        public static GameObject GetConfirmDialogPrefab()
        {
            // Fills confirmDialogPrefab through LoadDialogPrefab. UnloadConfirmDialogPrefab is its
            // counterpart.
            Utils.LoadDialogPrefab(ref confirmDialogPrefab, "ConfirmDialog");
            return confirmDialogPrefab;
        }

        public static void UnloadConfirmDialogPrefab()
        {
            confirmDialogPrefab = null;
        }

        public static GameObject GetPauseObjectPrefab()
        {
            // pausePrefab comes from Objects/PauseObject and is distinct from pausedPanelPrefab,
            // which GetPausedPanelPrefab fills from Panels/.
            Utils.LoadPrefab(ref pausePrefab, "Objects/PauseObject");
            return pausePrefab;
        }

        //network

        public static GameObject GetWaitOperationObjectPrefab()
        {
            // Fills waitOperationObject from Objects/. UnloadWaitOperationObjectPrefab clears it.
            Utils.LoadPrefab(ref waitOperationObject, "Objects/WaitOperationObject");
            return waitOperationObject;
        }

        public static void UnloadWaitOperationObjectPrefab()
        {
            waitOperationObject = null;
        }

        public static GameObject GetNetworkPanelPrefab()
        {
            // The result is stored in socialPanel rather than in a field named after the network
            // panel. UnloadNetworkPanelPrefab clears that same field.
            Utils.LoadPanelPrefab(ref socialPanel, "NetworkPanel");
            return socialPanel;
        }

        public static GameObject GetSendMessagePanelPrefab()
        {
            // Loaded with plain LoadPrefab from Panels/, while most neighbouring social panels go
            // through LoadPanelPrefab.
            Utils.LoadPrefab(ref sendMessagePanelPrefab, "Panels/SendMessagePanel");
            return sendMessagePanelPrefab;
        }

        public static GameObject GetFriendWallPanelPrefab()
        {
            // No Unload method in this class clears friendWallPanelPrefab.
            Utils.LoadPanelPrefab(ref friendWallPanelPrefab, "FriendWallPanel");
            return friendWallPanelPrefab;
        }

        public static GameObject GetTextFieldDialogPrefab()
        {
            Utils.LoadDialogPrefab(ref textFieldDialogPrefab, "TextFieldDialog");
            return textFieldDialogPrefab;
        }

        /// <summary>
        /// The getter name lacks the Prefab suffix, but it returns the prefab field just like the
        /// other getters.
        /// </summary>
        public static GameObject GetAskFriendsPanel()
        {
            Utils.LoadPanelPrefab(ref askFriendsPanelPrefab, "AskFriendsPanel");
            return askFriendsPanelPrefab;
        }

        public static GameObject GetGiftFriendsPanel()
        {
            // Fills giftFriendsPanelPrefab, a different field from giftsPanelPrefab, which is used
            // by GetGiftsPanelPrefab.
            Utils.LoadPanelPrefab(ref giftFriendsPanelPrefab, "Panels/GiftFriendsPanel");
            return giftFriendsPanelPrefab;
        }

        public static GameObject GetChargeElementInfoPanel()
        {
            // The getter name lacks the Prefab suffix; it returns the chargeElementInfoPanel
            // field.
            Utils.LoadPanelPrefab(ref chargeElementInfoPanel, "ChargeElementInfoPanel");
            return chargeElementInfoPanel;
        }

        //quests
        public static GameObject GetQuestDialogPanelPrefab()
        {
            // Fills questDialogPanel from Panels/. UnloadQuestDialogPanelPrefab sets it back to
            // null.
            Utils.LoadPrefab(ref questDialogPanel, "Panels/QuestDialogPanel");
            return questDialogPanel;
        }

        public static void UnloadQuestDialogPanelPrefab()
        {
            questDialogPanel = null;
        }

        public static GameObject GetQuestOwnerPanelPrefab()
        {
            // Fills questOwnerPanel from Panels/. UnloadQuestOwnerPanelPrefab is its counterpart.
            Utils.LoadPrefab(ref questOwnerPanel, "Panels/QuestOwnerPanel");
            return questOwnerPanel;
        }

        public static void UnloadQuestOwnerPanelPrefab()
        {
            questOwnerPanel = null;
        }

        //particles
        public static GameObject GetContourParticles()
        {
            // Contour particles come from Effects/. No Unload method here clears the field.
            Utils.LoadPrefab(ref contourParticles, "Effects/Contour");
            return contourParticles;
        }

        public static GameObject GetGiftsPanelPrefab()
        {
            // The matching clear is UnloadGiftPanelPrefab, singular, near the end of the class.
            Utils.LoadPanelPrefab(ref giftsPanelPrefab, "GiftsPanel");
            return giftsPanelPrefab;
        }

        public static GameObject GetEnterRoomPanelPrefab()
        {
            // Stored in enterRoomPanel. UnloadEnterRoomPanelPrefab clears it and logs the result.
            Utils.LoadPanelPrefab(ref enterRoomPanel, "EnterRoomPanel");
            return enterRoomPanel;
        }

        public static GameObject GetExitRoomPanelPrefab()
        {
            // Stored in exitRoomPanel. UnloadExitRoomPanelPrefab clears it and logs the result.
            Utils.LoadPanelPrefab(ref exitRoomPanel, "ExitRoomPanel");
            return exitRoomPanel;
        }

        public static GameObject GetStoryCollectionPanelPrefab()
        {
            // Kept separate from the full story collection prefab returned by
            // GetFullStoryCollectionPanelPrefab; the two never share a field.
            Utils.LoadPanelPrefab(ref storyCollectionPanel, "StoryCollectionPanel");
            return storyCollectionPanel;
        }

        public static GameObject GetCirclesEffectPrefab()
        {
            Utils.LoadPrefab(ref circlesEffectPrefab, "Effects/CirclesEffect");
            return circlesEffectPrefab;
        }

        //big dialogs

        public static GameObject GetBuyProductDialogPrefab()
        {
            // Fills buyProductDialogPrefab through LoadDialogPrefab. Nothing in this class clears
            // it.
            Utils.LoadDialogPrefab(ref buyProductDialogPrefab, "BuyProductDialog");
            return buyProductDialogPrefab;
        }

        // Objective
        public static GameObject GetObjectivePanelPrefab()
        {
            Utils.LoadPanelPrefab(ref objectivePanelPrefab, "ObjectivePanel");
            return objectivePanelPrefab;
        }

        //unload
        public static void UnloadObjectivePanelPrefab()
        {
            // Only the objective panel reference is dropped. The next GetObjectivePanelPrefab call
            // hands the loader a null field.
            objectivePanelPrefab = null;
        }

        // FullStoryCollectionPanelPrefab
        public static GameObject GetFullStoryCollectionPanelPrefab()
        {
            Utils.LoadPrefab(ref fullStoryCollectionPanelPrefab, "Panels/FullStoryCollectionPanel");
            return fullStoryCollectionPanelPrefab;
        }

        public static GameObject GetMessageBoxPanelPrefab()
        {
            // The resource name is MessageDialog even though the field and getter say
            // MessageBoxPanel. The action variant below likewise reads ActionMessageDialog.
            Utils.LoadDialogPrefab(ref messageBoxPanelPrefab, "MessageDialog");
            return messageBoxPanelPrefab;
        }

        // SO
        public static GameObject GetSOParticlesPrefab()
        {
            Utils.LoadPrefab(ref soParticlesPrefab, "Effects/SOParticles");
            return soParticlesPrefab;
        }

        public static void UnloadSOParticlePrefab()
        {
            // The singular name still clears soParticlesPrefab, the field filled by
            // GetSOParticlesPrefab.
            soParticlesPrefab = null;
        }

        //CollectionElement Added
        public static GameObject GetAddedCollectionElementPanelPrefab()
        {
            // Fills addedCollectionElementPanelPrefab. UnloadAddedCollectionElementPanelPrefab
            // clears it.
            Utils.LoadPanelPrefab(ref addedCollectionElementPanelPrefab, "AddedCollectionElementPanel");
            return addedCollectionElementPanelPrefab;
        }

        public static void UnloadAddedCollectionElementPanelPrefab()
        {
            addedCollectionElementPanelPrefab = null;
        }

        //new quest started text
        public static GameObject GetQuestStartedTextPanelPrefab()
        {
            Utils.LoadPrefab(ref questStartedTextPanelPrefab, "Panels/QuestStartedTextPanel");
            return questStartedTextPanelPrefab;
        }

        //levelUp
        public static GameObject GetLevelUpPanelPrefab()
        {
            // Same network switch as the collection panel. Offline builds read
            // Panels/LevelUpPanelNoNetwork into the same levelUpPanelPrefab field.
            if (GameSettings.EnableNetworkFeature)
                Utils.LoadPanelPrefab(ref levelUpPanelPrefab, "LevelUpPanel");
            else
                Utils.LoadPrefab(ref levelUpPanelPrefab, "Panels/LevelUpPanelNoNetwork");
            return levelUpPanelPrefab;
        }

        public static void UnloadLevelUpPanelPrefab()
        {
            levelUpPanelPrefab = null;
        }

        public static GameObject GetFamehallPrefab()
        {
            // Famehall is read from Panels/ through plain LoadPrefab, and nothing here clears the
            // field.
            Utils.LoadPrefab(ref famehallPrefab, "Panels/Famehall");
            return famehallPrefab;
        }

        public static GameObject GetEmptySpritePrefab()
        {
            // Fills emptySpritePrefab from Prefabs/. No Unload method exists for it.
            Utils.LoadPrefab(ref emptySpritePrefab, "Prefabs/EmptySprite");
            return emptySpritePrefab;
        }

        public static GameObject GetFindCollectionElementPanelPrefab()
        {
            Utils.LoadPanelPrefab(ref findCollectionElementRewardPanelPrefab,
                "Panels/FindCollectionElementQuestRewardWindow");
            return findCollectionElementRewardPanelPrefab;
        }

        public static GameObject GetSideQuestRewardPanelPrefab()
        {
            // Fills sideQuestRewardPanelPrefab. UnloadSideQuestRewardPanelPrefab is its
            // counterpart.
            Utils.LoadPanelPrefab(ref sideQuestRewardPanelPrefab, "SideQuestRewardPanel");
            return sideQuestRewardPanelPrefab;
        }

        public static void UnloadSideQuestRewardPanelPrefab()
        {
            sideQuestRewardPanelPrefab = null;
        }

        //Paused panel
        public static GameObject GetPausedPanelPrefab()
        {

            // The Amazon flag comes from CrSettings and picks PausedPanelAmazon over PausedPanel.
            // Both go to pausedPanelPrefab, which no Unload method clears.
            if (CrSettings.EnableAmazonUnderBuild)
            {
                Utils.LoadPrefab(ref pausedPanelPrefab, "Panels/PausedPanelAmazon");
            }
            else
            {
                Utils.LoadPrefab(ref pausedPanelPrefab, "Panels/PausedPanel");
            }
            
            return pausedPanelPrefab;
        }

        public static GameObject GetDailyBonusPanelPrefab()
        {
            // Fills dailyBonusPanelPrefab. UnloadDailyBonusPanelPrefab clears it.
            Utils.LoadPanelPrefab(ref dailyBonusPanelPrefab, "DailyBonusPanel");
            return dailyBonusPanelPrefab;
        }

        public static void UnloadDailyBonusPanelPrefab()
        {
            dailyBonusPanelPrefab = null;
        }

        public static GameObject GetEnemyRewardPanelPrefab()
        {
            // Fills enemyRewardPanelPrefab, a different field from killEnemyPanelPrefab.
            Utils.LoadPanelPrefab(ref enemyRewardPanelPrefab, "EnemyRewardPanel");
            return enemyRewardPanelPrefab;
        }


        public static void UnloadEnemyRewardPanelPrefab()
        {
            enemyRewardPanelPrefab = null;
        }

        public static GameObject GetActionMessageBoxPanelPrefab()
        {
            // Fills actionMessageBoxPanelPrefab through LoadDialogPrefab.
            // UnloadActionMessageBoxPanelPrefab is its counterpart.
            Utils.LoadDialogPrefab(ref actionMessageBoxPanelPrefab, "ActionMessageDialog");
            return actionMessageBoxPanelPrefab;
        }

        public static void UnloadActionMessageBoxPanelPrefab()
        {
            actionMessageBoxPanelPrefab = null;
        }

        public static GameObject GetCollectionFullDialogPrefab()
        {
            Utils.LoadDialogPrefab(ref collectionFullDialogPrefab, "CollectionFullDialog");
            return collectionFullDialogPrefab;
        }

        public static GameObject GetChargedCollectionRewardPanelPrefab()
        {
            // Fills chargedCollectionRewardPanelPrefab. UnloadChargedCollectionRewardPanelPrefab
            // clears it.
            Utils.LoadPanelPrefab(ref chargedCollectionRewardPanelPrefab, "ChargedCollectionRewardPanel");
            return chargedCollectionRewardPanelPrefab;
        }

        public static void UnloadChargedCollectionRewardPanelPrefab()
        {
            chargedCollectionRewardPanelPrefab = null;
        }

        public static GameObject GetSettingsPanelPrefab()
        {
            // Settings are read from Panels/ through plain LoadPrefab. UnloadSettingsPanelPrefab
            // clears the field.
            Utils.LoadPrefab(ref settingsPanelPrefab, "Panels/SettingsPanel");
            return settingsPanelPrefab;
        }

        public static void UnloadSettingsPanelPrefab()
        {
            settingsPanelPrefab = null;
        }

        public static GameObject GetScreenshotPanelPrefab()
        {
            Utils.LoadPrefab(ref screenshotPanelPrefab, "Panels/ScreenshotPanel");
            return screenshotPanelPrefab;
        }

        public static GameObject GetWaitPlankPrefab()
        {
            Utils.LoadPrefab(ref waitPlankPrefab, "Panels/WaitPlank");
            return waitPlankPrefab;
        }

        public static GameObject GetFullscreenColliderPrefab()
        {
            Utils.LoadPrefab(ref fullscreenColliderPrefab, "Panels/FullscreenCollider");
            return fullscreenColliderPrefab;
        }

        public static GameObject GetTutorialTextPanelPrefab()
        {
            // Tutorial text panel from Panels/. The arrows and spots below sit under Prefabs/
            // instead.
            Utils.LoadPrefab(ref tutorialTextPanelPrefab, "Panels/TutorialTextPanel");
            return tutorialTextPanelPrefab;
        }

        public static GameObject GetLookArrowPrefab()
        {
            // LookArrow and TapArrow are separate from ManualArrowLook and ManualArrowTap above,
            // each with its own field and resource.
            Utils.LoadPrefab(ref lookArrowPrefab, "Prefabs/LookArrow");
            return lookArrowPrefab;
        }

        public static GameObject GetTapArrowPrefab()
        {
            Utils.LoadPrefab(ref tapArrowPrefab, "Prefabs/TapArrow");
            return tapArrowPrefab;
        }

        public static GameObject GetSpotPrefab()
        {
            // Spot, Spot4 and Spot2 are three distinct resources in three fields. The number only
            // distinguishes the resource names.
            Utils.LoadPrefab(ref spotPrefab, "Prefabs/Spot");
            return spotPrefab;
        }

        public static GameObject GetSpot4Prefab()
        {
            Utils.LoadPrefab(ref spot4Prefab, "Prefabs/Spot4");
            return spot4Prefab;
        }

        public static GameObject GetSpot2Prefab()
        {
            Utils.LoadPrefab(ref spot2Prefab, "Prefabs/Spot2");
            return spot2Prefab;
        }

        public static GameObject GetLoadLevelPanelPrefab()
        {
            // Fills loadLevelPanelPrefab. UnloadLoadLevelPanelPrefab clears it.
            Utils.LoadPrefab(ref loadLevelPanelPrefab, "Panels/LoadLevelPanel");
            return loadLevelPanelPrefab;
        }

        public static GameObject GetSpleshScreenPrefab(string text)
        {
            // The caller's text is appended to the folder, so passing Intro asks the loader for
            // SplashScreen/Intro. Any name lands in the shared loadSpleshSccreenPrefab field.
            Utils.LoadPrefab(ref loadSpleshSccreenPrefab, "SplashScreen/" + text);
            return loadSpleshSccreenPrefab;
        }

        public static void UnloadLoadLevelPanelPrefab()
        {
            // Clears only loadLevelPanelPrefab. The splash screen field filled by
            // GetSpleshScreenPrefab is left as it is.
            loadLevelPanelPrefab = null;
        }

        public static GameObject GetRenewableQuestRewardPanelPrefab()
        {
            Utils.LoadPrefab(ref renewableQuestRewardPanelPrefab, "Panels/RenewableQuestRewardPanel");
            return renewableQuestRewardPanelPrefab;
        }

        // StoryAnimationPanel
        public static GameObject GetStoryAnimationPanelPrefab()
        {
            // Fills storyAnimationPanelPrefab from Panels/. No Unload method clears it.
            Utils.LoadPrefab(ref storyAnimationPanelPrefab, "Panels/StoryAnimationPanel");
            return storyAnimationPanelPrefab;
        }

        //infoDialog
        public static GameObject GetInfoIconDialogPrefab()
        {
            // Fills infoIconDialogPrefab. UnloadInfoIconDialogPrefab clears it, separately from
            // the yes/no variant.
            Utils.LoadDialogPrefab(ref infoIconDialogPrefab, "InfoIconDialog");
            return infoIconDialogPrefab;
        }

        public static void UnloadInfoIconDialogPrefab()
        {
            infoIconDialogPrefab = null;
        }

        //credits
        public static GameObject GetCreditsPanelPrefab()
        {
            Utils.LoadPrefab(ref creditsPanel, "Panels/CreditsPanel");
            return creditsPanel;
        }

        //yes//no dialog infoIconDialog
        public static GameObject GetInfoIconDialogYesNoPrefab()
        {
            // The yes/no variant has its own field and resource, InfoIconYesNoDialog, and its own
            // Unload method.
            Utils.LoadDialogPrefab(ref infoIconDialogYesNoPrefab, "InfoIconYesNoDialog");
            return infoIconDialogYesNoPrefab;
        }

        public static void UnloadInfoIconDialogYesNoPrefab()
        {
            infoIconDialogYesNoPrefab = null;
        }

        public static GameObject GetRedPerspectivePrefab()
        {
            // Fills redPerspectivePrefab. UnloadRedPerspectivePrefab is its counterpart.
            Utils.LoadPrefab(ref redPerspectivePrefab, "Panels/RedPerspective");
            return redPerspectivePrefab;
        }

        public static void UnloadRedPerspectivePrefab()
        {
            redPerspectivePrefab = null;
        }

        public static GameObject GetNoteTextPrefab()
        {
            // The note text is read from Texts/ through plain LoadPrefab, not through
            // LoadTextPrefab.
            Utils.LoadPrefab(ref noteTextPrefab, "Texts/NoteText");
            return noteTextPrefab;
        }

        public static GameObject GetAchievmentPrefab()
        {
            // Fills achievmentPanelPrefab. UnloadAchievmentPrefab clears it.
            Utils.LoadPanelPrefab(ref achievmentPanelPrefab, "AchievmentPanel");
            return achievmentPanelPrefab;
        }

        public static void UnloadAchievmentPrefab()
        {
            achievmentPanelPrefab = null;
        }

        public static GameObject GetAchievmentRankRewardPanelPrefab()
        {
            Utils.LoadPanelPrefab(ref achievmentRankRewardPanelPrefab, "AchievmentRankRewardPanel");
            return achievmentRankRewardPanelPrefab;
        }

        public static void UnloadAchievmentRankRewardPanelPrefab()
        {
            achievmentRankRewardPanelPrefab = null;
        }

        //Note#1
        public static GameObject GetNotePanelPrefab()
        {
            // Read from the Panels/MS subfolder, the same folder as the MS player mind panel.
            Utils.LoadPrefab(ref notePanel, "Panels/MS/NotePanel");
            return notePanel;
        }

        public static GameObject GetMoviePanelPrefab()
        {
            Utils.LoadPrefab(ref moviePanelPrefab, "Panels/MoviePanel");
            return moviePanelPrefab;
        }

        public static GameObject GetLearningPanelPrefab()
        {
            Utils.LoadPanelPrefab(ref learningPanelPrefab, "LearningPanel");
            return learningPanelPrefab;
        }

        public static GameObject GetEndOfStoryMessagePanelPrefab()
        {
            Utils.LoadPrefab(ref endOfStoryMessagePanelPrefab, "Panels/EndOfStoryMessagePanel");
            return endOfStoryMessagePanelPrefab;
        }

        public static GameObject GetManualArrowPrefab()
        {
            Utils.LoadPrefab(ref manualArrowPrefab, "Prefabs/ManualArrow");
            return manualArrowPrefab;
        }

        public static GameObject GetHotOfferPanelPrefab()
        {
            // The field name starts with a capital letter, unlike the others, but it is used the
            // same way. No Unload method clears it.
            Utils.LoadPanelPrefab(ref HotOfferPanelPrefab, "HotOfferPanel");
            return HotOfferPanelPrefab;
        }

        public static GameObject GetHourBonusPanelPrefab()
        {
            // The hour bonus and hour bonus timer panels are separate fields, each with its own
            // Unload method.
            Utils.LoadPrefab(ref hourBonusPanelPrefab, "Panels/HourBonusPanel");
            return hourBonusPanelPrefab;
        }

        public static void UnloadHourBonusPanelPrefab()
        {
            hourBonusPanelPrefab = null;
        }

        public static GameObject GetHourBonusTimerPanelPrefab()
        {
            Utils.LoadPrefab(ref hourBonusTimerPanelPrefab, "Panels/HourBonusTimerPanel");
            return hourBonusTimerPanelPrefab;
        }

        public static void UnloadHourBonusTimerPanelPrefab()
        {
            hourBonusTimerPanelPrefab = null;
        }
        
        public static GameObject GetDiscountPanelPrefab()
        {
            // Fills discountPanelPrefab by bare panel name. Nothing here clears it.
            Utils.LoadPanelPrefab(ref discountPanelPrefab, "DiscountPanel");
            return discountPanelPrefab;
        }

        //Bank bonus prfb
        public static GameObject GetBankBonusPanelPrefab()
        {
            Utils.LoadPanelPrefab(ref bankBonusPanelPrefab, "BankBonusPanel");
            return bankBonusPanelPrefab;
        }

        public static void UnloadCollectionPanelPrefab()
        {
            collectionPanelPrefab = null;
                // This runs after the assignment, and C# string concatenation treats a null
                // operand as an empty string. The log line therefore reads just
                // "collectionPanelPrefab =" once the reference has been cleared.
                Debug.Log("collectionPanelPrefab =" + collectionPanelPrefab);
        }

        public static void UnloadInventoryPanelPrefab()
        {
            inventoryPanelPrefab = null;
                // Logs the cleared field by the same rule, so the expected output is
                // "inventoryPanelPrefab =" with nothing after it.
                Debug.Log("inventoryPanelPrefab =" + inventoryPanelPrefab);
        }

        public static void UnloadStorePanelPrefab()
        {
            storePanelPrefab = null;
                // Logs the store field after clearing it. Any text after the equals sign would
                // mean the field was not null at that point.
                Debug.Log("storePanelPrefab =" + storePanelPrefab);
        }

        public static void UnloadEnterRoomPanelPrefab()
        {
            enterRoomPanel = null;
                // The label says enterRoomPanelPrefab, but the value printed is the enterRoomPanel
                // field that was just set to null.
                Debug.Log("enterRoomPanelPrefab=" + enterRoomPanel);
        }

        public static void UnloadExitRoomPanelPrefab()
        {
            exitRoomPanel = null;
                // Same pattern for exitRoomPanel: clear first, then log, so the printed value is
                // empty.
                Debug.Log("exitRoomPanelPrefab=" + exitRoomPanel);
        }

        public static void UnloadGiftPanelPrefab()
        {
            giftsPanelPrefab = null;
                // Clears and logs giftsPanelPrefab only. giftFriendsPanelPrefab is not affected.
                Debug.Log("giftsPanelPrefab=" + giftsPanelPrefab);
        }

        public static void UnloadNetworkPanelPrefab()
        {
            socialPanel = null;
                // The label says socialPanelPrefab for the socialPanel field, the field filled by
                // GetNetworkPanelPrefab.
                Debug.Log("socialPanelPrefab=" + socialPanel);
        }

        public static GameObject GetFirstPurchaseBonusPanelPrefab()
        {
            // Fills firstPurchaseBonusPanelPrefab. UnloadFirstPurchaseBonusPanelPrefab below is
            // its counterpart.
            Utils.LoadPanelPrefab(ref firstPurchaseBonusPanelPrefab, "FirstPurchaseBonusPanel");
            return firstPurchaseBonusPanelPrefab;
        }

        public static void UnloadFirstPurchaseBonusPanelPrefab()
        {
            firstPurchaseBonusPanelPrefab = null;
        }
    }
}
