/*
 * Picks the main window from the first argument: "-display", "-udp" or anything else. The match is
 * case-sensitive and further arguments are ignored. Unhandled UI-thread exceptions show a dialog,
 * and choosing Abort ends the process.
 */
using System;
using System.Windows.Forms;

namespace CydeFen
{
    static class Program
    {
        // Start: CydeFen.exe (Hauptfenster), CydeFen.exe -display (Anzeigetafel), CydeFen.exe -udp (Live-Meldungen)
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.ThreadException += (s, e) => { if (new ThreadExceptionDialog(e.Exception).ShowDialog() == DialogResult.Abort) Environment.Exit(0); };
            string modus = (args.Length > 0) ? args[0] : "";
            if (modus.Equals("-display")) Application.Run(new Display());
            else if (modus.Equals("-udp")) Application.Run(new UDP_Client());
            else Application.Run(new Form1());
        }
    }
}
