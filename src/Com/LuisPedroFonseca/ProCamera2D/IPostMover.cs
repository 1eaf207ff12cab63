namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Script that do something after the camera has moved.
    /// </summary>
    public interface IPostMover
    {
        /// <summary>
        /// Do something after the camera has moved once per frame.
        /// </summary>
        void PostMove(float deltaTime);
    
        /// <summary>
        /// The execution order of processing for this script, compared to the other post movers.
        /// </summary>
        int PMOrder { get; set; }
    }
}
