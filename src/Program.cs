using System;
using System.Drawing;
using System.Windows.Forms;

namespace gta2checklist
{
    public static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(create_form(args));
        }

        // Arguments: mode, display, layout, time format, refresh interval in ms (default 2 1 1 1 10).
        public static Form2 create_form(string[] args)
        {
            byte[] settings = { 2, 1, 1, 1, 10 };
            // Only as many arguments as there are settings are read. Extra ones are ignored and
            // missing ones keep their defaults; byte.Parse throws on text or on values above 255.
            for (int i = 0; i < args.Length && i < settings.Length; i++)
            {
                settings[i] = byte.Parse(args[i]);
            }
            return new Form2(settings[0], settings[1], settings[2], settings[3], settings[4],
                new byte[] { (byte)Keys.F5, (byte)Keys.F5, 0, (byte)Keys.F8 }, new bool[] { true },
                Color.White, Color.Firebrick, new Font("Microsoft Sans Serif", 15.75F));
        }
    }
}
