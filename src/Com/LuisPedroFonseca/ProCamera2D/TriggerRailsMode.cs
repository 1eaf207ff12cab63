/*
 * Two-state switch for trigger rails: Disable or Enable.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public enum TriggerRailsMode
    {
        Disable,
        Enable
    }
}
