using UnityEngine;

namespace VelsaTra
{
    public class ResizableImage : MonoBehaviour
    {
        // The image takes its parent's full size.
        public void SetTomax()
        {
            RectTransform rect = GetComponent<RectTransform>();
            rect.sizeDelta = ((RectTransform)rect.parent).sizeDelta;
            rect.anchoredPosition = Vector2.zero;
        }
    }
}
