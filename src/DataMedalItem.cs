/*
 * Holds the UI references for one medal entry in a list.
 */
using UnityEngine;
using UnityEngine.UI;

public class DataMedalItem : MonoBehaviour
{
    public Image Frame;
    public Image Icon;
    public Image BgImage;

    public Text Name;
    public Text Progress;
}
