namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Script that do something before the camera moves.
    /// </summary>
    public interface IPreMover
    {
        /// <summary>
        /// Do something before the camera moves once per frame.
        /// </summary>
        void PreMove(float deltaTime);
    
        /// <summary>
        /// The execution order of processing for this script, compared to the other pre movers.
        /// </summary>
        int PrMOrder { get; set; }
    }
}
