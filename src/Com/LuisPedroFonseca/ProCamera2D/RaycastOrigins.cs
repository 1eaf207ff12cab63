/*
 * Holds four corner positions as vectors: top-right, top-left, bottom-right and bottom-left.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public struct RaycastOrigins
    {
        public Vector3 TopRight;
        public Vector3 TopLeft;
        public Vector3 BottomRight;
        public Vector3 BottomLeft;
    }
}
