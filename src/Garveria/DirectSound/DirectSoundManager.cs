/*
 * Streams caller-generated PCM bytes through a looping DirectSound secondary buffer that holds a
 * tenth of a second of audio. The constructor creates the buffer and a timer, plus a device at
 * normal cooperative level when none is passed. Play fills the whole buffer from position zero and
 * starts looping playback. On each tick, timer_Elapsed measures how far the play cursor has moved
 * past nextWrite, and Feed asks CreateBufferData for that many bytes and writes them there.
 * feedLock serialises Play, Dispose and ticks, all of which move nextWrite or touch the buffer.
 */
using System;
using System.Timers;
using Microsoft.DirectX.DirectSound;
using System.Windows.Forms;

namespace Garveria.DirectSound
{
	public class DirectSoundManager : IDisposable
	{
		public DirectSoundManager(Control owner, WaveFormat format)
			: this(owner, (Device)null, format)
		{
		}
		public DirectSoundManager(Control owner, Device device, WaveFormat format)
		{
			// Device
			this.device = device;
			if (this.device == null) {
				this.device = new Device();
				this.device.SetCooperativeLevel(owner, CooperativeLevel.Normal);
				// Only a device created here is disposed by Dispose.
				ownsDevice = true;
			}

			// Buffer
			BufferDescription description = new BufferDescription(format);
			// One tenth of a second: 44100 Hz, 2 channels and 16 bits give 176400 / 10 = 17640
			// bytes.
			description.BufferBytes = format.AverageBytesPerSecond / 10;
			description.ControlVolume = true;
			description.GlobalFocus = true;
			buffer = new SecondaryBuffer(description, this.device);
			bufferBytes = buffer.Caps.BufferBytes;
			// Ticks once per sixth of the buffer; for 17640 bytes, 2940 bytes convert to 16 ms.
			timer = new System.Timers.Timer(BytesToMs(bufferBytes / 6));
			timer.Enabled = true;
			timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
			createBufferData = delegate(int length) {
				return new byte[length];
			};
		}

		~DirectSoundManager()
		{
			Dispose();
		}

		private Device device;
		private SecondaryBuffer buffer;
		private int bufferBytes;
		private int nextWrite;
		private System.Timers.Timer timer;
		private bool ownsDevice;
		private Func<int,byte[]> createBufferData;
		private ulong count;
		// Play, Dispose and the timer's pool thread write the buffer one at a time.
		private readonly object feedLock = new object();
		private double phase;

		public Func<int,byte[]> CreateBufferData
		{
			get { return createBufferData; }
			set { createBufferData = value; }
		}

		/// <summary>
		/// バッファ[ms]の最大値。
		/// </summary>
		private int MaxLatencyMs
		{
			get
			{
				return 300;
			}
		}

		// 指定された形式のWaveFormatを返す。
		public static WaveFormat GetWaveFormat(int samplesPerSecond, short channels, short bitsPerSample)
		{
			WaveFormat waveFormat = new WaveFormat();
			waveFormat.SamplesPerSecond		= samplesPerSecond;
			waveFormat.Channels				= channels;
			waveFormat.BitsPerSample			= bitsPerSample;
			// Bytes per sample frame, using integer division of the bit depth by 8.
			waveFormat.BlockAlign			= (short)(waveFormat.Channels * (waveFormat.BitsPerSample / 8));
			waveFormat.AverageBytesPerSecond	= waveFormat.BlockAlign * waveFormat.SamplesPerSecond;
			return waveFormat;
		}
		public void Play()
		{
			// Stops the timer first so a tick cannot write while the whole buffer is refilled; the
			// lock waits for a tick already running.
			Stop();

			lock (feedLock) {
				buffer.SetCurrentPosition(0);
				// バッファを埋める。
				nextWrite = 0;
				Feed(bufferBytes);
				timer.Enabled = true;
				buffer.Play(0, BufferPlayFlags.Looping);
			}
		}
		public void Stop()
		{
			if (timer != null) {
				timer.Enabled = false;
			}
			if (timer != null && (!buffer.Disposed))
				buffer.Stop();
		}
		public void Dispose()
		{
			Stop();
			lock (feedLock) {
				if (timer != null) {
					timer.Dispose();
					timer = null;
				}
				if (buffer != null) {
					buffer.Dispose();
					buffer = null;
				}
				if (ownsDevice && device != null) {
					device.Dispose();
					device = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		// タイマーハンドラ
		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			// A tick that waited for Dispose finds no buffer left to fill.
			lock (feedLock) {
				if (buffer != null) {
					Feed(GetPlayedSize());
				}
			}
		}
		// 現在の再生位置を調べ、書き込み可能なデータ数を計算する。
		private int GetPlayedSize()
		{
			int writingPosition = buffer.PlayPosition;
			// Counts the bytes from nextWrite up to the play cursor and wraps past the end: with a
			// 17640-byte buffer, nextWrite 17000 and the cursor at 500, this gives 500 + 17640 -
			// 17000 = 1140.
			return writingPosition >= nextWrite ?
				writingPosition - nextWrite :
				(writingPosition + bufferBytes) - nextWrite;
		}
		// バッファにデータを充填する。
		private void Feed(int bytes)
		{
			// Caps a single write at 300 ms of audio, block-aligned; an equal cursor and nextWrite
			// give 0 and write nothing.
			int feedBytes	= Math.Min(bytes, MsToBytes(MaxLatencyMs));
			if (feedBytes <= 0) {
				return;
			}

			BufferStatus status = buffer.Status;
			if (status.BufferLost == true) {
				buffer.Restore();
			}

			// The delegate gets the byte count, and nextWrite later advances by feedBytes whatever
			// length the array has.
			byte[] tmp = createBufferData.Invoke(feedBytes);

			// バッファに書き込む。
			if (buffer != null) {
				buffer.Write(nextWrite, tmp, LockFlag.None);
			}
			// 次に書き込む位置を更新する。
			nextWrite += feedBytes;
			// Wraps the write position back into the circular buffer.
			if (bufferBytes <= nextWrite) {
				nextWrite -= bufferBytes;
			}
		}
		// バイト数をミリ秒に変換する。
		private int BytesToMs(int bytes)
		{
			return bytes * 1000 / buffer.Format.AverageBytesPerSecond;
		}
		// ミリ秒をバイト数に変換する。
		private int MsToBytes(int ms)
		{
			int bytes = ms * buffer.Format.AverageBytesPerSecond / 1000;
			// Rounds down to whole sample frames: 7 ms at 176400 bytes per second is 1234 bytes,
			// trimmed to 1232 for 4-byte blocks.
			return bytes - bytes % buffer.Format.BlockAlign;
		}
	}
}
