using System;
using System.Windows.Forms;

namespace IxveZa
{
    static class Program
    {
        /// <summary>
        /// The "Advanced" dialog is the program's window: OK and Cancel dispose it, which ends
        /// the program.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new AdvancedForm());
        }
    }
}
