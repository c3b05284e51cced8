/*
 * Badge on a button: a positive count is written into the text and the badge is shown, while zero
 * or a negative count hides the badge if it is visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.app.screens.cityBuilder
{
    public class NotificationButton : MonoBehaviour
    {
        public GameObject _Notification;
        public Text _NotificationText;
        
        public void SetNotifications(int count)
        {
            if (count > 0)
            {
                _NotificationText.text = count.ToString();
                _Notification.gameObject.SetActive(true);
            }
            else if(_Notification.activeSelf)
            {
                _Notification.gameObject.SetActive(false);
            }
        }
    }
}
