/*
 * Holds eight booleans, a V and an H flag for each of four corners.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public struct CameraCollisionState
    {
        public bool VTopLeft, HTopLeft, VTopRight, HTopRight, VBottomLeft, HBottomLeft, VBottomRight, HBottomRight;
    }
}
