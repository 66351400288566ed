using UnityEngine;

namespace VelsaTra
{
    /// <summary>
    /// An ad image; its button's click opens the ad's address.
    /// </summary>
    public class ClickableAd : MonoBehaviour
    {
        public string getMeUrl;
        public string id;

        public void OnClick()
        {
            if (!string.IsNullOrEmpty(getMeUrl))
            {
                Application.OpenURL(getMeUrl);
            }
        }
    }
}
