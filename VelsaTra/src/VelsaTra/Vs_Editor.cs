using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelsaTra
{
    /// <summary>
    /// The artwork editor: the images of the front and back work areas, which the editor's cameras
    /// render into Front_RT and Back_RT.
    /// </summary>
    public class Vs_Editor : MonoBehaviour
    {
        public static Vs_Editor Instance;
        public RenderTexture Front_RT;
        public RenderTexture Back_RT;
        public GameObject Can_Editor_Panel;
        public GameObject Preview_Image_Parent;
        public Vector2 Canvas_Size_Orignal;
        public Image FrontImage;
        public Image BackImage;
        // Shown only for products with a back work area.
        public List<GameObject> BackSideObjects = new List<GameObject>();

        Image baseImage;
        Vector2 setSize;
        Vector2 originalSize;
        readonly List<GameObject> layers = new List<GameObject>();

        void Awake()
        {
            Instance = this;
            baseImage = FrontImage;
        }

        // Front: shows the sprite at size; originalSize is the picture's own size.
        public void SetImage(Sprite sprite, Vector3 size, Vector2 originalSize)
        {
            this.originalSize = originalSize;
            setSize = size;
            Show(FrontImage, sprite, size);
        }

        // Back work area.
        public void SetImage(Sprite sprite, Vector3 size, bool back)
        {
            Show(BackImage, sprite, size);
        }

        void Show(Image image, Sprite sprite, Vector2 size)
        {
            image.sprite = sprite;
            image.rectTransform.sizeDelta = size;
            image.rectTransform.anchoredPosition = Vector2.zero;
        }

        // A new front image over the ones already placed; the next SetImage fills it.
        public void AddImageLayer()
        {
            GameObject layer = Instantiate(FrontImage.gameObject);
            layer.transform.SetParent(FrontImage.transform.parent);
            layers.Add(layer);
            FrontImage = layer.GetComponent<Image>();
        }

        // -1, right after a new image is set: back to the size it was set at.
        public void Action_Resize(int step)
        {
            FrontImage.rectTransform.sizeDelta = setSize;
        }

        // -1, right after a new image is set: back to the centre of the work area.
        public void Action_Move(int step)
        {
            FrontImage.rectTransform.anchoredPosition = Vector2.zero;
        }

        // Fits the front image proportionally in the editor panel (0) or the work area (1).
        public void SetMaxPropotional(int target)
        {
            GameObject area = target == 0 ? Can_Editor_Panel : Preview_Image_Parent;
            Vector2 bounds = area.GetComponent<RectTransform>().sizeDelta;
            Vector2 size = originalSize.x > 0 ? originalSize : setSize;
            float scale = Mathf.Min(bounds.x / size.x, bounds.y / size.y);
            FrontImage.rectTransform.sizeDelta = new Vector2(size.x * scale, size.y * scale);
        }

        public void EnableDisableOBJS(bool show)
        {
            foreach (GameObject obj in BackSideObjects)
            {
                obj.SetActive(show);
            }
        }

        // Clears the images of both work areas and removes the added layers.
        public void ResetView()
        {
            foreach (GameObject layer in layers)
            {
                Destroy(layer);
            }
            layers.Clear();
            FrontImage = baseImage;
            FrontImage.sprite = null;
            BackImage.sprite = null;
        }
    }
}
