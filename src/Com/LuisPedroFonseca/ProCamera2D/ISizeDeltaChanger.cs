namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Interface used by scripts that change the camera's size every frame by deltas.
    /// </summary>
    public interface ISizeDeltaChanger
    {
        /// <summary>
        /// A way for changing the size deltas on the camera.
        /// </summary>
        float AdjustSize(float deltaTime, float originalDelta);

        /// <summary>
        /// The execution order of processing for this script, compared to the other delta changers.
        /// </summary>
        int SDCOrder { get; set; }
    }
}
