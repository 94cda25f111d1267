// Stand-in for the DirectSound device: there is no sound card here, so it only lets buffers be made.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectSound
{
    public enum CooperativeLevel
    {
        Normal,
    }

    public class Device : IDisposable
    {
        public Device()
        {
        }

        public void SetCooperativeLevel(Control owner, CooperativeLevel level)
        {
        }

        public void Dispose()
        {
        }
    }
}
