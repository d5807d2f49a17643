/*
 * Enables visual styles, then constructs the agent, whose constructor runs the message loop
 * itself, so Main returns only after exit.
 */
using System;
using System.Windows.Forms;

namespace SyncTimeBRADALIA_Agent
{
    static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new SyncTimeBRADALIAAgent();
        }
    }
}
