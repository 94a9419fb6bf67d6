using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core
{
    /// <summary>
    /// The game's glue to Facebook and the game server.
    /// </summary>
    public class FacebookUtilities : MonoBehaviour
    {
        static FacebookUtilities instance;

        public List<UserInfo> sortedUserInfos = new List<UserInfo>();
        public Dictionary<string, UserInfo> userInfos = new Dictionary<string, UserInfo>();
        public List<InivteFriendInfo> inviteUserInfos = new List<InivteFriendInfo>();
        public List<string> messages = new List<string>();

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
            Debug.Log("LoginWithFacebook");
        }

        public void GetAllData()
        {
            Debug.Log("GetAllData");
        }

        public void UpdateMyInfoInFriendList()
        {
            Debug.Log("UpdateMyInfoInFriendList");
        }

        public void SendGift(List<string> ids)
        {
            Debug.Log("SendGift " + ids.Count);
        }

        public void InviteFriend(List<string> ids)
        {
            Debug.Log("InviteFriend " + ids.Count);
        }

        public void GetPictureFromUrl(Image img, string url)
        {
            Debug.Log("GetPictureFromUrl " + url);
        }
    }
}
