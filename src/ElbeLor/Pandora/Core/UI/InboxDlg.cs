/*
 * Inbox dialog built from FacebookUtilities.messages. UpdateList destroys every row and creates
 * one per request, with the sender's name and a collect button. Collecting a request removes it
 * from the shared list and credits the coins. It then saves, asks Facebook to delete the request
 * and rebuilds the badge and the list.
 */
using System.Collections.Generic;
using ElbeLor.GameEngine.Common;
using Facebook.Unity;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// The inbox page: one row per gift request sent to the player; collecting one adds
    /// SendCoinsNum coins and deletes the request.
    /// </summary>
    public class InboxDlg : BaseMainSceneDialog
    {
        private static InboxDlg instance;

        public GameObject InboxItemPrefab;
        public Transform ListTransform;

        List<GameObject> items = new List<GameObject>();

        public static InboxDlg Instance
        {
            get { return instance; }
        }

        protected override void Awake()
        {
            base.Awake();
            instance = this;
        }

        public override void Show()
        {
            base.Show();
            UpdateList();
        }

        public void UpdateList()
        {
            // The rows are rebuilt from scratch every time, so the list always matches the
            // messages list.
            foreach (GameObject item in items)
            {
                Destroy(item);
            }
            items.Clear();
            foreach (JObject message in FacebookUtilities.Instance.messages)
            {
                GameObject obj = Instantiate(InboxItemPrefab, ListTransform);
                InboxItem item = obj.GetComponent<InboxItem>();
                item.Name.text = (string)message.SelectToken("from.name");
                // Each button captures its own request object, and Collect uses it to remove that
                // exact entry.
                JObject gift = message;
                item.BtnCollect.onClick.AddListener(() => Collect(gift));
                items.Add(obj);
            }
        }

        void Collect(JObject message)
        {
            AudioManager.Instance.PlayAudioEffect("coin_fly", false);
            // The request leaves the local list before the server delete, so it disappears at once
            // whatever the delete returns.
            FacebookUtilities.Instance.messages.Remove(message);
            MainSceneUIManager.Instance.ShowAddCoinAnim(GeneralConfig.SendCoinsNum);
            UserDataManager.Instance.GetService().coin += GeneralConfig.SendCoinsNum;
            UserDataManager.Instance.Save();
            // The request id is deleted through the Graph API, and the result is only logged.
            FB.API((string)message["id"], HttpMethod.DELETE, result => Debug.Log("Gift request deleted " + result.RawResult));
            MainSceneUIManager.Instance.UpdateInboxMessage();
            UpdateList();
        }
    }
}
