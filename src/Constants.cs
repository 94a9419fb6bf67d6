/*
 * Holds game-wide settings as public static fields: reward and time amounts, achievement and tip
 * type ids, server and social-graph request paths, and game mode ids. None is readonly or const,
 * so any code may reassign them at run time.
 */
using ElbeLor.GameEngine.Common;

public static class Constants
{
    /// <summary>
    /// Has no initializer, so it is 0 until something assigns it.
    /// </summary>
    public static int TypeLevel;
    public static int TipFoundWord = 0;
    public static int FirstLoginBonusCoin = 500;
    /// <summary>
    /// A DateTime tick is 100 nanoseconds, so 10,000,000 ticks make one second; dividing a tick
    /// difference by this gives seconds.
    /// </summary>
    public static int TicksToSeconds = 10000000;
    /// <summary>
    /// One hour in seconds: 60 × 60 = 3600.
    /// </summary>
    public static int HintDiscountDuration = 60 * 60;
    /// <summary>
    /// 3 × 86400 = 259200 seconds; OneDaySecs below is 86400.
    /// </summary>
    public static int ThreeDaySecs = 3 * 24 * 60 * 60;
    public static int OneDaySecs = 1 * 24 * 60 * 60;

    public static string ContactUsEmail = "support@game-api.example";

    public static int TotalAchievementTypes = 8;
    public static int RewardCombo = 5;
    /// <summary>
    /// Achievement type ids; each is distinct, running from 1 to 7.
    /// </summary>
    public static int TypeWordFound = 1;
    public static int TypeHintUsed = 2;
    public static int TypeCoinWordFound = 3;
    public static int TypeExtraWordFound = 4;
    public static int TypeConsecutiveLogin = 5;
    public static int TypeGiftSent = 6;
    public static int TypeFriendInvited = 7;

    public static int TipFoundExtra = 1;
    public static int TipClickOnlyOne = 2;
    public static int TipChapterLocked = 3;
    public static int TipLevelLocked = 4;

    // server api
    public static string SaveAllDataAddress = "http://www.game-api.example:801/wordsdom2/save_multi_data.php";
    /// <summary>
    /// These paths end in '?' or '=', so callers append query parameters or an id straight onto the
    /// string.
    /// </summary>
    public static string SubmitScoreAddress = "http://www.game-api.example:801/wordsdom2/submit_score.php?";
    public static string GetDataAddress = "http://www.game-api.example:801/wordsdom2/get_data.php?id=";
    public static string GetRankList = "http://www.game-api.example:801/wordsdom2/get_rank.php?ids=";
    public static string GetVersionURL = "http://www.game-api.example:801/wordsdom2/get_new_version.php?";

    // facebook api
    public static string GetFriendFbApiAddress = "me/friends?fields=picture, name";
    /// <summary>
    /// Relative social-graph paths with field selections, not full addresses.
    /// </summary>
    public static string GetMyFbDataAddress = "me?fields=picture,name";
    public static string GetInvitableFriendsAddress = "me/invitable_friends";

    public static string GetAdWeightURL = "http://www.game-api.example:801/puzzlebox/ad_weight.json";
    
    /// <summary>
    /// Game mode ids; their values overlap with the type and tip ids above but belong to a separate
    /// set.
    /// </summary>
    public static int NormalGame = 1;
    public static int DailyChallenge = 2;
}
