/*
 * One selectable friend row for invites; every method writes IsSelected and then copies it into
 * the toggle, so the flag and the visible toggle stay matched. UpdateInfo fills picture and name
 * and starts the row selected.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ElbeLor.GameEngine.Common;
using ElbeLor.GameEngine.Common.Manager.Manager;
using ElbeLor.GameEngine.Libs.Log;
using ElbeLor.Pandora.Core;

public class InviteFriendItem : MonoBehaviour
{
    public bool IsSelected = false;
    public Toggle SelectFriend;
    public Image Icon;
    public Text Name;

    public void UpdateInfo(UserInfo userInfo)
    {
        IsSelected = true;
        SelectFriend.isOn = IsSelected;

        FacebookUtilities.Instance.GetPictureFromUrl(Icon, userInfo.picUrl);
        Name.text = userInfo.name;
    }

    public void ToggleItem()
    {
        IsSelected = !IsSelected;
        SelectFriend.isOn = IsSelected;
    }

    public void ToggleItem(bool selected)
    {
        IsSelected = selected;
        SelectFriend.isOn = IsSelected;
    }
}
