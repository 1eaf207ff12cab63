/*
 * Declares three enums for transition effects: a direction, a side, and six shader kinds from Fade
 * to Texture.
 */
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TransitionFXDirection
    {
        Horizontal,
        Vertical
    }

    public enum TransitionFXSide
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum TransitionsFXShaders
    {
        Fade, Circle, Shutters, Wipe, Blinds, Texture
    }

}
