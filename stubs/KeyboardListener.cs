// Stand-in for Ownskit.Utils (KeyboardListener, RawKeyEventHandler, RawKeyEventArgs): on Windows a
// global low-level keyboard hook, which no registry serves. This one hears the key messages of the
// program's own windows through Application.AddMessageFilter and raises KeyDown and KeyUp with the
// key's virtual-key code, until it is disposed.
using System;
using System.Windows.Forms;

namespace Ownskit.Utils
{
    public delegate void RawKeyEventHandler(object sender, RawKeyEventArgs args);

    public class RawKeyEventArgs : EventArgs
    {
        public int VKCode;

        public RawKeyEventArgs(int VKCode)
        {
            this.VKCode = VKCode;
        }
    }

    public class KeyboardListener : IMessageFilter, IDisposable
    {
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_SYSKEYDOWN = 0x0104;
        private const int WM_SYSKEYUP = 0x0105;

        public event RawKeyEventHandler KeyDown;
        public event RawKeyEventHandler KeyUp;

        public KeyboardListener()
        {
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg == WM_KEYDOWN || m.Msg == WM_SYSKEYDOWN) && KeyDown != null)
            {
                KeyDown(this, new RawKeyEventArgs((int)m.WParam));
            }
            else if ((m.Msg == WM_KEYUP || m.Msg == WM_SYSKEYUP) && KeyUp != null)
            {
                KeyUp(this, new RawKeyEventArgs((int)m.WParam));
            }
            return false;
        }

        public void Dispose()
        {
            Application.RemoveMessageFilter(this);
        }
    }
}
