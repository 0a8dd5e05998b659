/*
 * Names the two chunk kinds, List and Riff, as an internal enum.
 */
namespace BelmeRia.Multimedia.Audio
{
	internal enum ChunkType
	{
		List,
		Riff
	}

}
