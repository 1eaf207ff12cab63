using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Changing the camera's position, when it is overridden instead of by deltas.
    /// </summary>
    public interface IPositionOverrider
    {
        /// <summary>
        /// A way for changing the camera's position manually.
        /// </summary>
        Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);

        /// <summary>
        /// The execution order of processing for this script, compared to the other position overriders.
        /// </summary>
        int POOrder { get; set; }
    }
}
