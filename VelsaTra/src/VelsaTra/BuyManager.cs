using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace VelsaTra
{
    /// <summary>
    /// The buy dialog's picture and the new version's address, both from the web host. It reads
    /// its own reference to the Manager, since ChangeCup calls it before Manager.myInstance is set.
    /// </summary>
    public class BuyManager : MonoBehaviour
    {
        public static BuyManager Instance;
        public Manager manager;
        public Image BuyImage;
        bool downloaded;

        void Awake()
        {
            Instance = this;
        }

        public string GetDownLoadUrl()
        {
            return manager.hostUrl + "download/" + manager.versionName;
        }

        // Fetched once; later calls keep the picture already shown.
        public void ImageDownload()
        {
            if (downloaded)
            {
                return;
            }
            downloaded = true;
            StartCoroutine(Download());
        }

        IEnumerator Download()
        {
            WWW www = new WWW(manager.hostUrl + "buy.png");
            yield return www;
            if (www.error != null)
            {
                Debug.Log("Buy image not loaded: " + www.error);
                yield break;
            }
            Texture2D texture = www.texture;
            BuyImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
