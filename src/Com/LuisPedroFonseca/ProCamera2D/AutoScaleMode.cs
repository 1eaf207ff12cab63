/*
 * Declares four auto-scale options: None, Floor, Ceil and Round.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum AutoScaleMode
    {
        None,
        Floor,
        Ceil,
        Round
    }
}
