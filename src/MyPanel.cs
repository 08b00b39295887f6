/*
 * Panel that turns on double buffering, which only a subclass can do because DoubleBuffered is
 * protected.
 */
using System.Windows.Forms;

namespace gta2checklist
{
    public class MyPanel : Panel
    {
        public MyPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
