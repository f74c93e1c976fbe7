using UnityEngine;
using jalriNor.Unity;

namespace jalriNor.UI
{
    /// <summary>
    /// A UI control that reports its action to UIActionHandler.
    /// </summary>
    public class UIEvent : MonoBehaviour
    {
        public UIAction action;
        public string value;

        public void DoAction()
        {
            SingletonScript<UIActionHandler>.Instance.HandleAction(action, value, this);
        }
    }
}
