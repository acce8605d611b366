namespace CydeFen
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Net;
    using System.Net.Sockets;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Windows.Forms;

    public class UDP_Client : Form
    {
        public UDP_Client()
        {
            bool initialized = false;
            try
            {
                this.InitializeComponent();
                initialized = true;
            }
            finally
            {
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            IContainer container = this.components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.listBox1 = (new ListBox());
            base.SuspendLayout();
            this.listBox1.FormattingEnabled = (true);
            this.listBox1.Location = new Point(3, 2);
            this.listBox1.Name = ("listBox1");
            this.listBox1.Size = new Size(475, 550);
            this.listBox1.TabIndex = (0);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = (AutoScaleMode.Font);
            base.ClientSize = new Size(481, 587);
            base.Controls.Add((Control)this.listBox1);
            base.Name = ("UDP_Client");
            this.Text = ("UDP_Client");
            this.Shown += new EventHandler(this.UDP_Client_Shown);
            base.ResumeLayout(false);
        }

        private void UDP_Client_Shown(object sender, EventArgs e)
        {
            UdpClient udpClient;
            string meldung;
            byte[] daten;
            IPEndPoint ipendPoint = null;
            try
            {
                udpClient = new UdpClient(62756);
                ipendPoint = new IPEndPoint(IPAddress.Any, 0);
                for (int i = 0; i < 10; i++)
                {
                    // bis eine Meldung da ist, bleibt das Fenster bedienbar (Receive hielte es an)
                    while (udpClient.Available == 0 && this.Visible)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    if (!this.Visible)
                    {
                        break;
                    }
                    daten = udpClient.Receive(ref ipendPoint);
                    meldung = Encoding.ASCII.GetString(daten);
                    this.listBox1.Items.Add(meldung + " " + i.ToString());
                }
                udpClient.Close();
            }
            catch (Exception ex)
            {
                this.listBox1.Items.Add(ex.ToString());
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        private ListBox listBox1;

        private Container components;
    }
}
