/*
 * Runs ExampleForm as the application's main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace ExampleApp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ExampleForm());
        }
    }
}
