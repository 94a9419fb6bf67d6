/*
 * Connects the game to Facebook and the game server. A successful login stores the Facebook id,
 * fetches that id's user data from the server and, on the first connect, shows the login reward
 * dialog. GetAllData then chains four Graph API calls. It rebuilds the friend map, the invitable
 * list and the gift requests, then starts GetRanks. GetRanks fills levels and medals from the
 * server and rebuilds the sorted ranking through UpdateMyInfoInFriendList. After that it refreshes
 * the inbox views. Gifts and invitations are sent as app requests, and the ids of friends who got
 * gifts are saved in the user data.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ElbeLor.GameEngine.Common;
using ElbeLor.Pandora.Core.UI;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core
{
    /// <summary>
    /// The game's glue to Facebook and the game server: login with the cloud save, the friends'
    /// ranking, gifts, invitations and the gift requests sent to the player.
    /// </summary>
    public class FacebookUtilities : MonoBehaviour
    {
        private static FacebookUtilities instance;

        /// <summary>
        /// Derived from userInfos by UpdateMyInfoInFriendList; it holds the same objects, not
        /// copies.
        /// </summary>
        public List<UserInfo> sortedUserInfos = new List<UserInfo>();
        /// <summary>
        /// Keyed by Facebook id; it holds the player's own entry together with the friends.
        /// </summary>
        public Dictionary<string, UserInfo> userInfos = new Dictionary<string, UserInfo>();
        public List<UserInfo> inviteUserInfos = new List<UserInfo>();
        /// <summary>
        /// App requests sent to the player, as the Graph API gives them (id, from, message, data).
        /// </summary>
        public List<JObject> messages = new List<JObject>();

        public static FacebookUtilities Instance
        {
            get { return instance; }
        }

        void Awake()
        {
            instance = this;
        }

        public bool CheckFacebookLogin()
        {
            return FB.IsLoggedIn;
        }

        public void LoginWithFacebook()
        {
            FB.LogInWithReadPermissions(new List<string> { "public_profile", "user_friends" }, OnLogin);
        }

        /// <summary>
        /// The first connect of this save gives the connect reward; every connect restores the
        /// cloud save of that Facebook id.
        /// </summary>
        void OnLogin(ILoginResult result)
        {
            // Both a cancelled and a failed login end here, and the saved data is left unchanged.
            if (!FB.IsLoggedIn)
            {
                Debug.Log("Facebook login failed " + result.Error);
                return;
            }
            // Checked before the id is overwritten on the next line; swapping the two would make
            // every login look like a repeat connect.
            bool firstConnect = string.IsNullOrEmpty(UserDataManager.Instance.GetService().facebookId);
            UserDataManager.Instance.GetService().facebookId = AccessToken.CurrentAccessToken.UserId;
            ServerManager.Instance.GetUserData(AccessToken.CurrentAccessToken.UserId);
            if (firstConnect)
            {
                DialogManager.Instance.ShowDialog(DialogType.FacebookLoginDlg);
            }
            if (FriendDlg.Instance)
            {
                FriendDlg.Instance.UpdatePanels();
            }
            EventManager.Instance.TriggerEvent(EventID.FacebookStatusChanged);
            GetAllData();
        }

        static UserInfo ToUserInfo(JToken user)
        {
            return new UserInfo((string)user["id"], (string)user["name"], (string)user.SelectToken("picture.data.url"));
        }

        /// <summary>
        /// Me, my friends with their levels and medals from the game server, the invitable friends
        /// and my gift requests; then the friend list and the inbox are refreshed.
        /// </summary>
        public void GetAllData()
        {
            // Each Graph call starts inside the previous callback, so the calls run one after
            // another and all four results are checked together in the innermost one.
            FB.API(NetworkConfig.GetMyFbDataAddress, HttpMethod.GET, me =>
            FB.API(NetworkConfig.GetFriendFbApiAddress, HttpMethod.GET, friends =>
            FB.API(NetworkConfig.GetInvitableFriendsAddress, HttpMethod.GET, invitable =>
            FB.API("me/apprequests", HttpMethod.GET, requests =>
            {
                // All error strings are joined into one, so any single failure drops the whole
                // update and keeps the previous data.
                if (!string.IsNullOrEmpty(me.Error + friends.Error + invitable.Error + requests.Error))
                {
                    Debug.Log("Facebook data failed " + me.Error + friends.Error + invitable.Error + requests.Error);
                    return;
                }
                // A fresh dictionary is filled with the player first and then the friends, and a
                // duplicate id keeps the last entry.
                userInfos = new Dictionary<string, UserInfo>();
                UserInfo myInfo = ToUserInfo(JObject.Parse(me.RawResult));
                userInfos[myInfo.id] = myInfo;
                foreach (JToken friend in JObject.Parse(friends.RawResult)["data"])
                {
                    UserInfo info = ToUserInfo(friend);
                    userInfos[info.id] = info;
                }
                inviteUserInfos = JObject.Parse(invitable.RawResult)["data"].Select(ToUserInfo).ToList();
                messages = JObject.Parse(requests.RawResult)["data"].Cast<JObject>().ToList();
                // Ranks are requested only now, because the request needs the full set of ids.
                StartCoroutine(GetRanks());
            }))));
        }

        IEnumerator GetRanks()
        {
            // The ids are joined with commas and appended to the rank address, e.g. ids 12 and 34
            // give GetRankList + "12,34".
            UnityWebRequest www = UnityWebRequest.Get(NetworkConfig.GetRankList + string.Join(",", userInfos.Keys.ToArray()));
            yield return www.SendWebRequest();
            if (string.IsNullOrEmpty(www.error))
            {
                foreach (JToken rank in JArray.Parse(www.downloadHandler.text))
                {
                    UserInfo info;
                    // Ranks for ids outside userInfos are ignored.
                    if (userInfos.TryGetValue((string)rank["id"], out info))
                    {
                        info.level = (int)rank["level"];
                        info.medal = (int)rank["medal"];
                    }
                }
            }
            else
            {
                Debug.Log("GetRanks " + www.error);
            }
            // Runs on failure too, so the ranking and the inbox are refreshed even without server
            // ranks.
            UpdateMyInfoInFriendList();
            if (MainSceneUIManager.Instance)
            {
                MainSceneUIManager.Instance.UpdateInboxMessage();
            }
            if (InboxDlg.Instance)
            {
                InboxDlg.Instance.UpdateList();
            }
        }

        /// <summary>
        /// My own row follows my saved level and medals; the ranking is sorted again, by level and
        /// then medals.
        /// </summary>
        public void UpdateMyInfoInFriendList()
        {
            UserInfo me;
            // Falls back to an empty key, because Dictionary.TryGetValue throws on a null key when
            // the player never connected.
            if (userInfos.TryGetValue(UserDataManager.Instance.GetService().facebookId ?? "", out me))
            {
                me.level = UserDataManager.Instance.GetService().level;
                me.medal = PuzzleManager.GetTotalMedal();
            }
            // Sorted by level, highest first, then by medals. Entries (5 levels, 2 medals), (5, 7)
            // and (6, 0) come out as (6, 0), (5, 7), (5, 2).
            sortedUserInfos = userInfos.Values.OrderByDescending(u => u.level).ThenByDescending(u => u.medal).ToList();
            // The friend dialog lists are rebuilt only while that dialog is shown.
            if (FriendDlg.Instance && FriendDlg.Instance.gameObject.activeInHierarchy)
            {
                FriendDlg.Instance.InitLists();
            }
        }

        public void SendGift(List<string> ids)
        {
            FB.AppRequest("A gift of coins for you", ids, "gift", "Send a gift", result =>
            {
                if (!string.IsNullOrEmpty(result.Error))
                {
                    Debug.Log("SendGift failed " + result.Error);
                    return;
                }
                // Records the recipients the dialog returned, which can differ from the ids passed
                // in, and saves them at once.
                UserDataManager.Instance.GetService().sentGiftFriendIds.AddRange(result.To);
                UserDataManager.Instance.Save();
                FriendDlg.Instance.UpdateGiftStatus(result.To.ToArray());
            });
        }

        public void InviteFriend(List<string> ids)
        {
            // The result is only logged; invitations change no saved data.
            FB.AppRequest("Come and play Puzzle Box with me", ids, "invite", "Invite friends", result => Debug.Log("Invited " + string.Join(",", result.To.ToArray())));
        }

        public void GetPictureFromUrl(Image img, string url)
        {
            FriendDlg.Instance.GetPictureFromUrl(img, url);
        }
    }
}
