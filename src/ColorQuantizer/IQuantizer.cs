namespace ColorQuantizer
{
    /// <summary>
    /// Implementers choose one colour format with UseColor32. Callers should use the matching Train
    /// overload, then read Palette, which is always returned as Color.
    /// </summary>
    public interface IQuantizer
    {
        /// <summary>
        /// Trains quantizer using colors provided as UnityEngine.Color[] 
        /// </summary>
        /// <param name="colors">Colors to train quantizer</param>
        void Train(UnityEngine.Color[] colors);
        
        /// <summary>
        /// Trains quantizer using colors provided as UnityEngine.Color32[] 
        /// </summary>
        /// <param name="colors">Colors to train quantizer</param>
        void Train(UnityEngine.Color32[] colors);
        
        /// <summary>
        /// Returns palette configured by quantizer as UnityEngine.Color[] 
        /// </summary>
        UnityEngine.Color[] Palette { get; }
        
        /// <summary>
        /// Determines whether quantizer uses colors which provided as Color32 or Color type
        /// </summary>
        bool UseColor32 { get; }
    }
}
