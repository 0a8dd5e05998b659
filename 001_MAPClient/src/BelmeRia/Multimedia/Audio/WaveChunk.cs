namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// Wave Chunk
    /// </summary>
    class WaveChunk : ListChunk
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WaveChunk(System.IO.Stream st)
            : base(new FourCC('W', 'A', 'V', 'E'), st)
        {
        }
    }
}
