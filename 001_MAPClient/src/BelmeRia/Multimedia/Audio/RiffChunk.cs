/*
 * Declares the top-level "RIFF" chunk; all of its behavior comes from _RiffChunk.
 */
namespace BelmeRia.Multimedia.Audio
{
    /// <summary>
    /// Riff Chunk
    /// </summary>
    class RiffChunk : _RiffChunk
    {
        public RiffChunk(System.IO.Stream st)
            : base(new FourCC('R','I','F','F'), st)
        {
        }

    }
}
