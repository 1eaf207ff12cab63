namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Changing the camera's size, when it is overridden instead of by deltas. Causes the camera to ignore deltas by other size delta changers and snap to this override size.
    /// </summary>
    public interface ISizeOverrider
    {
        /// <summary>
        /// A way for changing the camera's size manually.
        /// </summary>
        float OverrideSize(float deltaTime, float originalSize);
    
        /// <summary>
        /// The execution order of processing for this script, compared to the other size overriders.
        /// </summary>
        int SOOrder { get; set; }
    }
}
