/*
 * Runs the AMBackup form with visual styles on an STA main thread.
 */
using System;
using System.Windows.Forms;

namespace AMBackup3
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new AMBackup());
        }
    }
}
