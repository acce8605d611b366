/*
 * A full-screen WinForms second display that shows run times and a countdown, driven by text
 * frames read from a serial port. The constructor builds the controls, lists COM ports of USB
 * devices found in the registry, opens the first one that opens, and prepares a database file
 * path. serPort_DataReceived parses frames of the form "<SS DD CC VVVVVVVV payload>" on the port's
 * thread and pushes display changes through Invoke into setObjectText, showTime, button2_Click and
 * the countdown menu handlers. Two timers redraw the big clock: timer for elapsed run time and
 * timer1 for the countdown, selected by the static running and countdown flags. Those flags,
 * together with startTime, min, sec, msec and timeleft, are static state shared by every handler.
 */
namespace CydeFen
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using Microsoft.Win32;

    /// <summary>
    /// Main and only form; all layout, serial parsing and timing state live here, much of it in
    /// static fields.
    /// </summary>
    public class Display : Form
    {
        // Methods
        public Display()
        {
            this.formWidth = 0;
            this.formHeight = 0;
            this.scaling = 1f;
            this.baseFontSize = 0f;
            this.lbTeamFontSize = 0f;
            this.portNames = new ArrayList();
            // Stays false until every setup step has finished; if anything throws, the finally
            // block disposes the half-built form before the exception leaves the constructor.
            bool success = false;
            try
            {
                this.InitializeComponent();
                // Placed after InitializeComponent, which creates serPort; SerialPortPoll receives
                // the form, a getter for the port and the same receive handler that is wired in
                // InitializeComponent.
                SerialPortPoll.start(this, () => this.serPort, this.serPort_DataReceived);
                string text = "";
                // An empty countdown box is preset to "2:00"; otherwise its current text is
                // written back unchanged.
                if (this.tbCountDown.Text.Equals(""))
                {
                    text = "2:00";
                }
                else
                {
                    text = ((ToolStripControlHost) this.tbCountDown).Text;
                }
                ((ToolStripControlHost) this.tbCountDown).Text = text;
                // Captures the design font sizes once; Display_Resize multiplies these by scaling
                // and returns early while baseFontSize is still zero.
                this.baseFontSize = this.lTime.Font.Size;
                this.lbTeamFontSize = this.lbTeam.Font.Size;
                this.portNames = new ArrayList();
                // Devices matching VID1 are preferred; VID is searched only when that list is
                // empty.
                ArrayList list = ComPortNames(VID1, PID1);
                this.portNames = list;
                if (list.Count < 1)
                {
                    this.portNames = ComPortNames(VID, PID);
                }
                portFound = false;
                IEnumerator enumerator = this.portNames.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        string portName = (string) enumerator.Current;
                        // A name such as "COM12" gives 12 here; a name not made of "COM" plus
                        // digits makes Convert throw, and the outer finally then disposes the
                        // form.
                        int portNumber = Convert.ToInt32(portName.Substring(3));
                        ToolStripMenuItem item = new ToolStripMenuItem(portName);
                        // The menu shows "COM 12"; schnittstelleToolStripMenuItem_Click removes
                        // the space again before opening.
                        item.Text = portName.Substring(0, 3) + " " + portName.Substring(3);
                        item.Image = null;
                        // Each port item shares the handler with the parent Schnittstelle item,
                        // which the handler tells apart by the COM prefix of the item text.
                        item.Click += new EventHandler(this.schnittstelleToolStripMenuItem_Click);
                        this.schnittstelleToolStripMenuItem.DropDown.Items.Add(item);
                        // Only ports numbered above 1 are tried, and only until one opens; every
                        // later port still gets a menu entry.
                        if ((portNumber > 1) && !portFound)
                        {
                            try
                            {
                                if (this.serPort.IsOpen)
                                {
                                    this.serPort.Close();
                                }
                                this.serPort.PortName = portName;
                                // The item is checked only after Open succeeds; on failure the
                                // catch clears portFound so the next listed port is tried.
                                portFound = true;
                                item.Checked = false;
                                this.serPort.Open();
                                item.Checked = true;
                            }
                            catch (Exception)
                            {
                                portFound = false;
                                continue;
                            }
                        }
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                // The menu bar shows the opened port; with no port open, a message box says that
                // no port was found.
                if (portFound)
                {
                    this.tsmiComport.Text = this.serPort.PortName;
                }
                else
                {
                    MessageBox.Show("Es wurde kein freier TT-COM Port gefunden");
                }
                // The database lives in the user's temp folder; it is created only when missing,
                // while createTable runs on every start.
                string dbName = Path.GetTempPath() + @"TT-ExtTime.sqlite";
                if (!File.Exists(dbName))
                {
                    this.createNewDatabase(dbName);
                }
                this.createTable(dbName);
                success = true;
            }
            finally
            {
                if (!success)
                {
                    base.Dispose(true);
                }
            }
        }

        private void btnHideHist_Click(object sender, EventArgs e)
        {
            if (this.btnHideHist.Location.X == 0)
            {
                this.panelHist.Visible = true;
                this.btnHideHist.Location = new Point(this.panelHist.Width - 0x1a, this.btnHideHist.Location.Y);
                this.lbTeam.Location = new Point(this.panelHist.Width + 20, this.lbTeam.Location.Y);
                int widthOffset = -60 - this.panelHist.Width;
                this.lbTeam.Width = this.panelMain.Width + widthOffset;
                this.btnHideHist.Text = @"<";
            }
            else
            {
                this.panelHist.Visible = false;
                this.btnHideHist.Location = new Point(0, this.btnHideHist.Location.Y);
                // Hidden layout: the button sits at the left edge and the team line starts 20 px
                // past the button.
                this.lbTeam.Location = new Point(this.btnHideHist.Width + 20, this.lbTeam.Location.Y);
                this.lbTeam.Width = this.panelMain.Width - 60;
                this.btnHideHist.Text = @">";
            }
        }

        /// <summary>
        /// Shared click handler for the minimize, maximize and close buttons, told apart by sender.
        /// </summary>
        private void btnMinimize_Click(object sender, EventArgs e)
        {
            if (sender.Equals(this.btnMinimize))
            {
                base.WindowState = FormWindowState.Minimized;
            }
            else if (sender.Equals(this.btnMaximize))
            {
                FormWindowState state;
                if (base.WindowState == FormWindowState.Maximized)
                {
                    state = FormWindowState.Normal;
                }
                else
                {
                    state = FormWindowState.Maximized;
                }
                base.WindowState = state;
            }
            else if (sender.Equals(this.btnEnd))
            {
                this.Close();
            }
            // After any of the three buttons, the border is removed while maximized and becomes a
            // tool-window border otherwise.
            FormBorderStyle style = (base.WindowState == FormWindowState.Maximized) ? FormBorderStyle.None : FormBorderStyle.FixedToolWindow;
            this.FormBorderStyle = style;
        }

        /// <summary>
        /// Records the finished run in the history grid. It acts only when the clock is not "0.00"
        /// or a disqualification is pending, so a disqualified run is recorded even at zero time.
        /// Afterwards the clock reads "0.00", which turns a repeat call without disqualification
        /// into a no-op.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            running = false;
            if (!this.lTime.Text.Equals("0.00") || (dis != 0))
            {
                bool found = false;
                // Five points per fault or refusal: pf 2 and vw 1 give 15.
                int total = (vw + pf) * 5;
                foreach (DataGridViewRow row in this.dgvHistorie.Rows)
                {
                    // A row with the same positive start number is overwritten in place, so a
                    // repeated result for one starter updates its row and does not add a new one.
                    if ((Convert.ToInt32(row.Cells["cStartnr"].Value.ToString()) == startNr) && (startNr > 0))
                    {
                        row.Cells["cLz"].Value = this.lTime.Text;
                        row.Cells["cPf"].Value = pf;
                        row.Cells["cVw"].Value = vw;
                        row.Cells["cDis"].Value = (dis == 0) ? " " : "X";
                        // In an updated row a disqualified run scores 0.
                        row.Cells["cGesamt"].Value = (dis == 0) ? total : 0;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    object[] values = new object[] { startNr, this.lTime.Text, pf, vw, (dis == 0) ? " " : "X", total };
                    // New results go to the top, so the newest run is listed first.
                    this.dgvHistorie.Rows.Insert(0, values);
                }
                this.lTime.Text = "0.00";
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.listBox1.Items.Clear();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.panel1.Visible = false;
        }

        /// <summary>
        /// Walks HKLM\SYSTEM\CurrentControlSet\Enum, bus by bus and device by device, and collects
        /// the PortName from "Device Parameters" of every instance under a device key that the
        /// regex matches at the start, ignoring case. The list follows registry enumeration order.
        /// </summary>
        private ArrayList ComPortNames(string vid, string pid)
        {
            int deviceIndex;
            Regex regex = new Regex(string.Format("^VID_{0}.PID_{1}", vid, @""), RegexOptions.IgnoreCase);
            ArrayList list = new ArrayList();
            RegistryKey enumKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum");
            string[] busNames = enumKey.GetSubKeyNames();
            int busIndex = 0;
            while (busIndex < busNames.Length)
            {
                string busName = busNames[busIndex];
                RegistryKey busKey = enumKey.OpenSubKey(busName);
                string[] deviceNames = busKey.GetSubKeyNames();
                deviceIndex = 0;
                while (deviceIndex < deviceNames.Length)
                {
                    string deviceName = deviceNames[deviceIndex];
                    if (regex.Match(deviceName).Success)
                    {
                        RegistryKey deviceKey = busKey.OpenSubKey(deviceName);
                        string[] instanceNames = deviceKey.GetSubKeyNames();
                        int instanceIndex = 0;
                        while (instanceIndex < instanceNames.Length)
                        {
                            string instanceName = instanceNames[instanceIndex];
                            RegistryKey parametersKey = deviceKey.OpenSubKey(instanceName).OpenSubKey("Device Parameters");
                            try
                            {
                                // An instance without Device Parameters or PortName makes this
                                // line throw, and the empty catch just skips that instance.
                                list.Add(parametersKey.GetValue("PortName").ToString());
                            }
                            catch (Exception)
                            {
                            }
                            instanceIndex++;
                        }
                    }
                    deviceIndex++;
                }
                busIndex++;
            }
            return list;
        }

        private void createNewDatabase(string dbName)
        {
        }

        private void createTable(string dbName)
        {
        }

        /// <summary>
        /// Releases the COM port when the window closes so the port can be opened again.
        /// </summary>
        private void Display_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.serPort.Close();
            IDisposable serPort = this.serPort;
            if (serPort != null)
            {
                serPort.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Keys act only while the clock shows a colon, that is a countdown such as "3:00"; run
        /// times use a dot and are ignored. Every key-up in that state rewrites the countdown box
        /// to whole minutes and reloads it through übernehmenToolStripMenuItem_Click, which also
        /// stops a running countdown.
        /// </summary>
        private void Display_KeyUp(object sender, KeyEventArgs e)
        {
            int keyValue = e.KeyValue;
            if (Regex.IsMatch(this.lTime.Text, "[^:]+:.*$"))
            {
                // The minutes are taken from the text before the colon, so "3:00" gives cdMin 3.
                cdMin = Convert.ToInt16(Regex.Replace(this.lTime.Text, "([^:]+):.*$", "$1"));
                // Key code 33 (Page Up) adds a minute up to 20; 34 (Page Down) subtracts one down
                // to 0. From "3:00", Page Up leaves "4:00" in both the box and the clock.
                if (keyValue == 33)
                {
                    if (cdMin < 20)
                    {
                        cdMin++;
                    }
                }
                else if ((keyValue == 34) && (cdMin > 0))
                {
                    cdMin--;
                }
                ((ToolStripControlHost) this.tbCountDown).Text = cdMin + ":00";
                this.übernehmenToolStripMenuItem_Click(this.übernehmenToolStripMenuItem, null);
                // Space (32) or Enter (13) starts the countdown, but only when at least one minute
                // is set.
                if (((keyValue == 0x20) || (keyValue == 13)) && (cdMin > 0))
                {
                    this.startenToolStripMenuItem_Click(this.startenToolStripMenuItem, null);
                }
            }
        }

        private void Display_Resize(object sender, EventArgs e)
        {
            if (this.baseFontSize == 0f) return;   // Mono skaliert schon in InitializeComponent, die Grundgroessen kommen danach
            // Scales fonts by the mean of the width and height growth over MinimumSize. With
            // ratios 2.0 and 1.5, scaling is 2.0 - 0.5 * 0.5 = 1.75.
            float minWidth = Convert.ToSingle(this.MinimumSize.Width);
            float minHeight = Convert.ToSingle(this.MinimumSize.Height);
            float widthRatio = ((float)base.Size.Width) / minWidth;
            float heightRatio = ((float)base.Size.Height) / minHeight;
            float larger = (widthRatio > heightRatio) ? widthRatio : heightRatio;
            float smaller = (widthRatio > heightRatio) ? heightRatio : widthRatio;
            this.scaling = larger - ((larger - smaller) * 0.5f);
            // The division is integer, so the result is already whole and Math.Round has no
            // effect.
            int quarterWidth = (int)Math.Round((double)(this.panelMain.Width / 4));
            int columnWidth = quarterWidth;
            // The Pf/Vw/Dis columns are a quarter of the panel wide, but never narrower than the
            // history panel plus 20 px.
            if (quarterWidth < this.panelHist.Width)
            {
                columnWidth = this.panelHist.Width + 20;
            }
            this.lTime.Font = new Font(this.lTime.Font.FontFamily, this.baseFontSize * this.scaling, this.lTime.Font.Style);
            // Leaves exactly one empty item, so resizing clears any team line on display.
            this.lbTeam.Items.Insert(0, "");
            if (this.lbTeam.Items.Count > 1)
            {
                do
                {
                    this.lbTeam.Items.RemoveAt(1);
                }
                while (this.lbTeam.Items.Count > 1);
            }
            this.lbTeam.Font = new Font(this.lbTeam.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lbTeam.Font.Style);
            int teamMargin = (this.panelHist.Visible) ? (this.panelHist.Width + 40) : 40;
            this.lbTeam.Width = this.panelMain.Width - teamMargin;
            // Item and box height follow the design minimum height times scaling, so a single row
            // fits the larger font.
            this.lbTeam.ItemHeight = (int) (this.scaling * this.lbTeam.MinimumSize.Height);
            this.lbTeam.Height = (int) (this.scaling * this.lbTeam.MinimumSize.Height);
            this.lTitlePf.Font = new Font(this.lTitlePf.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lTitlePf.Font.Style);
            this.lPf.Font = new Font(this.lPf.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lPf.Font.Style);
            this.lTitleVw.Font = new Font(this.lTitleVw.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lTitleVw.Font.Style);
            this.lVw.Font = new Font(this.lVw.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lVw.Font.Style);
            this.lDis.Font = new Font(this.lDis.Font.FontFamily, this.lbTeamFontSize * this.scaling, this.lDis.Font.Style);
            int pfOffset = (-10 - this.lPf.Height);
            // Pf, Vw and Dis sit 10 px above the panel bottom at columnWidth + 30, 2 * columnWidth
            // + 30 and (columnWidth + 10) * 3; with columnWidth 300 that is X 330, 630 and 930.
            this.lTitlePf.Location = new Point((columnWidth + 30), this.panelMain.Height + pfOffset);
            this.lPf.Location = new Point((this.lTitlePf.Width + this.lTitlePf.Location.X), this.panelMain.Height + ((-10 - this.lPf.Height)));
            int vwOffset = (-10 - this.lVw.Height);
            this.lTitleVw.Location = new Point(((columnWidth * 2) + 30), this.panelMain.Height + vwOffset);
            this.lVw.Location = new Point((this.lTitleVw.Width + this.lTitleVw.Location.X), this.panelMain.Height + ((-10 - this.lPf.Height)));
            int disOffset = (-10 - this.lPf.Height);
            this.lDis.Location = new Point(((columnWidth + 10) * 3), this.panelMain.Height + disOffset);
        }

        /// <summary>
        /// Runs the history toggle once after the form is shown, which hides the history panel at
        /// startup.
        /// </summary>
        private void Display_Shown(object sender, EventArgs e)
        {
            this.btnHideHist_Click(this.btnHideHist, null);
        }

        /// <summary>
        /// Designer setup: creates every control, styles the history grid columns and wires all
        /// event handlers, including serPort.DataReceived. timer keeps the default interval, timer1
        /// ticks every 1000 ms, and MinimumSize equals the design client size, which Display_Resize
        /// uses as its 1.0 scale. The form starts maximized and borderless. The menu text is
        /// coloured like its background, so it only appears on hover.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Display));
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle pfStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle startnrStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle disStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle lzStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle vwStyle = new DataGridViewCellStyle();
            this.label3 = new Label();
            this.statusbar = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.menuStrip = new MenuStrip();
            this.konfigurationToolStripMenuItem = new ToolStripMenuItem();
            this.schnittstelleToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.tsmiComport = new ToolStripMenuItem();
            this.countDownMenuItem = new ToolStripMenuItem();
            this.zeitvorgabeToolStripMenuItem = new ToolStripMenuItem();
            this.tbCountDown = new ToolStripTextBox();
            this.übernehmenToolStripMenuItem = new ToolStripMenuItem();
            this.startenToolStripMenuItem = new ToolStripMenuItem();
            this.überToolStripMenuItem = new ToolStripMenuItem();
            this.panelMain = new Panel();
            this.btnHideHist = new Button();
            this.lbTeam = new ListBox();
            this.listBox1 = new ListBox();
            this.panelHist = new Panel();
            this.button3 = new Button();
            this.lHistorie = new Label();
            this.dgvHistorie = new DataGridView();
            this.cStartnr = new DataGridViewTextBoxColumn();
            this.cLz = new DataGridViewTextBoxColumn();
            this.cPf = new DataGridViewTextBoxColumn();
            this.cVw = new DataGridViewTextBoxColumn();
            this.cDis = new DataGridViewTextBoxColumn();
            this.cGesamt = new DataGridViewTextBoxColumn();
            this.lTime = new Label();
            this.panel1 = new Panel();
            this.label8 = new Label();
            this.button4 = new Button();
            this.lVersion = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.label4 = new Label();
            this.lTitlePf = new Label();
            this.lTitleVw = new Label();
            this.lVw = new Label();
            this.lPf = new Label();
            this.lDis = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label1 = new Label();
            this.label2 = new Label();
            this.lHund = new Label();
            this.lHf = new Label();
            this.lStNr = new Label();
            this.button2 = new Button();
            this.button1 = new Button();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.serPort = new SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.btnEnd = new Button();
            this.btnMaximize = new Button();
            this.btnMinimize = new Button();
            this.statusbar.SuspendLayout();
            this.menuStrip.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.panelHist.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.dgvHistorie).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.label3.BackColor = Color.DarkBlue;
            this.label3.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label3.ForeColor = Color.LimeGreen;
            this.label3.Location = new Point(0x242, 0x18a);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x149, 0x1c);
            this.label3.TabIndex = 0x15;
            this.label3.Text = "www.muster-messtechnik.example";
            this.statusbar.AutoSize = false;
            this.statusbar.BackColor = Color.DarkBlue;
            this.statusbar.BackgroundImageLayout = ImageLayout.None;
            this.statusbar.Font = new Font("Arial", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            ToolStripItem[] statusItems = new ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel3 };
            this.statusbar.Items.AddRange(statusItems);
            this.statusbar.Location = new Point(0, 0x186);
            this.statusbar.Name = "statusbar";
            this.statusbar.Size = new Size(0x389, 0x20);
            this.statusbar.TabIndex = 20;
            this.statusbar.Text = " Muster-Messtechnik  Max Mustermann";
            this.toolStripStatusLabel1.ForeColor = Color.AliceBlue;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(0x1cb, 0x1b);
            this.toolStripStatusLabel1.Text = " Muster-Messtechnik     Max Mustermann";
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(0x7d, 0x1b);
            this.toolStripStatusLabel3.Text = "                       ";
            this.menuStrip.AutoSize = false;
            this.menuStrip.BackColor = Color.DarkBlue;
            ToolStripItem[] menuItems = new ToolStripItem[] { this.konfigurationToolStripMenuItem, this.tsmiComport, this.countDownMenuItem, this.überToolStripMenuItem };
            this.menuStrip.Items.AddRange(menuItems);
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Padding = new Padding(0);
            this.menuStrip.Size = new Size(0x389, 0x18);
            this.menuStrip.TabIndex = 0x13;
            this.menuStrip.Text = "menuStrip";
            this.menuStrip.MouseHover += new EventHandler(this.menuStrip_MouseHover);
            this.menuStrip.MouseLeave += new EventHandler(this.menuStrip_MouseLeave);
            ToolStripItem[] konfigurationItems = new ToolStripItem[] { this.schnittstelleToolStripMenuItem };
            this.konfigurationToolStripMenuItem.DropDownItems.AddRange(konfigurationItems);
            this.konfigurationToolStripMenuItem.ForeColor = Color.DarkBlue;
            this.konfigurationToolStripMenuItem.Name = "konfigurationToolStripMenuItem";
            this.konfigurationToolStripMenuItem.Size = new Size(0x5c, 0x18);
            this.konfigurationToolStripMenuItem.Text = "Konfiguration";
            ToolStripItem[] schnittstelleItems = new ToolStripItem[] { this.toolStripMenuItem1 };
            this.schnittstelleToolStripMenuItem.DropDownItems.AddRange(schnittstelleItems);
            this.schnittstelleToolStripMenuItem.Name = "schnittstelleToolStripMenuItem";
            this.schnittstelleToolStripMenuItem.Size = new Size(0x8a, 0x16);
            this.schnittstelleToolStripMenuItem.Text = "Schnittstelle";
            this.schnittstelleToolStripMenuItem.Click += new EventHandler(this.schnittstelleToolStripMenuItem_Click);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(0x43, 0x16);
            this.tsmiComport.ForeColor = Color.DarkBlue;
            this.tsmiComport.Name = "tsmiComport";
            this.tsmiComport.Size = new Size(0x2f, 0x18);
            this.tsmiComport.Text = "COM";
            ToolStripItem[] countDownItems = new ToolStripItem[] { this.zeitvorgabeToolStripMenuItem, this.übernehmenToolStripMenuItem, this.startenToolStripMenuItem };
            this.countDownMenuItem.DropDownItems.AddRange(countDownItems);
            this.countDownMenuItem.ForeColor = Color.DarkBlue;
            this.countDownMenuItem.Name = "countDownMenuItem";
            this.countDownMenuItem.Size = new Size(0x53, 0x18);
            this.countDownMenuItem.Text = "CountDown";
            ToolStripItem[] zeitvorgabeItems = new ToolStripItem[] { this.tbCountDown };
            this.zeitvorgabeToolStripMenuItem.DropDownItems.AddRange(zeitvorgabeItems);
            this.zeitvorgabeToolStripMenuItem.Name = "zeitvorgabeToolStripMenuItem";
            this.zeitvorgabeToolStripMenuItem.Size = new Size(0x89, 0x16);
            this.zeitvorgabeToolStripMenuItem.Text = "Zeitvorgabe";
            this.tbCountDown.Name = "tbCountDown";
            ((ToolStripControlHost) this.tbCountDown).Size = new Size(100, 0x17);
            this.übernehmenToolStripMenuItem.Name = "übernehmenToolStripMenuItem";
            this.übernehmenToolStripMenuItem.Size = new Size(0x89, 0x16);
            this.übernehmenToolStripMenuItem.Text = "Zeit setzen";
            this.übernehmenToolStripMenuItem.Click += new EventHandler(this.übernehmenToolStripMenuItem_Click);
            this.startenToolStripMenuItem.Name = "startenToolStripMenuItem";
            this.startenToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.startenToolStripMenuItem.Size = new Size(0x89, 0x16);
            this.startenToolStripMenuItem.Text = "Starten";
            this.startenToolStripMenuItem.Click += new EventHandler(this.startenToolStripMenuItem_Click);
            this.überToolStripMenuItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.überToolStripMenuItem.ForeColor = Color.DarkBlue;
            this.überToolStripMenuItem.Name = "überToolStripMenuItem";
            this.überToolStripMenuItem.Size = new Size(0x2c, 0x18);
            this.überToolStripMenuItem.Text = "Über";
            this.überToolStripMenuItem.Click += new EventHandler(this.überToolStripMenuItem_Click);
            this.panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelMain.AutoScroll = true;
            this.panelMain.AutoScrollMargin = new Size(5, 5);
            this.panelMain.AutoScrollMinSize = new Size(200, 100);
            this.panelMain.BackColor = Color.DarkBlue;
            this.panelMain.Controls.Add(this.lTitlePf);
            this.panelMain.Controls.Add(this.lTitleVw);
            this.panelMain.Controls.Add(this.lVw);
            this.panelMain.Controls.Add(this.lPf);
            this.panelMain.Controls.Add(this.lDis);
            this.panelMain.Controls.Add(this.btnHideHist);
            this.panelMain.Controls.Add(this.lbTeam);
            this.panelMain.Controls.Add(this.listBox1);
            this.panelMain.Controls.Add(this.panelHist);
            this.panelMain.Controls.Add(this.lTime);
            this.panelMain.Controls.Add(this.panel1);
            this.panelMain.Controls.Add(this.label10);
            this.panelMain.Controls.Add(this.label9);
            this.panelMain.Controls.Add(this.label1);
            this.panelMain.Controls.Add(this.label2);
            this.panelMain.Controls.Add(this.lHund);
            this.panelMain.Controls.Add(this.lHf);
            this.panelMain.Controls.Add(this.lStNr);
            this.panelMain.Controls.Add(this.button2);
            this.panelMain.Controls.Add(this.button1);
            this.panelMain.Location = new Point(0, 0x18);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(0x38e, 0x16f);
            this.panelMain.TabIndex = 0x12;
            this.btnHideHist.BackColor = Color.DodgerBlue;
            this.btnHideHist.FlatStyle = FlatStyle.Popup;
            this.btnHideHist.Font = new Font("Russo One", 8.999999f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnHideHist.ForeColor = Color.PaleTurquoise;
            this.btnHideHist.Location = new Point(0xec, 3);
            this.btnHideHist.Name = "btnHideHist";
            this.btnHideHist.Size = new Size(0x1a, 0x17);
            this.btnHideHist.TabIndex = 0x1e;
            this.btnHideHist.Text = "<";
            this.btnHideHist.UseVisualStyleBackColor = false;
            this.btnHideHist.Click += new EventHandler(this.btnHideHist_Click);
            this.lbTeam.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lbTeam.BackColor = Color.DarkBlue;
            this.lbTeam.BorderStyle = BorderStyle.None;
            this.lbTeam.Font = new Font("Microsoft Sans Serif", 26.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lbTeam.ForeColor = Color.PaleTurquoise;
            this.lbTeam.FormattingEnabled = true;
            this.lbTeam.ItemHeight = 0x27;
            this.lbTeam.Location = new Point(290, -4);
            this.lbTeam.MinimumSize = new Size(570, 0x27);
            this.lbTeam.Name = "lbTeam";
            this.lbTeam.Size = new Size(0x25f, 0x27);
            this.lbTeam.TabIndex = 0x1d;
            this.lbTeam.MouseHover += new EventHandler(this.menuStrip_MouseLeave);
            this.listBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new Point(2, 0xb6);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(0x105, 160);
            this.listBox1.TabIndex = 0x10;
            this.listBox1.Visible = false;
            this.panelHist.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelHist.BackColor = Color.MidnightBlue;
            this.panelHist.Controls.Add(this.button3);
            this.panelHist.Controls.Add(this.lHistorie);
            this.panelHist.Controls.Add(this.dgvHistorie);
            this.panelHist.Location = new Point(3, 2);
            this.panelHist.Name = "panelHist";
            this.panelHist.Size = new Size(260, 0x188);
            this.panelHist.TabIndex = 0x1f;
            this.button3.Location = new Point(0xe1, 0x9c);
            this.button3.Name = "button3";
            this.button3.Size = new Size(0x24, 0x19);
            this.button3.TabIndex = 0x20;
            this.button3.Text = "CLR";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            this.lHistorie.AutoSize = true;
            this.lHistorie.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lHistorie.ForeColor = Color.Aquamarine;
            this.lHistorie.Location = new Point(-1, 0x17);
            this.lHistorie.Name = "lHistorie";
            this.lHistorie.Size = new Size(0xae, 0x19);
            this.lHistorie.TabIndex = 0x1d;
            this.lHistorie.Text = "Laufzeithistorie";
            this.dgvHistorie.AllowUserToAddRows = false;
            this.dgvHistorie.AllowUserToDeleteRows = false;
            this.dgvHistorie.AllowUserToResizeColumns = false;
            this.dgvHistorie.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.MidnightBlue;
            alternatingRowsStyle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            alternatingRowsStyle.ForeColor = Color.Aquamarine;
            alternatingRowsStyle.SelectionBackColor = Color.MidnightBlue;
            alternatingRowsStyle.SelectionForeColor = Color.Aquamarine;
            this.dgvHistorie.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.dgvHistorie.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.dgvHistorie.BackgroundColor = Color.MidnightBlue;
            this.dgvHistorie.BorderStyle = BorderStyle.None;
            this.dgvHistorie.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.dgvHistorie.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            columnHeadersStyle.BackColor = Color.MidnightBlue;
            columnHeadersStyle.Font = new Font("Arial", 11.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = Color.Aquamarine;
            columnHeadersStyle.Format = "N2";
            columnHeadersStyle.NullValue = "00.00";
            columnHeadersStyle.SelectionBackColor = Color.MidnightBlue;
            columnHeadersStyle.SelectionForeColor = Color.Aquamarine;
            columnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.dgvHistorie.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.dgvHistorie.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            DataGridViewColumn[] dataGridViewColumns = new DataGridViewColumn[] { this.cStartnr, this.cLz, this.cPf, this.cVw, this.cDis, this.cGesamt };
            this.dgvHistorie.Columns.AddRange(dataGridViewColumns);
            defaultStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultStyle.BackColor = Color.MidnightBlue;
            defaultStyle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            defaultStyle.ForeColor = Color.Aquamarine;
            defaultStyle.SelectionBackColor = Color.MidnightBlue;
            defaultStyle.SelectionForeColor = Color.Aquamarine;
            defaultStyle.WrapMode = DataGridViewTriState.False;
            this.dgvHistorie.DefaultCellStyle = defaultStyle;
            this.dgvHistorie.EnableHeadersVisualStyles = false;
            this.dgvHistorie.Location = new Point(5, 0x33);
            this.dgvHistorie.MultiSelect = false;
            this.dgvHistorie.Name = "dgvHistorie";
            this.dgvHistorie.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            rowHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = Color.MidnightBlue;
            rowHeadersStyle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            rowHeadersStyle.ForeColor = Color.Aquamarine;
            rowHeadersStyle.SelectionBackColor = Color.MidnightBlue;
            rowHeadersStyle.SelectionForeColor = Color.Aquamarine;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            this.dgvHistorie.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.dgvHistorie.RowHeadersVisible = false;
            this.dgvHistorie.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            rowsStyle.BackColor = Color.MidnightBlue;
            rowsStyle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            rowsStyle.ForeColor = Color.Aquamarine;
            rowsStyle.SelectionBackColor = Color.MidnightBlue;
            rowsStyle.SelectionForeColor = Color.Aquamarine;
            this.dgvHistorie.RowsDefaultCellStyle = rowsStyle;
            this.dgvHistorie.RowTemplate.DefaultCellStyle.BackColor = Color.MidnightBlue;
            this.dgvHistorie.RowTemplate.DefaultCellStyle.Font = new Font("Arial", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.dgvHistorie.RowTemplate.DefaultCellStyle.ForeColor = Color.Aquamarine;
            this.dgvHistorie.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.MidnightBlue;
            this.dgvHistorie.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Aquamarine;
            this.dgvHistorie.ScrollBars = ScrollBars.None;
            this.dgvHistorie.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvHistorie.Size = new Size(0xff, 0x155);
            this.dgvHistorie.TabIndex = 30;
            this.cStartnr.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            startnrStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            startnrStyle.BackColor = Color.DarkBlue;
            startnrStyle.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            startnrStyle.ForeColor = Color.Aquamarine;
            startnrStyle.SelectionBackColor = Color.DarkBlue;
            startnrStyle.SelectionForeColor = Color.Aquamarine;
            this.cStartnr.DefaultCellStyle = startnrStyle;
            this.cStartnr.FillWeight = 75f;
            this.cStartnr.HeaderText = "Start-Nr.";
            this.cStartnr.MinimumWidth = 0x4b;
            this.cStartnr.Name = "cStartnr";
            this.cStartnr.Resizable = DataGridViewTriState.False;
            this.cStartnr.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cStartnr.Width = 0x4b;
            this.cLz.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            lzStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            lzStyle.BackColor = Color.DarkBlue;
            lzStyle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lzStyle.ForeColor = Color.Aquamarine;
            lzStyle.Format = "N2";
            lzStyle.NullValue = "00.00";
            lzStyle.SelectionBackColor = Color.DarkBlue;
            lzStyle.SelectionForeColor = Color.Aquamarine;
            lzStyle.WrapMode = DataGridViewTriState.False;
            this.cLz.DefaultCellStyle = lzStyle;
            this.cLz.FillWeight = 50f;
            this.cLz.HeaderText = "Zeit";
            this.cLz.MinimumWidth = 50;
            this.cLz.Name = "cLz";
            this.cLz.Resizable = DataGridViewTriState.False;
            this.cLz.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cLz.Width = 50;
            pfStyle.Alignment = DataGridViewContentAlignment.TopRight;
            pfStyle.BackColor = Color.DarkBlue;
            pfStyle.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            pfStyle.ForeColor = Color.Aquamarine;
            pfStyle.Format = "N0";
            pfStyle.NullValue = "0";
            pfStyle.SelectionBackColor = Color.DarkBlue;
            pfStyle.SelectionForeColor = Color.Aquamarine;
            pfStyle.WrapMode = DataGridViewTriState.False;
            this.cPf.DefaultCellStyle = pfStyle;
            this.cPf.FillWeight = 40f;
            this.cPf.HeaderText = "Pf";
            this.cPf.MinimumWidth = 40;
            this.cPf.Name = "cPf";
            this.cPf.Resizable = DataGridViewTriState.False;
            this.cPf.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cPf.Width = 40;
            vwStyle.Alignment = DataGridViewContentAlignment.TopRight;
            vwStyle.BackColor = Color.DarkBlue;
            vwStyle.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            vwStyle.ForeColor = Color.Aquamarine;
            vwStyle.Format = "N0";
            vwStyle.NullValue = "0";
            vwStyle.SelectionBackColor = Color.DarkBlue;
            vwStyle.SelectionForeColor = Color.Aquamarine;
            vwStyle.WrapMode = DataGridViewTriState.False;
            this.cVw.DefaultCellStyle = vwStyle;
            this.cVw.FillWeight = 40f;
            this.cVw.HeaderText = "Vw";
            this.cVw.MinimumWidth = 40;
            this.cVw.Name = "cVw";
            this.cVw.Resizable = DataGridViewTriState.False;
            this.cVw.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cVw.Width = 40;
            disStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            disStyle.BackColor = Color.DarkBlue;
            disStyle.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            disStyle.ForeColor = Color.Aquamarine;
            disStyle.NullValue = null;
            disStyle.SelectionBackColor = Color.DarkBlue;
            disStyle.SelectionForeColor = Color.Aquamarine;
            disStyle.WrapMode = DataGridViewTriState.False;
            this.cDis.DefaultCellStyle = disStyle;
            this.cDis.FillWeight = 50f;
            this.cDis.HeaderText = "Dis";
            this.cDis.MinimumWidth = 50;
            this.cDis.Name = "cDis";
            this.cDis.Resizable = DataGridViewTriState.False;
            this.cDis.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cDis.Width = 50;
            this.cGesamt.HeaderText = "Gesamt";
            this.cGesamt.Name = "cGesamt";
            this.cGesamt.Visible = false;
            this.lTime.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lTime.BackColor = Color.DarkBlue;
            this.lTime.Font = new Font("Microsoft Sans Serif", 170f);
            this.lTime.ForeColor = Color.PaleTurquoise;
            this.lTime.Location = new Point(3, 0x34);
            this.lTime.Margin = new Padding(0);
            this.lTime.Name = "lTime";
            this.lTime.Size = new Size(0x3bc, 0x107);
            this.lTime.TabIndex = 0x15;
            this.lTime.Text = "0:00";
            this.lTime.TextAlign = ContentAlignment.MiddleRight;
            this.lTime.MouseHover += new EventHandler(this.menuStrip_MouseLeave);
            this.panel1.Anchor = AnchorStyles.None;
            this.panel1.BackColor = Color.White;
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.lVersion);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Location = new Point(0x107, 0x38);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x1cf, 0xf1);
            this.panel1.TabIndex = 0x27;
            this.panel1.Visible = false;
            this.label8.Location = new Point(0x48, 0xa4);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x146, 0x22);
            this.label8.TabIndex = 5;
            this.label8.Text = "Kostenloses Zusatztool zu den SelraLor Zeitmessanlagen von Muster-Messtechnik, Max Mustermann.";
            this.button4.Location = new Point(440, 0);
            this.button4.Name = "button4";
            this.button4.Size = new Size(0x17, 0x17);
            this.button4.TabIndex = 4;
            this.button4.Text = "X";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            this.lVersion.AutoSize = true;
            this.lVersion.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lVersion.Location = new Point(0x103, 0x2a);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new Size(0x31, 0x18);
            this.lVersion.TabIndex = 3;
            this.lVersion.Text = "0.37";
            this.label6.Location = new Point(0x48, 0x73);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x146, 0x31);
            this.label6.TabIndex = 2;
            this.label6.Text = "Zusammen mit TT-Agility werden auch Startnummer, Name des Hundeführers  und Hundes angezeigt. Ebenso werden Parcours- fehler, Verweigerungen angezeigt und in einer Historie gespeichert.";
            this.label5.Location = new Point(0x48, 0x4e);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x146, 0x22);
            this.label5.TabIndex = 1;
            this.label5.Text = "Zweitanzeige der Laufzeiten und des Parcoursbegehungs Countdowns.";
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label4.Location = new Point(0x77, 0x2a);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x8e, 0x18);
            this.label4.TabIndex = 0;
            this.label4.Text = "TT-Display   V";
            this.lTitlePf.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lTitlePf.AutoSize = true;
            this.lTitlePf.Font = new Font("Microsoft Sans Serif", 27f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lTitlePf.ForeColor = Color.Aquamarine;
            this.lTitlePf.Location = new Point(0x197, 0x14b);
            this.lTitlePf.Name = "lTitlePf";
            this.lTitlePf.Size = new Size(0x40, 40);
            this.lTitlePf.TabIndex = 0x22;
            this.lTitlePf.Text = "Pf:";
            this.lTitlePf.Visible = false;
            this.lTitleVw.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lTitleVw.AutoSize = true;
            this.lTitleVw.Font = new Font("Microsoft Sans Serif", 27f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lTitleVw.ForeColor = Color.Aquamarine;
            this.lTitleVw.Location = new Point(0x260, 0x14b);
            this.lTitleVw.Name = "lTitleVw";
            this.lTitleVw.Size = new Size(80, 40);
            this.lTitleVw.TabIndex = 0x24;
            this.lTitleVw.Text = "Vw:";
            this.lTitleVw.Visible = false;
            this.lVw.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lVw.AutoSize = true;
            this.lVw.Font = new Font("Microsoft Sans Serif", 27f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lVw.ForeColor = Color.Aquamarine;
            this.lVw.Location = new Point(0x2b6, 0x14c);
            this.lVw.Name = "lVw";
            this.lVw.Size = new Size(0x26, 40);
            this.lVw.TabIndex = 0x25;
            this.lVw.Text = "0";
            this.lVw.Visible = false;
            this.lPf.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lPf.AutoSize = true;
            this.lPf.Font = new Font("Microsoft Sans Serif", 27f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lPf.ForeColor = Color.Aquamarine;
            this.lPf.Location = new Point(0x1d8, 0x14c);
            this.lPf.Name = "lPf";
            this.lPf.Size = new Size(0x26, 40);
            this.lPf.TabIndex = 0x23;
            this.lPf.Text = "0";
            this.lPf.Visible = false;
            this.lDis.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lDis.AutoSize = true;
            this.lDis.Font = new Font("Microsoft Sans Serif", 27f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lDis.ForeColor = Color.Red;
            this.lDis.Location = new Point(0x2ed, 0x14b);
            this.lDis.Name = "lDis";
            this.lDis.Size = new Size(0x48, 40);
            this.lDis.TabIndex = 0x26;
            this.lDis.Text = "Dis";
            this.lDis.Visible = false;
            this.label10.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label10.ForeColor = Color.Aquamarine;
            this.label10.Location = new Point(12, 0x107);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x4a, 0x19);
            this.label10.TabIndex = 12;
            this.label10.Text = "Hund:";
            this.label10.Visible = false;
            this.label9.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Microsoft Sans Serif", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label9.ForeColor = Color.Aquamarine;
            this.label9.Location = new Point(11, 0xee);
            this.label9.Name = "label9";
            this.label9.Size = new Size(0x95, 0x19);
            this.label9.TabIndex = 11;
            this.label9.Text = "Hundeführer:";
            this.label9.Visible = false;
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label1.ForeColor = Color.Aquamarine;
            this.label1.Location = new Point(12, 0xd6);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x56, 0x18);
            this.label1.TabIndex = 3;
            this.label1.Text = "Start-Nr:";
            this.label1.Visible = false;
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.Aquamarine;
            this.label2.Location = new Point(0x21b, 0x4a);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0, 0x18);
            this.label2.TabIndex = 0x10;
            this.lHund.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lHund.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lHund.ForeColor = Color.Aquamarine;
            this.lHund.Location = new Point(0x5d, 0x108);
            this.lHund.Name = "lHund";
            this.lHund.Size = new Size(0x2b, 0x18);
            this.lHund.TabIndex = 14;
            this.lHund.Text = "---";
            this.lHund.Visible = false;
            this.lHf.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lHf.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lHf.ForeColor = Color.Aquamarine;
            this.lHf.Location = new Point(0xa6, 0xef);
            this.lHf.Name = "lHf";
            this.lHf.Size = new Size(0x21, 0x18);
            this.lHf.TabIndex = 13;
            this.lHf.Text = "---";
            this.lHf.Visible = false;
            this.lStNr.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lStNr.Font = new Font("Microsoft Sans Serif", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lStNr.ForeColor = Color.Aquamarine;
            this.lStNr.Location = new Point(0x5d, 0xd6);
            this.lStNr.Name = "lStNr";
            this.lStNr.Size = new Size(0x38, 0x18);
            this.lStNr.TabIndex = 4;
            this.lStNr.Text = "---";
            this.lStNr.TextAlign = ContentAlignment.TopRight;
            this.lStNr.Visible = false;
            this.button2.Location = new Point(0x2d4, 0x38);
            this.button2.Name = "button2";
            this.button2.Size = new Size(0x4b, 0x17);
            this.button2.TabIndex = 2;
            this.button2.Text = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            this.button1.Location = new Point(0x2d4, 0x1b);
            this.button1.Name = "button1";
            this.button1.Size = new Size(0x4b, 0x17);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.timer.Enabled = true;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.serPort.BaudRate = 0xe100;
            this.serPort.PortName = "COM7";
            this.serPort.DataReceived += new SerialDataReceivedEventHandler(this.serPort_DataReceived);
            this.timer1.Enabled = true;
            this.timer1.Interval = 0x3e8;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.btnEnd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEnd.BackColor = Color.Firebrick;
            this.btnEnd.FlatStyle = FlatStyle.System;
            this.btnEnd.Font = new Font("Russo One", 8.999999f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnEnd.ForeColor = Color.PaleTurquoise;
            this.btnEnd.Location = new Point(0x36d, 4);
            this.btnEnd.Name = "btnEnd";
            this.btnEnd.Size = new Size(30, 0x12);
            this.btnEnd.TabIndex = 0x1f;
            this.btnEnd.Text = "X";
            this.btnEnd.UseVisualStyleBackColor = false;
            this.btnEnd.Visible = false;
            this.btnEnd.Click += new EventHandler(this.btnMinimize_Click);
            this.btnEnd.MouseHover += new EventHandler(this.menuStrip_MouseHover);
            this.btnMaximize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMaximize.BackColor = Color.Firebrick;
            this.btnMaximize.FlatStyle = FlatStyle.System;
            this.btnMaximize.Font = new Font("Russo One", 8.999999f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnMaximize.ForeColor = Color.PaleTurquoise;
            this.btnMaximize.Location = new Point(0x354, 4);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.Size = new Size(30, 0x12);
            this.btnMaximize.TabIndex = 40;
            this.btnMaximize.Text = "o";
            this.btnMaximize.UseVisualStyleBackColor = false;
            this.btnMaximize.Visible = false;
            this.btnMaximize.Click += new EventHandler(this.btnMinimize_Click);
            this.btnMaximize.MouseHover += new EventHandler(this.menuStrip_MouseHover);
            this.btnMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMinimize.BackColor = Color.Firebrick;
            this.btnMinimize.FlatStyle = FlatStyle.System;
            this.btnMinimize.Font = new Font("Russo One", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnMinimize.ForeColor = Color.PaleTurquoise;
            this.btnMinimize.Location = new Point(0x32b, 4);
            this.btnMinimize.Name = "btnMinimize";
            this.btnMinimize.Size = new Size(30, 0x12);
            this.btnMinimize.TabIndex = 0x29;
            this.btnMinimize.Text = "-";
            this.btnMinimize.UseVisualStyleBackColor = false;
            this.btnMinimize.Visible = false;
            this.btnMinimize.Click += new EventHandler(this.btnMinimize_Click);
            this.btnMinimize.MouseHover += new EventHandler(this.menuStrip_MouseHover);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x389, 0x1a6);
            this.Controls.Add(this.btnMinimize);
            this.Controls.Add(this.btnMaximize);
            this.Controls.Add(this.btnEnd);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.statusbar);
            this.Controls.Add(this.menuStrip);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(0x389, 0x1a6);
            this.Name = "Display";
            this.Text = "Display";
            base.WindowState = FormWindowState.Maximized;
            this.FormClosed += new FormClosedEventHandler(this.Display_FormClosed);
            this.Shown += new EventHandler(this.Display_Shown);
            base.KeyUp += new KeyEventHandler(this.Display_KeyUp);
            base.Resize += new EventHandler(this.Display_Resize);
            this.statusbar.ResumeLayout(false);
            this.statusbar.PerformLayout();
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.panelHist.ResumeLayout(false);
            this.panelHist.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) this.dgvHistorie).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Makes the menu text visible and shows the window buttons while the mouse is over the
        /// menu or over those buttons.
        /// </summary>
        private void menuStrip_MouseHover(object sender, EventArgs e)
        {
            this.konfigurationToolStripMenuItem.ForeColor = Color.AntiqueWhite;
            this.überToolStripMenuItem.ForeColor = Color.AntiqueWhite;
            this.tsmiComport.ForeColor = Color.AntiqueWhite;
            this.countDownMenuItem.ForeColor = Color.AntiqueWhite;
            this.btnMaximize.Visible = true;
            this.btnMinimize.Visible = true;
            this.btnEnd.Visible = true;
        }

        /// <summary>
        /// Hides the menu text again. The window buttons stay visible when leaving the menu strip
        /// itself, so they can still be reached; hovering the clock or the team line, which are
        /// also wired to this handler, hides them.
        /// </summary>
        private void menuStrip_MouseLeave(object sender, EventArgs e)
        {
            this.konfigurationToolStripMenuItem.ForeColor = Color.DarkBlue;
            this.überToolStripMenuItem.ForeColor = Color.DarkBlue;
            this.tsmiComport.ForeColor = Color.DarkBlue;
            this.countDownMenuItem.ForeColor = Color.DarkBlue;
            if (!sender.Equals(this.menuStrip))
            {
                this.btnMaximize.Visible = false;
                this.btnMinimize.Visible = false;
                this.btnEnd.Visible = false;
            }
        }

        private void schnittstelleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ToolStripItem.ToString returns the item text, for example "COM 12"; the parent
            // item's own text does not start with COM and is ignored.
            string s = sender.ToString();
            string portName = this.serPort.PortName;
            if (s.StartsWith(@"COM"))
            {
                s = s.Replace(" ", "");
                // The old port must be closed before PortName can change.
                this.serPort.Close();
                try
                {
                    this.serPort.PortName = s;
                    this.serPort.Open();
                }
                catch (Exception exception)
                {
                    // On failure the error is shown and the previous port is reopened; if that
                    // also fails the error is swallowed and the port stays closed.
                    MessageBox.Show(exception.ToString());
                    this.serPort.PortName = portName;
                    try
                    {
                        this.serPort.Open();
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread. It gathers a chunk of text, splits it into
        /// frames, and reacts to each frame by its source, destination and command fields, sending
        /// UI work to the form thread with Invoke.
        /// </summary>
        private void serPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Every update guarded by "InvokeRequired == invokeExpected" runs only off the UI
            // thread; when this method runs on the UI thread, those updates are skipped unless the
            // branch has its own else.
            bool invokeExpected = true;
            // rxBuf is static and replaced on every event, so text left from an earlier call is
            // not carried over.
            rxBuf = "";
            rxBuf = this.serPort.ReadExisting();
            // Without a carriage return in the first read, it keeps reading until a carriage
            // return or "+++" appears; an empty first read skips the loop.
            if (rxBuf.IndexOf("\r") == -1)
            {
                while ((rxBuf.IndexOf("+++") == -1) && (!rxBuf.Equals("")))
                {
                    rxBuf = rxBuf + this.serPort.ReadExisting();
                    if (rxBuf.IndexOf("\r") != -1)
                    {
                        break;
                    }
                }
            }
            // Continues only if at least one well-formed frame is present: two-digit source,
            // destination and command, then an 8-character value.
            if (Regex.IsMatch(rxBuf, @"(<\d\d \d\d \d\d .{8}[^>]*>)+.*$"))
            {
                char[] separator = new char[] { '>' };
                // Splitting on '>' leaves whatever follows the last '>' as the final piece, which
                // the loop bound drops. "<20 80 20 00000012>\r" yields one frame.
                string[] messages = rxBuf.Split(separator);
                for (int i = 0; i < (messages.Length - 1); i++)
                {
                    // Trim removes line breaks and spaces around the frame; the '>' removed by
                    // Split is put back so the full-frame regex can match.
                    string message = messages[i].Trim() + @">";
                    if (Regex.IsMatch(message, @"^<\d\d \d\d \d\d .{8}[^>]*>$"))
                    {
                        // Copies each frame into the debug list, which setObjectText fills only
                        // while that list is visible.
                        if (this.InvokeRequired == invokeExpected)
                        {
                            this.Invoke(new setObjectTextEventHandler(this.setObjectText), new object[] { this.listBox1, "newRxBuf_" + (i + 1) + @"/" + (messages.Length - 1) + ": " + message });
                        }
                        else
                        {
                            this.listBox1.Items.Add("newRxBuf_" + (i + 1) + @"/" + (messages.Length - 1) + ": " + message);
                        }
                        // Fixed offsets: '<' at 0, source at 1-2, destination at 4-5, command at
                        // 7-8, value at 10-17, payload from index 19.
                        int source = Convert.ToInt32(message.Substring(1, 2));
                        int destination = Convert.ToInt32(message.Substring(4, 2));
                        int command = Convert.ToInt32(message.Substring(7, 2));
                        string value = message.Substring(10, 8);
                        string payload;
                        // "<20 80 21 00000000 Name>" has length 24, so the payload is "Name>", and
                        // the closing '>' is removed below.
                        if (message.Length > 0x12)
                        {
                            payload = message.Substring(0x13);
                        }
                        else
                        {
                            payload = "";
                        }
                        if (payload.EndsWith(">"))
                        {
                            payload = payload.Substring(0, payload.Length - 1);
                        }
                        // Frames from source 20 addressed to 80 or 99 carry starter data and run
                        // results; all other sources are handled by command alone in the else
                        // branch.
                        if ((source == 20) && ((destination == 80) || (destination == 0x63)))
                        {
                            // Command 20 sets a new starter. lStNr is written first, which shows
                            // the Pf/Vw/Dis labels for a nonzero number; writing "0" to lDis then
                            // hides the Dis label again.
                            if (command == 20)
                            {
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    // Value "00000012" gives start number 12.
                                    startNr = Convert.ToInt16(value);
                                    setObjectTextEventHandler handler = new setObjectTextEventHandler(this.setObjectText);
                                    this.Invoke(handler, new object[] { this.lStNr, string.Format("{0}", startNr) });
                                    this.Invoke(handler, new object[] { this.lPf, "0" });
                                    this.Invoke(handler, new object[] { this.lVw, "0" });
                                    this.Invoke(handler, new object[] { this.lDis, "0" });
                                    pf = 0;
                                    vw = 0;
                                }
                            }
                            else if (command == 0x15)
                            {
                                // Command 21 carries the handler name in the payload;
                                // setObjectText URL-decodes it.
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setObjectTextEventHandler(this.setObjectText), new object[] { this.lHf, payload });
                                }
                            }
                            else if (command == 0x16)
                            {
                                // Command 22 carries the dog's name. The team line is built only
                                // when start number, handler and dog all differ from "---"; Invoke
                                // returns after the label is set, so the texts read here are
                                // current.
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    setObjectTextEventHandler handler = new setObjectTextEventHandler(this.setObjectText);
                                    this.Invoke(handler, new object[] { this.lHund, payload });
                                    if ((!this.lStNr.Text.Equals("---") && !this.lHf.Text.Equals("---")) && !this.lHund.Text.Equals("---"))
                                    {
                                        this.Invoke(handler, new object[] { this.lbTeam, this.lStNr.Text + "   " + this.lHf.Text + " / " + this.lHund.Text });
                                    }
                                }
                                // A new team clears any earlier disqualification, so button2_Click
                                // no longer records zero-time runs.
                                dis = 0;
                            }
                            else if (command == 0x17)
                            {
                                // Commands 23 and 24 set the fault and refusal counts that
                                // button2_Click turns into a total.
                                pf = Convert.ToInt16(value);
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setObjectTextEventHandler(this.setObjectText), new object[] { this.lPf, string.Format("{0}", pf) });
                                }
                            }
                            else if (command == 0x18)
                            {
                                vw = Convert.ToInt16(value);
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setObjectTextEventHandler(this.setObjectText), new object[] { this.lVw, string.Format("{0}", Convert.ToInt16(value)) });
                                }
                            }
                            else if (command == 0x19)
                            {
                                // Command 25: a value of 1 makes setObjectText stop and zero the
                                // clock and show Dis. button2_Click then records the run, and
                                // because dis is nonzero it does so even at "0.00".
                                dis = Convert.ToInt16(value);
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setObjectTextEventHandler(this.setObjectText), new object[] { this.lDis, string.Format("{0}", Convert.ToInt16(value)) });
                                    this.Invoke(new button_ClickEventHandler(this.button2_Click), new object[] { this.button2, null });
                                }
                            }
                            else if (command == 4)
                            {
                                // Command 4 starts the run clock; timer_Tick draws it only while
                                // countdown is false.
                                startTime = DateTime.Now;
                                running = true;
                                this.timer.Start();
                            }
                            else if ((command == 5) || (command == 6))
                            {
                                // Commands 5 and 6 stop the run with a final time in hundredths:
                                // 12345 gives sec 123 and msec 45, then min 2 and sec 3, displayed
                                // as "123.45".
                                running = false;
                                msec = Convert.ToInt32(value);
                                sec = Convert.ToInt32(msec / 100);
                                int carry = sec * 100;
                                msec -= carry;
                                min = sec / 60;
                                carry = min * 60;
                                sec -= carry;
                                this.showTime();
                                // Waits two seconds on the port thread before the result goes into
                                // the history, so further incoming data is handled only after the
                                // pause.
                                Thread.Sleep(0x7d0);
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new button_ClickEventHandler(this.button2_Click), new object[] { this.button2, null });
                                }
                            }
                        }
                        else if (command == 4)
                        {
                            // From other sources, only source 0 can start the run clock.
                            if (source == 0)
                            {
                                startTime = DateTime.Now;
                                this.timer.Start();
                                running = true;
                            }
                        }
                        else
                        {
                            // Same final-time handling as above for source 0, but without writing
                            // a history row.
                            if (((command == 5) || (command == 6)) && (source == 0))
                            {
                                running = false;
                                msec = Convert.ToInt32(value);
                                sec = Convert.ToInt32(msec / 100);
                                int carry = sec * 100;
                                msec -= carry;
                                min = sec / 60;
                                carry = min * 60;
                                sec -= carry;
                                this.showTime();
                            }
                            // Command 3 from source 0 records the current clock in the history
                            // unless a disqualification is pending.
                            if (command == 3)
                            {
                                if ((source == 0) && (dis == 0))
                                {
                                    if (this.InvokeRequired == invokeExpected)
                                    {
                                        this.Invoke(new button_ClickEventHandler(this.button2_Click), new object[] { this.button2, null });
                                    }
                                    dis = 0;
                                }
                            }
                            else if (command == 50)
                            {
                                // Command 50 presets the countdown in seconds: 125 gives 2 minutes
                                // and 5 seconds, shown as "2:05". Loading it through
                                // übernehmenToolStripMenuItem_Click also stops a countdown that is
                                // running.
                                int seconds = Convert.ToInt16(value);
                                int minutes = Math.Abs((int) (seconds / 60));
                                seconds -= minutes * 60;
                                string secondsText;
                                if (seconds < 10)
                                {
                                    secondsText = "0" + seconds;
                                }
                                else
                                {
                                    secondsText = "" + seconds;
                                }
                                this.setCountdownText(minutes + @":" + secondsText);
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setCountdownEventHandler(this.übernehmenToolStripMenuItem_Click), new object[] { this.übernehmenToolStripMenuItem, null });
                                }
                                else
                                {
                                    this.übernehmenToolStripMenuItem_Click(this.übernehmenToolStripMenuItem, null);
                                }
                            }
                            else if (command == 0x33)
                            {
                                // Command 51 presets like command 50 when the value is positive,
                                // then loads and starts the countdown.
                                int seconds = Convert.ToInt16(value);
                                if (seconds > 0)
                                {
                                    int minutes = Math.Abs((int) (seconds / 60));
                                    seconds -= minutes * 60;
                                    string secondsText;
                                    if (seconds < 10)
                                    {
                                        secondsText = "0" + seconds;
                                    }
                                    else
                                    {
                                        secondsText = "" + seconds;
                                    }
                                    this.setCountdownText(minutes + @":" + secondsText);
                                }
                                else
                                {
                                    // With no positive value, the current box text is kept unless
                                    // it is empty or "0:00", in which case "7:00" is used.
                                    this.Invoke(new MethodInvoker(delegate {
                                        if (((ToolStripControlHost) this.tbCountDown).Text.Equals("0:00") || ((ToolStripControlHost) this.tbCountDown).Text.Equals(""))
                                        {
                                            ((ToolStripControlHost) this.tbCountDown).Text = "7:00";
                                        }
                                    }));
                                }
                                if (this.InvokeRequired == invokeExpected)
                                {
                                    this.Invoke(new setCountdownEventHandler(this.übernehmenToolStripMenuItem_Click), new object[] { this.übernehmenToolStripMenuItem, null });
                                    this.Invoke(new startCountdownEventHandler(this.startenToolStripMenuItem_Click), new object[] { this.übernehmenToolStripMenuItem, null });
                                }
                                else
                                {
                                    this.übernehmenToolStripMenuItem_Click(this.übernehmenToolStripMenuItem, null);
                                    this.startenToolStripMenuItem_Click(this.startenToolStripMenuItem, null);
                                }
                            }
                            else
                            {
                                // Commands 52 and 53 stop both the countdown and the run clock;
                                // command 53, or command 52 with a positive value, then calls
                                // setWkMode to restore the result layout.
                                if ((command == 0x34) || (command == 0x35))
                                {
                                    running = false;
                                    countdown = false;
                                    this.timer1.Stop();
                                    if ((Convert.ToInt16(value) > 0) || (command == 0x35))
                                    {
                                        if (this.InvokeRequired == invokeExpected)
                                        {
                                            this.Invoke(new setWkModeEventhandler(this.setWkMode));
                                        }
                                    }
                                }
                                // Command 54 resyncs a running countdown. The stored value is one
                                // higher because showCountdown decrements before drawing, so a
                                // value of 90 shows "1:30" on the next tick.
                                if ((command == 0x36) && countdown)
                                {
                                    timeleft = Convert.ToInt16(value) + 1;
                                    msec = 0;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the result layout after a countdown. The history panel returns only if its
        /// toggle button is still at the shown position (X above 10); the team line is emptied and
        /// the clock reads "0:00".
        /// </summary>
        private void setWkMode()
        {
            if (this.btnHideHist.Location.X > 10)
            {
                this.panelHist.Visible = true;
            }
            else
            {
                this.panelHist.Visible = false;
            }
            this.btnHideHist.Visible = true;
            this.lbTeam.Items.Clear();
            this.lbTeam.Items.Insert(0, "");
            this.lTime.ForeColor = Color.Aquamarine;
            this.lTime.Text = "0:00";
        }

        /// <summary>
        /// Thread-safe writer for the countdown box: off the UI thread it calls itself again
        /// through Invoke.
        /// </summary>
        private void setCountdownText(string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { this.setCountdownText(text); }));
            }
            else
            {
                ((ToolStripControlHost) this.tbCountDown).Text = text;
            }
        }

        /// <summary>
        /// UI-thread dispatcher keyed by the target control. The debug list gets lines only while
        /// visible, the team list keeps a single item, lDis and lStNr also toggle visibility, and
        /// every other label gets the URL-decoded text.
        /// </summary>
        private void setObjectText(object target, string text)
        {
            if (target.Equals(this.listBox1))
            {
                if (this.listBox1.Visible)
                {
                    this.listBox1.Items.Add(text);
                }
            }
            else if (!target.Equals(this.lbTeam))
            {
                Label label = (Label) target;
                if (label.Equals(this.lDis))
                {
                    // Non-numeric text makes Convert throw. A value of 1 stops the run and shows
                    // "0.00" with the Dis label, while any other number hides the label.
                    if (Convert.ToInt16(text) == 1)
                    {
                        running = false;
                        msec = 0;
                        sec = 0;
                        min = 0;
                        this.showTime();
                        this.lDis.Visible = true;
                    }
                    else
                    {
                        this.lDis.Visible = false;
                    }
                }
                else
                {
                    if (target.Equals(this.lStNr))
                    {
                        // Start number "0" hides the Pf/Vw/Dis labels; any other value shows them.
                        this.lTitlePf.Visible = !text.Equals("0") ? true : false;
                        this.lPf.Visible = !text.Equals("0") ? true : false;
                        this.lTitleVw.Visible = !text.Equals("0") ? true : false;
                        this.lTitleVw.Visible = !text.Equals("0") ? true : false;
                        this.lVw.Visible = !text.Equals("0") ? true : false;
                        this.lDis.Visible = !text.Equals("0") ? true : false;
                    }
                    // URL decoding turns "A+B" into "A B" and %xx escapes into their characters.
                    label.Text = HttpUtility.UrlDecode(text);
                }
            }
            else
            {
                this.lbTeam.Items.Clear();
                this.lbTeam.Items.Insert(0, text);
            }
        }

        /// <summary>
        /// Counts the countdown down by one second per call; timer1 calls it once per 1000 ms tick,
        /// so the display follows tick count and not startTime. min and sec are recomputed from
        /// timeleft and replace the values set in timer1_Tick.
        /// </summary>
        private void showCountdown()
        {
            if (this.InvokeRequired == true)
            {
                showTimeEventHandler method = new showTimeEventHandler(this.showCountdown);
                this.Invoke(method);
            }
            else
            {
                timeleft--;
                min = Math.Abs((int) (timeleft / 60));
                int minuteSeconds = min * 60;
                sec = timeleft - minuteSeconds;
                // The last 60 seconds are shown in red: timeleft 61 becomes 60 and shows a red
                // "1:00".
                if ((timeleft > 0) && (timeleft < 0x3d))
                {
                    this.lTime.ForeColor = Color.Red;
                }
                else
                {
                    this.lTime.ForeColor = Color.Aquamarine;
                }
                this.lTime.Text = string.Format("{0}:{1:D2}", new object[] { min, sec });
                // Reaching zero stops the countdown and clears the heading; the clock is left at
                // "0:00".
                if (timeleft == 0)
                {
                    running = false;
                    countdown = false;
                    this.timer1.Stop();
                    this.lbTeam.Items.Clear();
                }
            }
        }

        /// <summary>
        /// Draws the run clock as total seconds and hundredths: min 2, sec 3, msec 45 give
        /// "123.45". Off the UI thread it calls itself again through Invoke.
        /// </summary>
        private void showTime()
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke((showTimeEventHandler) delegate {
                    this.showTime();
                });
            }
            else
            {
                int totalSeconds = (min * 60) + sec;
                this.lTime.Text = string.Format("{0}.{1:D2}", totalSeconds, msec);
            }
        }

        /// <summary>
        /// Starts the countdown from the current timeleft, so übernehmenToolStripMenuItem_Click
        /// must load the box first; otherwise an older remainder is used.
        /// </summary>
        private void startenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.timer1.Start();
            countdown = true;
            running = true;
            startTime = DateTime.Now;
        }

        /// <summary>
        /// Runs only during a countdown; the elapsed seconds and minutes it computes are replaced
        /// in showCountdown, so only msec keeps its value from here.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            if (running && countdown)
            {
                TimeSpan span = new TimeSpan(now.Ticks - startTime.Ticks);
                TimeSpan elapsed = span;
                msec = elapsed.Milliseconds;
                msec /= 10;
                sec = elapsed.Seconds;
                min = elapsed.Minutes;
                this.showCountdown();
            }
        }

        /// <summary>
        /// Elapsed time since startTime in hundredths. 83.456 s gives msec 45, sec 23 and min 1,
        /// shown as "83.45". TimeSpan.Minutes is the minute part of the span, so hours are not
        /// counted.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            if (running && !countdown)
            {
                TimeSpan span = new TimeSpan(now.Ticks - startTime.Ticks);
                TimeSpan elapsed = span;
                msec = elapsed.Milliseconds;
                msec /= 10;
                sec = elapsed.Seconds;
                min = elapsed.Minutes;
                this.showTime();
            }
        }

        /// <summary>
        /// Stops any countdown and loads the box text into timeleft. "7:00" gives 420 seconds. It
        /// also switches to the countdown layout: history, toggle button and Pf/Vw labels are
        /// hidden, and the clock shows the text as typed. Text without the "m:ss" pattern changes
        /// nothing beyond stopping.
        /// </summary>
        private void übernehmenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            countdown = false;
            running = false;
            this.timer1.Stop();
            if (Regex.IsMatch(((ToolStripControlHost) this.tbCountDown).Text, @"\d+:\d{2}"))
            {
                cdMin = Convert.ToInt16(Regex.Replace(((ToolStripControlHost) this.tbCountDown).Text, "(\\d+):(\\d+)", "$1"));
                cdSec = Convert.ToInt16(Regex.Replace(((ToolStripControlHost) this.tbCountDown).Text, "(\\d+):(\\d+)", "$2"));
                int minuteSeconds = cdMin * 60;
                timeleft = cdSec + minuteSeconds;
                this.panelHist.Visible = false;
                this.btnHideHist.Visible = false;
                this.lTitlePf.Visible = false;
                this.lPf.Visible = false;
                this.lTitleVw.Visible = false;
                this.lVw.Visible = false;
                this.lbTeam.Items.Clear();
                this.lbTeam.Items.Insert(0, "Parcoursbegehung");
                this.lTime.Text = ((ToolStripControlHost) this.tbCountDown).Text;
            }
        }

        /// <summary>
        /// Shows the about panel with the version string.
        /// </summary>
        private void überToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.lVersion.Text = version;
            this.panel1.Visible = true;
        }

        /// <summary>
        /// Design font size of the clock. It is zero until the constructor reads it, and
        /// Display_Resize waits for that.
        /// </summary>
        public float baseFontSize;
        /// <summary>
        /// Countdown minutes, set by the key handler and by übernehmenToolStripMenuItem_Click.
        /// </summary>
        public static int cdMin = 0;
        public static int cdSec = 0;
        private IContainer components;
        /// <summary>
        /// Selects which timer draws: true for timer1's countdown, false for timer's run clock.
        /// </summary>
        public static bool countdown = false;
        private DataGridViewTextBoxColumn cStartnr;
        /// <summary>
        /// Nonzero after a disqualification frame. It lets button2_Click record zero-time runs and
        /// is cleared by command 22.
        /// </summary>
        public static int dis = 0;
        private Button btnEnd;
        private Button btnHideHist;
        private Button btnMaximize;
        private Button btnMinimize;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;
        private DataGridViewTextBoxColumn cDis;
        private DataGridViewTextBoxColumn cGesamt;
        private DataGridViewTextBoxColumn cLz;
        private DataGridViewTextBoxColumn cPf;
        private DataGridViewTextBoxColumn cVw;
        private Label label1;
        private Label label10;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label8;
        private Label label9;
        private ListBox lbTeam;
        /// <summary>
        /// Design font size of the team line; also the base size for the Pf, Vw and Dis labels when
        /// scaled.
        /// </summary>
        public float lbTeamFontSize;
        private Label lDis;
        private Label lHf;
        private Label lHistorie;
        private Label lHund;
        private Label lPf;
        private Label lStNr;
        private Label lTime;
        private Label lTitlePf;
        private Label lTitleVw;
        private Label lVersion;
        private Label lVw;
        private ListBox listBox1;
        /// <summary>
        /// Clock parts shared by both timers, showTime and the frame parser; msec holds hundredths.
        /// </summary>
        public static int min = 0;
        public static int msec = 0;
        private MenuStrip menuStrip;
        private ToolStripMenuItem tsmiComport;
        /// <summary>
        /// Fault and refusal counts of the current starter, reset by command 20.
        /// </summary>
        public static int pf = 0;
        public static int vw = 0;
        private ToolStripMenuItem countDownMenuItem;
        public static string version = "0.37";
        private ToolStripMenuItem startenToolStripMenuItem;
        private ToolStripMenuItem zeitvorgabeToolStripMenuItem;
        private ToolStripMenuItem übernehmenToolStripMenuItem;
        public int formWidth;
        public int formHeight;
        private ToolStripTextBox tbCountDown;
        /// <summary>
        /// Countdown seconds remaining; showCountdown decrements it before drawing.
        /// </summary>
        public static int timeleft = 0;
        /// <summary>
        /// Run clock timer at the default interval; timer1 drives the countdown once per second.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Timer timer1;
        private Panel panel1;
        private Panel panelHist;
        private Panel panelMain;
        private ToolStripMenuItem schnittstelleToolStripMenuItem;
        private SerialPort serPort;
        public static int sec = 0;
        private StatusStrip statusbar;
        /// <summary>
        /// Start of the current run or countdown; both tick handlers measure from it.
        /// </summary>
        public static DateTime startTime = DateTime.Now;
        private ToolStripMenuItem überToolStripMenuItem;
        private ToolStripMenuItem konfigurationToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        /// <summary>
        /// Current starter's number, used to find that starter's history row.
        /// </summary>
        public static int startNr = 0;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private DataGridView dgvHistorie;
        /// <summary>
        /// COM ports found in the registry, which decide the port menu entries and the order in
        /// which ports are tried.
        /// </summary>
        private ArrayList portNames;
        public static bool portFound = false;

        /// <summary>
        /// Delegate types that let Invoke call the handlers on the UI thread.
        /// </summary>
        private delegate void button_ClickEventHandler(object source, EventArgs e);

        private delegate void setCountdownEventHandler(object source, EventArgs e);

        private delegate void setObjectTextEventHandler(object target, string text);

        private delegate void setWkModeEventhandler();

        private delegate void showTimeEventHandler();

        private delegate void startCountdownEventHandler(object source, EventArgs e);

        /// <summary>
        /// Mean of the width and height growth, computed in Display_Resize.
        /// </summary>
        public float scaling;
        /// <summary>
        /// True while a run or countdown is in progress; both tick handlers draw only when it is
        /// set.
        /// </summary>
        public static bool running = false;
        private ToolStripStatusLabel toolStripStatusLabel3;
        /// <summary>
        /// Latest text read from the port, shared as a static.
        /// </summary>
        public static string rxBuf = "";
        /// <summary>
        /// Device IDs searched only when no device matches VID1.
        /// </summary>
        public static string VID = "2341";
        public static string PID = "0010";
        /// <summary>
        /// Device IDs searched first when listing COM ports.
        /// </summary>
        public static string VID1 = "0403";
        public static string PID1 = "6001";
    }
}
