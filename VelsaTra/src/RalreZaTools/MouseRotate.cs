using UnityEngine;
using VelsaTra;

namespace RalreZaTools
{
    /// <summary>
    /// Dragging with the left mouse button turns TargetObject about its rotator's axis; the automatic
    /// spin is held while the drag lasts.
    /// </summary>
    public class MouseRotate : MonoBehaviour
    {
        public static MouseRotate Instance;
        public GameObject TargetObject;
        public ObjectRotator rotator;
        // Degrees per pixel of horizontal mouse movement.
        public float Speed = 0.5f;
        bool dragging;
        float lastX;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                dragging = true;
                Manager.Freeze = true;
                lastX = Input.mousePosition.x;
            }
            if (!dragging)
            {
                return;
            }
            if (!Input.GetMouseButton(0))
            {
                dragging = false;
                Manager.Freeze = false;
                return;
            }
            float angle = (lastX - Input.mousePosition.x) * Speed;
            lastX = Input.mousePosition.x;
            Vector3 turn = Vector3.zero;
            if (rotator.rotaionAxis == ObjectRotator.RotaionAxis.X)
            {
                turn.x = angle;
            }
            else if (rotator.rotaionAxis == ObjectRotator.RotaionAxis.Z)
            {
                turn.z = angle;
            }
            else
            {
                turn.y = angle;
            }
            TargetObject.transform.Rotate(turn);
        }
    }
}
