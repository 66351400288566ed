using UnityEngine;

namespace RalreZaTools
{
    /// <summary>
    /// The axis a product turns about, for the spin and the mouse drag.
    /// </summary>
    public class ObjectRotator : MonoBehaviour
    {
        public enum RotaionAxis { X, Y, Z }
        public RotaionAxis rotaionAxis = RotaionAxis.Y;
    }
}
