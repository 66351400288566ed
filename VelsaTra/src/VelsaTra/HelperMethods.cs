using UnityEngine;

namespace VelsaTra
{
    public static class HelperMethods
    {
        // "#249fed" to a Color; anything unreadable gives white.
        public static Color Parse(string hex)
        {
            Color color;
            return ColorUtility.TryParseHtmlString(hex, out color) ? color : Color.white;
        }
    }
}
