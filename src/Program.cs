/*
 * Enables visual styles and runs Main_Form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace TALRITIX;

static class Program
{
    [STAThread]
    static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Main_Form());
    }
}
