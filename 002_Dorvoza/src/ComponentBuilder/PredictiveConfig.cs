namespace Dorvoza.ComponentBuilder
{
    /// <summary>
    /// What the screen builder predicts. Everything is on until a script turns it off.
    /// </summary>
    public class PredictiveConfig
    {
        /// <summary>
        /// Leaves only the components that the script supplies.
        /// </summary>
        public bool SkipPredict { get; set; }
        public bool PredictMenus { get; set; } = true;
        public bool PredictMessages { get; set; } = true;
        public bool PredictButtons { get; set; } = true;
        public bool PredictHeaders { get; set; } = true;
    }
}
