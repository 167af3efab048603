/*
 * Runs the sort form on a single-threaded apartment thread, as Windows Forms and its COM interop
 * require.
 */
using System;
using System.Windows.Forms;

namespace OneNoteSortNamespace {
    internal static class Program {
        [STAThread]
        private static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new OneNoteSort());
        }
    }
}
