/// <summary>
/// Constant strings used as stored-preference keys, kept together so every use spells a key the
/// same way. COMPLETE_LEVEL_CAMPAGIN is the key FinishWindow reads and writes through PlayerPrefsX
/// for campaign progress. Changing a value here makes that code read a different key than the one
/// it saved under before.
/// </summary>
public class Vars 
{
    public const string SET_LANGUAGE_CODE = "SET_LANGUAGE_CODE";
    public const string SELECTED_LEVEL = "selectedLevel";

    public const string COMPLETE_LEVEL_CAMPAGIN = "completeLevelCount";
    public const string LOCKED_PREFIX_ITEM = "Lock_";

    public const string RECORD_TIME_LEVEL_PREFIX = "RECORD_TIME_LEVEL_PREFIX";
    public const string RECORD_KILLING_ENEMIES_LEVEL_PREFIX = "RECORD_KILLING_ENEMIES_LEVEL_PREFIX";
    public const string SCORE_LEVEL_PREFIX = "SCORE_LEVEL_PREFIX_";
    public const string STARS_LEVEL_PREFIX = "STARS_LEVEL_PREFIX_";

    public const string PLAYER_SCORE = "PlayerScore";
    public const string PLAYER_TOTAL_SCORE = "PLAYER_TOTAL_SCORE";
    public const string RUN_GAME = "RUN_GAME";

    public const string UNLOCK_PREFIX_LEVEL = "UNLOCK_PREFIX_LEVEL";
    public const string EXIT_FROM_GAME = "EXIT_FROM_GAME";
}
