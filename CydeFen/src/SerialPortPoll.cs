using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace CydeFen
{
    // Mono loest an der seriellen Schnittstelle kein DataReceived aus. Dort fragt ein Hintergrund-Thread
    // die offene Schnittstelle ab, solange das Fenster lebt, und ruft den Handler auf, wie es das Ereignis taete.
    public static class SerialPortPoll
    {
        public static void start(Form form, Func<SerialPort> port, SerialDataReceivedEventHandler handler)
        {
            // Outside Mono, DataReceived fires, so the caller's event subscription is enough and
            // no thread starts.
            if (Type.GetType("Mono.Runtime") == null)
                return;
            Thread poll = new Thread(() =>
            {
                while (!form.IsDisposed)
                {
                    try
                    {
                        // Asked every round so that a port opened or replaced later is picked up.
                        SerialPort sp = port();
                        if (sp != null && sp.IsOpen && sp.BytesToRead > 0)
                            handler(sp, null);
                    }
                    catch (Exception ex)
                    {
                        // z.B. Schnittstelle gerade geschlossen: nur dieser Aufruf endet, die Abfrage laeuft weiter
                        ex.ToString();
                    }
                    Thread.Sleep(10);
                }
            });
            // Background, so the loop never keeps the process alive.
            poll.IsBackground = true;
            poll.Start();
        }
    }
}
