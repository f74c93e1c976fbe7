using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.UI
{
    /// <summary>
    /// Hands every UIEvent to all subscribers, which switch on the event's object name.
    /// </summary>
    public class UIActionHandler : SingletonScript<UIActionHandler>
    {
        public delegate bool OnHandleAction(UIAction action, string value, UIEvent e);

        public event OnHandleAction onHandleAction;

        public void HandleAction(UIAction action, string value, UIEvent e)
        {
            if (onHandleAction != null)
                onHandleAction(action, value, e);
        }

        /// <summary>
        /// A button pressed down plays the button sound.
        /// </summary>
        public void HandlePressed(GameObject button, bool pressed)
        {
            if (pressed && SoundManager.Instance)
                SoundManager.Instance.PlayEffect(SoundURL.BUTTON, false);
        }
    }
}
