/*
 * Facebook friends dialog with two tabs: a ranked friend list with gift buttons, and a list of
 * friends to invite. Awake registers the static instance, creates the row collections and selects
 * tab 0. Show picks the connected or disconnected panel from the login state and, when logged in,
 * refreshes levels and medals on the rows already built. InitLists rebuilds both lists from
 * FacebookUtilities data and starts an avatar download for each friend row. Gift and invite
 * buttons pass ids to FacebookUtilities, and UpdateGiftStatus later disables the gift buttons for
 * the ids reported back.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Networking;

using ElbeLor.GameEngine.Common;

namespace ElbeLor.Pandora.Core.UI
{
	public class FriendDlg : BaseMainSceneDialog
	{
		public Sprite MeItemBg;
		public Sprite[] MedalSprites;

		public GameObject FriendListItemPrefab;
		public GameObject InviteFriendListItemPrefab;

		public Sprite LabelSpritesON;
		public Sprite LabelSpritesOff;
		public Image[] Labels;
		public GameObject[] Scrolls;

		public GameObject DisconnectedPanel;
        public GameObject ConnectedPanel;

		public Transform FriendListTransform;
		public Transform InviteFriendListTransform;

		private int currentIndex;
		public bool isSelectedAll;

		private List<FriendListItem> friendListItems;
		private List<InviteFriendItem> inviteFriendItems;
		/// <summary>
		/// Holds only the rows of the latest gift request, keyed by friend id, until
		/// UpdateGiftStatus handles the result.
		/// </summary>
		private Dictionary<string, FriendListItem> sentFriends;

		/// <summary>
		/// Set in Awake, so Instance is null before any FriendDlg has awakened, and the last one to
		/// awaken replaces any earlier one.
		/// </summary>
		private static FriendDlg instance;

		public FriendDlg ()
		{
		}

		public static FriendDlg Instance {
			get {
				return instance;
			}
		}

		protected override void Awake ()
		{
			base.Awake ();

			instance = this;

			friendListItems = new List<FriendListItem>();
			inviteFriendItems = new List<InviteFriendItem>();
			sentFriends = new Dictionary<string, FriendListItem>();
			// Starting at 1 makes the BtnLabelClicked(0) call below pass its same-index check. It
			// turns label 1 off and label 0 on, and hides scroll 1 while showing scroll 0. Labels
			// and Scrolls therefore need at least two entries.
			currentIndex = 1;

			// Set text string
			ProcessTexts();

			BtnLabelClicked(0);

			// With this true, the first Select All click deselects every invite row.
			isSelectedAll = true;

			DisconnectedPanel.SetActive(false);
		}

		protected override void Start ()
		{
			base.Start ();
		}

		public override void Show ()
		{
			base.Show ();

			UpdatePanels();

			if (FacebookUtilities.Instance.CheckFacebookLogin())
			{
				UpdateList();
			}
		}

		List<UserInfo> InitFakeData()
		{
			List<UserInfo> list = new List<UserInfo>();
			list.Add(new UserInfo(string.Empty, "Sample Player One", "fakeurl", 45, 2));
			list.Add(new UserInfo(string.Empty, "Sample Player Two", "fakeurl", 32, 1));
			list.Add(new UserInfo(string.Empty, "Sample Player Three", "fakeurl", 45, 3));
			list.Add(new UserInfo(string.Empty, "Sample Player Four", "fakeurl", 33, 4));
			// The four sample players come back as (45,3), (45,2), (33,4), (32,1) as (level,
			// medal) pairs.
			SortFriendInfo(list);
			return list;
		}

        public void UpdatePanels()
		{
			if (FacebookUtilities.Instance.CheckFacebookLogin())
			{
				ConnectedPanel.SetActive(true);
				DisconnectedPanel.SetActive(false);
			}
			else
			{
				ConnectedPanel.SetActive(false);
                DisconnectedPanel.SetActive(true);
			}
		}

		/// <summary>
		/// Rebuilds the ranked list from sortedUserInfos, so that list must already be sorted;
		/// position i becomes rank i + 1. Then builds the invite rows from inviteUserInfos.
		/// </summary>
		public void InitLists ()
		{
			Clear();

			List<UserInfo> friendInfos = FacebookUtilities.Instance.sortedUserInfos;
			Debug.Log("Friend List Count: " + friendInfos.Count);
            for (int i = 0; i < friendInfos.Count; i++)
            {
                GameObject newItem= Instantiate(FriendListItemPrefab);
				var item = newItem.GetComponent<FriendListItem>();

                // Ranks are 1-based: the row at index 0 shows "1".
                item.Rank.text = (i + 1).ToString();
				item.Name.text = friendInfos[i].name;
                item.Id = friendInfos[i].id;
				item.LevelInfo.text = friendInfos[i].level.ToString();
                item.MedalInfo.text = friendInfos[i].medal.ToString();

				GetPictureFromUrl(item.Icon, friendInfos[i].picUrl);

				// The sent-gift check comes before the own-id check, so a row whose id is in the
				// sent list only gets its button disabled.
				if (UserDataManager.Instance.GetService().sentGiftFriendIds.Contains(item.Id))
                {
                    item.SendGift.interactable = false;
                }
				else if (item.Id == UserDataManager.Instance.GetService().facebookId)	// me
				{
					item.SendGift.gameObject.SetActive(false);
					item.Bg.sprite = MeItemBg;
				}
                else
                {
					// item is declared inside the loop, so each listener captures its own row.
					item.SendGift.onClick.AddListener(() =>
                    {
                        BtnSendGiftClicked(item);
                    });
                }

				// The first three ranks take MedalSprites[0..2], so at least three medal sprites
				// are needed once three friends exist.
				if (i < 3)
				{
					item.RankImage.sprite = MedalSprites[i];
					item.RankImage.gameObject.SetActive(true);
				}
				else
				{
					item.RankImage.gameObject.SetActive(false);
				}

				friendListItems.Add(item);
				// Passing false keeps the prefab's local position, rotation and scale under the
				// new parent.
				newItem.transform.SetParent(FriendListTransform, false);
            }

			foreach (UserInfo info in FacebookUtilities.Instance.inviteUserInfos)
			{
				GameObject newItem = Instantiate(InviteFriendListItemPrefab, InviteFriendListTransform);
				InviteFriendItem item = newItem.GetComponent<InviteFriendItem>();
				item.UpdateInfo(info);
				inviteFriendItems.Add(item);
			}
		}

		void UpdateList()
        {
            foreach (var item in friendListItems)
            {
				if (item.Id == UserDataManager.Instance.GetService().facebookId)
                {
					// The player's own row uses local progress and the total medal count instead
					// of the cached friend data.
					item.LevelInfo.text = UserDataManager.Instance.GetService().level.ToString();
                    item.MedalInfo.text = PuzzleManager.GetTotalMedal().ToString();
                }
                else
				{
					// Other rows are looked up by id in userInfos, so each listed id must be
					// present there.
					item.LevelInfo.text = FacebookUtilities.Instance.userInfos[item.Id].level.ToString();
					item.MedalInfo.text = FacebookUtilities.Instance.userInfos[item.Id].medal.ToString();
                }
            }
        }

		private void SortFriendInfo(List<UserInfo> list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// This pass works like a selection sort. After the inner loop, list[i] holds the
				// highest level among positions i to the end, so the list ends in descending level
				// order.
				for (int j = i; j < list.Count; j++)
				{
					if (list[j].level > list[i].level)
					{
						var temp = list[j];
						list[j] = list[i];
						list[i] = temp;
					}
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				// Swaps happen only within one level, so the level order holds while equal levels
				// are ordered by medal, highest first. For example, (45,2) and (45,3) become
				// (45,3) then (45,2).
				for (int j = i; j < list.Count; j++)
				{
					if (list[j].level == list[i].level && list[j].medal > list[i].medal)
					{
						var temp = list[j];
						list[j] = list[i];
						list[i] = temp;
					}
				}
			}
		}

		public void BtnLabelClicked(int index)
		{
			if (index == currentIndex) return;

			Labels[currentIndex].sprite = LabelSpritesOff;
			Labels[index].sprite = LabelSpritesON;

			Scrolls[currentIndex].SetActive(false);
            Scrolls[index].SetActive(true);

			currentIndex = index;
		}

		public void BtnFacebookClicked()
		{
			FacebookUtilities.Instance.LoginWithFacebook();
		}

		public void BtnSendGiftClicked(FriendListItem item)
		{
			List<string> ids = new List<string>() { item.Id };
			Debug.Log(item.Id);

			// Any earlier pending entry is dropped, so only the latest request's row can be
			// updated.
			sentFriends.Clear();
			sentFriends.Add(item.Id, item);
			FacebookUtilities.Instance.SendGift(ids);
		}

		public void BtnSelectAllClicked()
		{
			isSelectedAll = !isSelectedAll;
			foreach (var item in inviteFriendItems)
			{
				item.ToggleItem(isSelectedAll);
			}
		}

		public void BtnSendInvitationClicked()
		{
			List<string> selectedIds = new List<string>();
			// Index i of inviteFriendItems is matched to index i of inviteUserInfos, so both lists
			// must stay in the same order.
			for (int i = 0; i < inviteFriendItems.Count; i++)
			{
				if (inviteFriendItems[i].IsSelected)
				{
					selectedIds.Add(FacebookUtilities.Instance.inviteUserInfos[i].id);
				}
			}
			// The invite request is sent only when at least one row is selected.
			if(selectedIds.Count > 0) FacebookUtilities.Instance.InviteFriend(selectedIds);
		}

		public void UpdateGiftStatus(string[] ids)
		{
			foreach (var id in ids)
			{
				// The dictionary indexer throws for an unknown key, so every id here must belong
				// to the latest BtnSendGiftClicked request.
				sentFriends[id].SendGift.interactable = false;
			}
			sentFriends.Clear();
		}

		public void Clear ()
		{
			for (int i = 0; i < friendListItems.Count; i++)
			{
				// The row GameObjects are destroyed before the lists are emptied, so InitLists can
				// rebuild without duplicates.
				Destroy(friendListItems[i].gameObject);
			}
			friendListItems.Clear();

			for (int i = 0; i < inviteFriendItems.Count; i++)
			{
				Destroy(inviteFriendItems[i].gameObject);
			}
			inviteFriendItems.Clear();
		}

		/// <summary>
		/// Get facebook avatar sprit by url, and refresh the specific image.
		/// </summary>
		public void GetPictureFromUrl(Image img, string url)
		{
			Debug.Log("Pic url: " + url);
            StartCoroutine(GetTextureByUrl(img, url));
		}

        IEnumerator GetTextureByUrl(Image img, string url)
        {
			if (img != null)
			{
				Debug.Log("Avatar img is not null.");
			}
			UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
            // The coroutine resumes only after the request has finished, so the texture is read
            // from a completed download.
            yield return www.Send();
            Texture2D texture = DownloadHandlerTexture.GetContent(www);
            try
            {
                // The sprite covers the whole texture with a centred pivot. Any exception from
                // creating or assigning it is logged, and the request is still disposed
                // afterwards.
                Sprite sprite = Sprite.Create(texture, new Rect(Vector2.zero, new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
                img.sprite = sprite;
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
            www.Dispose();
        }

	}
}
