/*
 * Keeps the server endpoints and social graph query paths as static strings; nothing here builds
 * or sends requests.
 */
using UnityEngine;

public static class NetworkConfig
{
    public static string SaveUserDataAddress = "http://service.studio.example/puzzle_box/save_data.php";

    /// <summary>
    /// Ends with an empty id query parameter, so the caller appends the id directly.
    /// </summary>
    public static string GetUserDataAddress = "http://service.studio.example/puzzle_box/get_data.php?id=";

    public static string SaveAllDataAddress = "http://203.0.113.26:801/puzzlebox/save_multi_data.php";

    /// <summary>
    /// Ends with a question mark, so the caller appends the query parameters itself.
    /// </summary>
    public static string SubmitScoreAddress = "http://www.studio.example:801/puzzlebox/submit_score.php?";

    public static string GetRankList = "http://203.0.113.26:801/puzzlebox/get_rank.php?ids=";

    public static string GetVersionURL = "http://www.studio.example:801/puzzlebox/get_new_version.php?";

	public static string UploadLevelEnterURL="http://203.0.113.26:801/puzzlebox/set_level_enter.php";

    /// <summary>
    /// These are relative graph paths with field selectors, not full URLs; the graph client
    /// supplies the host.
    /// </summary>
    public static string GetFriendFbApiAddress = "me/friends?fields=picture, name";

    public static string GetMyFbDataAddress = "me?fields=picture,name";

    public static string GetInvitableFriendsAddress = "me/invitable_friends";
    
    public static string ShareLinkURL_IOS = "https://itunes.apple.com/us/app/word-cafe/id1278565002";

    public static string GetAdWeightURL = "http://www.studio.example:801/word/ad_weight.json";
}
