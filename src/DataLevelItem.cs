/*
 * Holds the UI references for one level entry in a data list.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataLevelItem : MonoBehaviour
{
    public Image Frame;
    public Image Icon;
    public Image BgImage;
    public Text Name;
    public Image ProgressImage;
    public Text ProgressInfo;
}
