/*
 * A two-state button. InitToggle stores the callback and sets the state without calling it. A
 * click flips the state, swaps the sprite, plays a click sound and then calls the callback. The
 * state is kept here and is not read back from any setting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ElbeLor.Pandora.Core.UI
{
    /// <summary>
    /// An on/off switch: a click flips it, shows the matching sprite and calls back.
    /// </summary>
    public class CustomToggle : MonoBehaviour
    {
        public Image image;

        bool isOn;
        UnityAction onClick;

        public void InitToggle(bool on, UnityAction callback)
        {
            onClick = callback;
            SetOn(on);
        }

        public void BtnToggleClicked()
        {
            // The state and sprite change before the callback runs, so the callback sees the
            // button already flipped.
            SetOn(!isOn);
            AudioManager.Instance.PlayAudioEffect("button_click", false);
            if (onClick != null)
            {
                onClick();
            }
        }

        void SetOn(bool on)
        {
            isOn = on;
            // The sprite is loaded from Resources on every change.
            image.sprite = Resources.Load<Sprite>(on ? TextureRes.BUTTON_ON : TextureRes.BUTTON_OFF);
        }
    }
}
