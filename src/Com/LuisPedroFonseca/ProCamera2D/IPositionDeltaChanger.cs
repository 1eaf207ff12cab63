using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Receive position deltas that are then applied to the camera once per frame.
    /// </summary>
    public interface IPositionDeltaChanger
    {
        /// <summary>
        /// A way for changing the deltas on the camera.
        /// </summary>
        /// <returns>Adjusted delta.</returns>
        Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
    
        /// <summary>
        /// The execution order of processing for this script, compared to the other delta changers.
        /// </summary>
        int PDCOrder { get; set; }
    }
}
