/*
 * Declares enums for condition kinds, game modes, device classes, target platforms, quest owner
 * panel kinds and size classes.
 */
namespace Veltafen
{
    /// <summary>
    /// The 22 members take the numbers 0 to 21 in declaration order. If these are stored or sent as
    /// numbers, inserting a member in the middle shifts every later number.
    /// </summary>
    public enum ConditionType
    {
        player_level_ge,
        last_search_room_id,
        last_search_room_mode,
        random,
        pre_quest,
        search_counter_ge,
        story_collection_is_charged,
        current_chapter_equal,
        last_killed_enemy_id,
        number_killed_enemies_ge,
        quest_running,
        last_helped_patient,
        current_game_mode_is,
        renewable_number_killed_enemies_ge,
        total_patient_counter_ge,
        renewable_total_patient_counter_ge,
        achievment_rank_opened,
        game_counter_var_ge,
        custom_action,
        exist_collection,
        last_charged_collection_is,
        finded_side_cillection_element
    }

    /// <summary>
    /// normal is 0 and so is the default GameMode.
    /// </summary>
    public enum GameMode
    {
        normal,
        nightmare,
        endless
    }

    public enum Device
    {
        planchet,
        phone,
        HD,
        SD
    }

    /// <summary>
    /// NONE is 0, the default value of PLATFORM.
    /// </summary>
    public enum PLATFORM
    {
        NONE,
        GOOGLE_PLAY,
        AMAZON,
        AMAZON_UNDERGROUND,
        TAMALAKI,
        NOOK,
        OPERA_PUB,
        IOS,
        MAC,
        WP8,
        WSA,
        STANDALONE
    }
    public enum QuestOwnerPanelType
    {
        StartQuest,
        CompleteQuest
    }

    public enum TYPE_SIZE
    {
        HD,
        NORMAL
    }
}
