/*
 * Bundles one master switch with four limits (top, bottom, left and right), each paired with its
 * own enable flag.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public struct NumericBoundariesSettings
    {
        public bool UseNumericBoundaries;
        public bool UseTopBoundary;
        public float TopBoundary;
        public bool UseBottomBoundary;
        public float BottomBoundary;
        public bool UseLeftBoundary;
        public float LeftBoundary;
        public bool UseRightBoundary;
        public float RightBoundary;
    }
}
