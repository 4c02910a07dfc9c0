using System;
using System.Windows.Forms;

namespace GTOMP
{
    static class Program
    {
        /// <summary>
        /// Starts the Touch Level Tool. The first argument, when given, names the calling program.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            TouchLevelDialog dialog = new TouchLevelDialog();
            if (args.Length > 0) dialog.SR = args[0];
            Application.Run(dialog);
        }
    }
}
