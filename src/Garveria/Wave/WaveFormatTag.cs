/*
 * Wave format tag codes: 1 for integer PCM, 3 for IEEE floating-point samples.
 */
namespace Garveria.Wave
{
	public enum WaveFormatTag { Pcm = 0x0001, IeeeFloat = 0x0003 }
}
