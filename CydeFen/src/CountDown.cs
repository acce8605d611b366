/*
 * Lets the operator set, start, pause and end a course-walk countdown on the display board.
 * Buttons change timeleft and the one-second timer, showRestzeit redraws the label from timeleft,
 * and send forwards each change over the port assigned to serialPort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;

namespace CydeFen
{
    // Countdown der Parcoursbegehung auf der Anzeigetafel (Display). Die Befehle gehen ueber die offene
    // Schnittstelle der Basisstation (serialPort des Wettkampf-Fensters, sie bleibt offen):
    // 50 Zeit setzen, 51 setzen und starten, 52 anhalten, 53 anhalten und zurueck zur Wettkampfanzeige,
    // 54 Restzeit abgleichen; Wert jeweils in Sekunden.
    public class CountDown : Form
    {
        /// <summary>
        /// Assigned from outside after construction; until then, or while the port is closed, send
        /// writes nothing.
        /// </summary>
        public SerialPort serialPort;
        private int timeleft;   // Restzeit in Sekunden

        private Label label1;
        private NumericUpDown numMinuten;
        private Label lRestzeit;
        private Button btnUebernehmen;
        private Button btnStarten;
        private Button btnAnhalten;
        private Button btnEnde;
        private Timer timer;
        private IContainer components;

        public CountDown()
        {
            InitializeComponent();
            // Starts from the spinner's default of 7 minutes, i.e. 420 seconds shown as 7:00.
            timeleft = Convert.ToInt32(numMinuten.Value) * 60;
            showRestzeit();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.numMinuten = new NumericUpDown();
            this.lRestzeit = new Label();
            this.btnUebernehmen = new Button();
            this.btnStarten = new Button();
            this.btnAnhalten = new Button();
            this.btnEnde = new Button();
            this.timer = new Timer(this.components);
            ((ISupportInitialize)this.numMinuten).BeginInit();
            this.SuspendLayout();
            this.label1.Location = new Point(12, 16);
            this.label1.Size = new Size(150, 20);
            this.label1.Text = "Parcoursbegehung (Min.)";
            this.numMinuten.Location = new Point(170, 14);
            this.numMinuten.Size = new Size(50, 22);
            this.numMinuten.Minimum = 1;
            this.numMinuten.Maximum = 20;
            this.numMinuten.Value = 7;
            this.btnUebernehmen.Location = new Point(230, 12);
            this.btnUebernehmen.Size = new Size(110, 26);
            this.btnUebernehmen.Text = "Übernehmen";
            this.btnUebernehmen.Click += new EventHandler(this.btnUebernehmen_Click);
            this.lRestzeit.Location = new Point(12, 48);
            this.lRestzeit.Size = new Size(328, 70);
            this.lRestzeit.Font = new Font(FontFamily.GenericMonospace, 40f, FontStyle.Bold);
            this.lRestzeit.TextAlign = ContentAlignment.MiddleCenter;
            this.lRestzeit.BackColor = Color.Black;
            this.lRestzeit.ForeColor = Color.Aquamarine;
            this.btnStarten.Location = new Point(12, 128);
            this.btnStarten.Size = new Size(104, 30);
            this.btnStarten.Text = "Starten";
            this.btnStarten.Click += new EventHandler(this.btnStarten_Click);
            this.btnAnhalten.Location = new Point(124, 128);
            this.btnAnhalten.Size = new Size(104, 30);
            this.btnAnhalten.Text = "Anhalten";
            this.btnAnhalten.Click += new EventHandler(this.btnAnhalten_Click);
            this.btnEnde.Location = new Point(236, 128);
            this.btnEnde.Size = new Size(104, 30);
            this.btnEnde.Text = "Wettkampf";
            this.btnEnde.Click += new EventHandler(this.btnEnde_Click);
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.ClientSize = new Size(352, 170);
            this.Controls.AddRange(new Control[] { this.label1, this.numMinuten, this.btnUebernehmen, this.lRestzeit, this.btnStarten, this.btnAnhalten, this.btnEnde });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Countdown";
            this.FormClosing += new FormClosingEventHandler(this.CountDown_FormClosing);
            ((ISupportInitialize)this.numMinuten).EndInit();
            this.ResumeLayout(false);
        }

        private void send(int command, int seconds)
        {
            if (serialPort != null && serialPort.IsOpen)
            {
                // Frames command and seconds, e.g. send(51, 420) writes <20 00 51 00000420>
                // followed by a carriage return.
                serialPort.Write(string.Format("<20 00 {0:D2} {1,8:D8}>\r", command, seconds));
            }
        }

        private void showRestzeit()
        {
            // Red only in the last minute, 1 to 60 seconds; at 0 the normal colour returns.
            // Example: 425 seconds shows 7:05.
            lRestzeit.ForeColor = (timeleft > 0 && timeleft < 61) ? Color.Red : Color.Aquamarine;
            lRestzeit.Text = string.Format("{0}:{1:D2}", timeleft / 60, timeleft % 60);
        }

        private void btnUebernehmen_Click(object sender, EventArgs e)
        {
            timer.Stop();
            timeleft = Convert.ToInt32(numMinuten.Value) * 60;
            showRestzeit();
            send(50, timeleft);
        }

        private void btnStarten_Click(object sender, EventArgs e)
        {
            // The guard keeps a second click from restarting a running timer or starting at zero.
            if (!timer.Enabled && timeleft > 0)
            {
                send(51, timeleft);
                timer.Start();
            }
        }

        private void btnAnhalten_Click(object sender, EventArgs e)
        {
            timer.Stop();
            send(52, 0);
        }

        private void btnEnde_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            timeleft--;
            showRestzeit();
            if (timeleft <= 0)
            {
                timer.Stop();
            }
            else if (timeleft % 10 == 0)
            {
                // Every tenth second the board gets the remaining time again, e.g. at 410 and 400;
                // the final tick at 0 only stops the timer.
                send(54, timeleft);
            }
        }

        /// <summary>
        /// Runs on every close of the form, whether from the Wettkampf button or the window's close
        /// box, so the board is sent 53 each time.
        /// </summary>
        private void CountDown_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer.Stop();
            send(53, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
