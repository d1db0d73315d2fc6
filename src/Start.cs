/*
 * Enables visual styles and runs FormMainNew as the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace RenreNor
{
    /// <summary>
    /// 程序入口.
    /// </summary>
    static class Start
    {
        /// <summary>
        /// Windows Forms requires the single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMainNew());
        }
    }
}
