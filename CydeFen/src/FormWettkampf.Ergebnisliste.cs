/*
 * Loads the tournament data and prepares the competition form, then rebuilds the participant list
 * whenever the selection changes. FormWettkampf_Shown copies two SQLite files into in-memory
 * connections (dbConA, dbCon) and fills the group, discipline, judge and day combo boxes. It then
 * restores the saved selection from the settings, sizes the grids, starts both timers and searches
 * the COM ports for the timing device. showResultList stores percentage widths in colWidth and
 * captions in headerTitles, which dgvTeilnehmer_Resize reuses whenever the grid changes size.
 * sortAndFilterResultList filters dvResult by discipline, group and day, rewrites the parcours
 * parameter set, and fills the parameter text boxes. It ends by copying both in-memory databases
 * back to their files.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;

using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;

using System.IO;

namespace CydeFen
{
  public partial class FormWettkampf : Form
  {
    //********************* private ********************************

    private void FormWettkampf_Shown( object sender, EventArgs e )
    {
      int durchgang = 0;
      int startNo = 0;

      LCD1.Text = "Agility SelraLor " + version;

      panelWkLoadDB.Visible = true;
      wkActive              = true;

      cbAllParcours.Checked = mixedDsz;

      /***************************** In-Memory Datenbank ***************/
      dbConA = new DBConnect( ":memory:" );
      // File-Speicher Datenbank
      string filepath = DBPath + "/tt-display-agility.db";
      // The file database is opened and then copied into the in-memory connection; later reads in
      // this method go to dbConA or dbCon, not to the files.
      dbConAF = new DBConnect( filepath );
      DBConnect.BackupDatabase( dbConAF, dbConA, "main", "main", -1, null, 0 );

      /***************************** InMemory DB *********************/
      dbCon = new DBConnect( ":memory:" );
      // File-Speicher
      filepath = DBPath + "/Agility-SelraLor.sqlite";

      dbConF = new DBConnect( filepath );
      DBConnect.BackupDatabase( dbConF, dbCon, "main", "main", -1, null, 0 );

      dgvRanking.DataSource = dvRanking;

      label6.Text = "Bitte einen kurzen Moment Geduld!";

      cbGruppe.Items.Clear();
      cbDisziplin.Items.Clear();
      cbLeistungsrichter.Items.Clear();
      cbTurniertag.Items.Clear();

      Disziplinen disziplin = null;
      Klassen     gruppe    = null;

      // If the tournament has no parameter list rows, id 0 is passed, and the three defaults below
      // keep their earlier values whenever no set is returned.
      DataTable psList = Parcours.getParamListById( dbConA, 0, 0, 0, turnierId );
      Parcours ps = Parcours.getParamSetById( dbConA, ( psList.Rows.Count > 0 ) ? Convert.ToInt32( psList.Rows[0]["parcoursid"] ) : 0 );
      if( ps != null )
      {
        maxFaktor     = Convert.ToSingle( ps.getMaxFaktorAttr().toString() );
        defaultFaktor = Convert.ToSingle( ps.getFaktorAttr().toString() );
        defaultMSec   = Convert.ToSingle( ps.getMsecAttr().toString() );
      }

      foreach( DataRow row in Klassen.getKlassenListeByTurnierId( dbConA, turnierId ).Rows )
        cbGruppe.Items.Add( row["name"].ToString() );

      foreach( DataRow row in Disziplinen.getDisziplinListeByTurnierId( dbConA, turnierId ).Rows )
        cbDisziplin.Items.Add( row["name"].ToString() );

      Turnier turnier = Turnier.getTurnierById( dbCon, turnierId );

      // Judge ids are stored as one semicolon-separated string. If that string is empty, Split
      // yields a single empty entry, which the condition below catches.
      string[] ids = turnier.getLrIdsAttr().toString().Split( ';' );
      int      d   = turnier.getSchutzTageAttr().intValue();
      // All judges are listed when the stored id list is empty, or when it has more than one entry
      // but fewer entries than days. For example, "3;7" with d = 3 gives two ids, and 2 < 3
      // selects the full list.
      if( ( ids.Length > 1 && ids.Length < d ) || ids[0].Equals( "" ) )
      {
        string filter = "";
        foreach( DataRow row in Richter.getAllRichterByName( dbCon, 1, filter, filter ).Rows )
        {
          Richter rich = Richter.getRichterById( dbCon, Convert.ToInt32( row["richterid"].ToString() ) );
          cbLeistungsrichter.Items.Add( rich.getNachnameAttr().toString() + " " + rich.getVornameAttr().toString() );
        }
      }
      else
      {
        // Otherwise each stored id is resolved on its own; empty entries and ids with no matching
        // judge are skipped.
        for( int i = 0; i < ids.Length; i++ )
        {
          if( !ids[i].Equals( "" ) )
          {
            int key = Convert.ToInt32( ids[i] );
            Richter rich = Richter.getRichterById( dbCon, key );
            if( rich != null )
              cbLeistungsrichter.Items.Add( rich.getNachnameAttr().toString() + " " + rich.getVornameAttr().toString() );
          }
        }
      }

      // Offers day numbers 1 to d as text, so that SelectedItem can later match a day given as a
      // string.
      for( int i = 0; i < d; i++ )
        cbTurniertag.Items.Add( ( i + 1 ).ToString() );

      /************************* Lade Default Gruppe und Disziplin   **********/

      Settings settings = Settings.getSettings( dbConA );
      if( settings != null )
      {
        // A stored autoload value of 1 turns automatic loading on; any other value turns it off.
        bool auto = ( settings.getAutoloadAttr().intValue() == 1 );
        autoLoad = auto;
        disziplin = Disziplinen.getDisziplinByName( dbConA, settings.getDisziplinAttr().toString(), 1, turnierId );
        gruppe    = Klassen.getKlasseByName( dbConA, settings.getGruppeAttr().toString(), 1, turnierId );
        durchgang = settings.getDurchgangAttr().intValue();
        // This selection by text is replaced below by the clamped index, so the clamp decides
        // which day ends up selected.
        cbTurniertag.SelectedItem = ( durchgang ).ToString();

        startNo   = settings.getStartNoAttr().intValue();
        load      = true;
      }

      int aDurchgang;
      // The saved day is limited to the number of offered days. For example, day 5 with 3 days
      // becomes 3, which selects index 2; day 0 or 1 selects index 0.
      if( durchgang > cbTurniertag.Items.Count )
        aDurchgang = cbTurniertag.Items.Count;
      else
        aDurchgang = durchgang;

      if( aDurchgang > 1 )
        cbTurniertag.SelectedIndex = aDurchgang - 1;
      else
        cbTurniertag.SelectedIndex = 0;

      if( disziplin == null )
        cbDisziplin.SelectedIndex = 0;
      else
        cbDisziplin.SelectedItem = disziplin.getNameAttr().toString();

      if( gruppe == null )
        cbGruppe.SelectedIndex = 0;
      else
        cbGruppe.SelectedItem = gruppe.getBezeichnungAttr().toString();

      // A single offered judge is preselected; with several judges the choice is left to the user.
      if( cbLeistungsrichter.Items.Count == 1 )
        cbLeistungsrichter.SelectedIndex = 0;

      // Must run before the row numbering and the call to dgvTeilnehmer_Resize, because it fills
      // colWidth and headerTitles, which the resize code reads.
      showResultList();

      bs.Position = startNo;

      load = false;
      running = 0;
      bereit  =false;
      powerOn = true;

      autoCnt = 1000;

      timer1.Enabled = true;
      timer1.Start();

      timer2.Enabled = true;
      timer2.Start();
      // The first tick is invoked directly, so its work is done once immediately instead of after
      // the first timer interval.
      timer2_Tick( sender, new EventArgs() );

      lsAdr        = new int[2];
      msec_array   = new int[10];
      sec_array    = new int[10];
      min_array    = new int[10];
      ls1LowCnt    = 0;
      ls2LowCnt    = 0;

      /***** iterate through all COM Ports to find SelraLor ************************/
      if( !portFound )
      {
        portNames = new ArrayList();
        // Ports matching VID1/PID1 are tried first. The VID/PID pair is used only when no such
        // port exists.
        ArrayList name = ComPortNames( VID1, PID1 );
        portNames      = name;
        if( name.Count < 1 )
          portNames = ComPortNames( VID, PID );

        foreach( string s in portNames )
        {
          // The number after the first three characters of the port name is parsed, so "COM4"
          // gives 4. Port 1 is skipped, and once getBetriebsModus reports success, later ports are
          // ignored.
          if( Convert.ToInt32( s.Substring( 3 ) ) > 1 && !portFound )
          {
            try
            {
              // The port is closed before its name is changed and waits 10 ms afterwards. Any
              // exception from the probe is shown to the user, and the search continues with the
              // next port.
              if( serialPort1.IsOpen )
                serialPort1.Close();

              Thread.Sleep( 10 );
              serialPort1.PortName = s;
              portFound = getBetriebsModus();
            }
            catch( Exception ex )
            {
              MessageBox.Show( "Probleme mit der USB-Schnittstelle:"
                               + "\r\n" + ex.ToString() );
            }
          }
        }
      }

      panelWkLoadDB.Visible = false;
      panelWk.Visible = true;

      // When saving is enabled, the result of the first listed participant becomes savedResult,
      // and dataSaved is set.
      if( dgvTeilnehmer.Rows.Count > 0 && saveResult )
      {
        savedResult = Results.getResultById( dbConA, Convert.ToInt32( dgvTeilnehmer.Rows[0].Cells["resultid"].Value.ToString() ) );
        dataSaved   = true;
      }

      /******************** dgvTeilnehmer.Resize ********************/

      dgvTeilnehmer_Resize( dgvTeilnehmer, null );

      // Row headers show 1-based positions, so row 0 is labelled "1".
      for( int i = 0; i < dgvTeilnehmer.Rows.Count; i++ )
      {
        bs.Position       = i;
        int x             = i + 1;
        dgvTeilnehmer.Rows[i].HeaderCell.Value = (x).ToString();
      }

      /*****************************************************************/

      // select the saved start number in the dgvTeilnehmer
      bs.Position = startNo;
      if( dgvTeilnehmer.CurrentCell != null )
      {
        dgvTeilnehmer.Focus();
        int rowIndex = dgvTeilnehmer.CurrentCell.RowIndex;
        // Moves the current cell to the fifth column of the restored row, the column captioned
        // "Laufzeit" by showResultList.
        dgvTeilnehmer.CurrentCell = dgvTeilnehmer[4, rowIndex];
        dgvActive = true;
      }

      manuell = true;

      /******************* Ranking *********************************/

      DataTable dt = dvRanking.Table;

      // A width of 0 hides the column. Together with the captions below, only Rang, St.Nr.,
      // Hundeführer/in, Lz and Gf stay visible.
      int[] width = new int[]
      {
        40,
        40,
        135,
        0,
        40,
        0,
        0,
        0,
        35,
        0,
        0,
        0,
      };

      string[] t = new string[]
      {
        "Rang",
        "St.Nr.",
        "Hundeführer/in",
        "Hund",
        "Lz",
        "Vw",
        "Pf",
        "Zeitf.",
        "Gf",
        "m/sec Hund",
        "Dis",
        "Ges/Note",
      };
      // Columns beyond the caption array are hidden too, because only indexes below t.Length can
      // pass the width check.
      for( int s = 0; s < dt.Columns.Count; s++ )
      {
        string name = dgvRanking.Columns[s].Name;

        DataGridViewColumn col = dgvRanking.Columns[name];

        if( s < t.Length )
        {
          int w = width[s];
          if( w > 0 )
          {
            col.Width = w;
            col.HeaderText = t[s];
            continue;
          }
        }
        
        // Reached for a zero width or for an index outside the caption array.
        col.Visible = false;
      }

      dgvRanking.Columns["laufzeit"].DefaultCellStyle.Format = "N2";
      dgvRanking.Columns["gesamt"].DefaultCellStyle.Format = "N2";

      dgvRanking.Columns["rang"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      dgvRanking.Columns["startnr"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      dgvRanking.Columns["laufzeit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
      dgvRanking.Columns["gesamt"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

    }

    /// <summary>
    /// Defines how dgvTeilnehmer columns are shown: visible widths as percentages of the usable
    /// grid width, captions, and read-only, alignment and number-format settings.
    /// </summary>
    private void showResultList()
    {
      // Filter, group by diszipin+class, order by startpos
      DataTable dt = Results.getResultList( dbConA, "disziplinsort ASC, classsort ASC, startpos ASC", 0, 0, 0, 0, turnierId );

      // The entries add up to 100, so the visible columns share the whole usable width. Entries of
      // 0 hide the column.
      int[] newWidth  = new int[] { 0, 7, 37, 32, 8, 6, 6, 0, 0, 0, 4 };
      colWidth = newWidth;

      string[] headerCaptions = new string[] { "Rang", "St.-Nr.", "Hundeführer/in", "Hund", "Laufzeit", "Vw", "Pf", "Zeitf.", "Gesamt", "m/sec", "Dis" };
      headerTitles = headerCaptions;

      string[] columnNames;
      columnNames    = new string[dt.Columns.Count];
      int col_index_1 = 0;
      foreach( DataColumn column in dt.Columns)
      {
        columnNames[col_index_1] = column.ColumnName;
        col_index_1++;
      }

      /************** calculate width of columns ****************************************/

      int horiz_scroll_width = 0;
      // Room is needed for every row plus the header row. If the grid is not tall enough, 15
      // pixels are reserved for a vertical scrollbar.
      int rowsperpage        = dgvTeilnehmer.Rows.Count;
      int requiredHeight     = rowsperpage * dgvTeilnehmer.RowTemplate.Height + dgvTeilnehmer.RowTemplate.Height;
      int leftHeight         = dgvTeilnehmer.Height - requiredHeight;
      if( leftHeight <= 0 )
        horiz_scroll_width = 15;

      // Two more pixels plus the row header width are subtracted. For example, width 1002, row
      // headers 40 and no scrollbar give (1002 - 42) / 100 = 9.6 pixels per percent, so 37 percent
      // becomes 355 pixels.
      horiz_scroll_width += (2 + dgvTeilnehmer.RowHeadersWidth);
      float factor = (float)( (float)Convert.ToSingle( dgvTeilnehmer.Width - horiz_scroll_width ) / 100 );
      for( int s = 0; s < dt.Columns.Count; s++ )
      {
        if( s < headerTitles.Length )
        {
          int w = colWidth[s];
          if( w > 0 )
          {
            dgvTeilnehmer.Columns[s].Width = (Convert.ToInt32( (float)w * factor ) );
            dgvTeilnehmer.Columns[s].HeaderText = headerTitles[s];
            // Sorting by header click is turned off for every column, so the row order always
            // comes from dvResult.Sort.
            dgvTeilnehmer.Columns[s].SortMode = DataGridViewColumnSortMode.NotSortable;
            continue;
          }
        }
        dgvTeilnehmer.Columns[s].Visible = false;
        dgvTeilnehmer.Columns[s].SortMode = DataGridViewColumnSortMode.NotSortable;
      }

      // Start number, handler and dog stay read-only; the other visible columns remain editable
      // for entering results.
      dgvTeilnehmer.Columns["startnr"].ReadOnly   = true;
      dgvTeilnehmer.Columns["hfname"].ReadOnly    = true;
      dgvTeilnehmer.Columns["hundname"].ReadOnly  = true;

      dgvTeilnehmer.Columns["disq"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
      dgvTeilnehmer.Columns["fehler"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
      dgvTeilnehmer.Columns["verweigerung"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
      dgvTeilnehmer.Columns["msec"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
      dgvTeilnehmer.Columns["laufzeit"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

      dgvTeilnehmer.Columns["laufzeit"].DefaultCellStyle.Format = "N2";
      dgvTeilnehmer.Columns["msec"].DefaultCellStyle.Format = "N2";

    }

    /// <summary>
    /// Rescales the visible columns with the percentages stored by showResultList. It does nothing
    /// while the grid has no rows.
    /// </summary>
    private void dgvTeilnehmer_Resize( object sender, EventArgs e )
    {
      if( dgvTeilnehmer.RowCount > 0 )
      {
        int rowsperpage = dgvTeilnehmer.Rows.Count + 1;
        int requiredHeight = rowsperpage * dgvTeilnehmer.RowTemplate.Height;
        // The grid height is compared with the space the rows and header need plus 16 pixels. If
        // there is not enough room, 15 pixels are kept free for the scrollbar.
        int horiz_scroll_width = -16 - requiredHeight;

        if( dgvTeilnehmer.Height + horiz_scroll_width <= 0 )
          horiz_scroll_width = 15;
        else
          horiz_scroll_width = 0;

        // For example, width 800, row headers 40 and no reserve give 7.6 pixels per percent, so 32
        // percent becomes 243 pixels.
        float factor = (float)((float)Convert.ToSingle( dgvTeilnehmer.Width - dgvTeilnehmer.RowHeadersWidth ) - horiz_scroll_width ) / 100;
        for( int s = 0; s < colWidth.Length; s++ )
        {
          if( colWidth[s] > 0 )   // Breite 0: ausgeblendete Spalte (showResultList)
            dgvTeilnehmer.Columns[s].Width = Convert.ToInt32((float)colWidth[s] * factor);
        }
      }
    }

    /// <summary>
    /// Rebuilds the participant view for the selected discipline, group and day, rewrites that
    /// parcours parameter set, and shows its values in the text boxes.
    /// </summary>
    private void sortAndFilterResultList()
    {
      // Returns early without a view or without a chosen discipline and group, because the lookups
      // below need both names.
      if( dvResult == null || cbDisziplin.Text.Equals("") || cbGruppe.Text.Equals("") )
        return;

      Parcours ps;

      Disziplinen disziplin   = Disziplinen.getDisziplinByName( dbConA, cbDisziplin.Text, 1, turnierId );

      float Faktor            = 0;
      float MinMsec           = 0;
      float Laenge            = 0;

      int StdZeit             = 0;
      int MaxZeit             = 0;
      int iLs                 = 0;
      int Modus               = 0;
      Richter richter;

      Klassen klasse          = Klassen.getKlasseByName( dbConA, cbGruppe.Text, 1, turnierId );

      int Tag                 = Convert.ToInt32( lTurniertag.Text );

      string direction;
      // A sort text starting with "ab" lists start positions in descending order; any other text
      // sorts them ascending.
      if( cbSort.Text.StartsWith( "ab" ) )
        direction = "startpos DESC";
      else
        direction = "startpos ASC";

      /* sort order ******************((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((((*/
      dvResult.Sort = direction;

      // With discipline number 3, group 2 and day 1, and mixed parcours off, the filter becomes
      // "(disziplinsort=3) AND classsort=2 AND startnr < 1000 AND tag=1".
      string filter = "(disziplinsort=" + disziplin.getDisziplinNrAttr().toString();
      if( cbAllParcours.Checked )
      {
        string doku = disziplin.getKuerzelAttr().toString();

        string disz;
        // The partner discipline's abbreviation is derived from this one: a three-letter
        // abbreviation loses its last letter, and any other gets "J" appended. For example, "ABJ"
        // gives "AB", and "AB" gives "ABJ".
        if( doku.Length == 3 )
          disz = doku.Substring( 0, 2 );
        else
          disz = doku + "J";

        Disziplinen ds = Disziplinen.getDisziplinByKuerzel( dbConA, disz, 1, turnierId );
        string addFilter;
        // The parenthesis opened above is closed in both branches, so a partner that cannot be
        // found just leaves a single-discipline filter.
        if( ds != null )
          addFilter = " OR disziplinsort=" + ds.getDisziplinNrAttr().toString() + ")";
        else
          addFilter = ")";

        filter += addFilter;
      }
      else
        filter += ")";

      filter += " AND classsort=" + klasse.getKlassenNrAttr().toString() + " AND startnr < 1000 AND tag=" + Tag;

      try
      {
        dvResult.RowFilter = filter;
      }
      catch( Exception )
      {
        dvResult.RowFilter = filter;
      }

      //................ load Parcours parameter ..................

      ps = Parcours.getNeuesParamSet( dbConA, disziplin.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(), 
                                     Convert.ToInt32( lTurniertag.Text ), turnierId );
      // When getNeuesParamSet returns a set, it is reset from the discipline. Length and standard
      // and maximum times are set to zero, it is saved, re-read by ids and passed to
      // setParcoursParameterForDisziplin.
      if( ps != null )
      {

        /********** load parcours interval start: ****************/

        if( disziplin != null )
        {
          float disziplinFaktor = 0;
          // The factor is used only when the discipline is marked with factor (value 1) and the
          // factor is positive; otherwise it stays 0.
          if( disziplin.getMitFaktorAttr().intValue() == 1 )
            disziplinFaktor = disziplin.getFaktorAttr().realValue();

          if( disziplin.getMinMSecAttr().realValue() > 0 )
            MinMsec = disziplin.getMinMSecAttr().realValue();
          else
            MinMsec = 0;
            
          float dFaktor;
          if( disziplinFaktor > 0 )
            dFaktor = disziplinFaktor;
          else
            dFaktor = 0;

          Faktor = dFaktor;

          int ilr = ps.getLrIdAttr().intValue();
          if( ilr > 0 )
          {
            Richter richtr = Richter.getRichterById( dbCon, Convert.ToInt32( ilr ) );
            if( richtr != null )
            {
              string lrname = richtr.getNachnameAttr().toString() + " " + richtr.getVornameAttr().toString();
              string[] rname = getLeistungsrichterNamen( lrname );
              lLeistungsrichter.Text = rname[0] + " " + rname[1];
            }
          }
        }

        ps.getFaktorAttr().setValue( Faktor );
        ps.getMaxFaktorAttr().setValue( maxFaktor );

        // The mode comes from the discipline's dynamic setting, and it decides below between
        // parcours mode and team mode.
        Modus = disziplin.getDynamischAttr().intValue();

        ps.getMinMsecAttr().setValue( MinMsec );
        ps.getMsecAttr().setValue( MinMsec );

        ps.getLaengeAttr().setValue( Convert.ToInt32( 0.0f ) );
        ps.getStdZeitAttr().setValue( 0 );
        ps.getMaxZeitAttr().setValue( 0 );
        ps.getModusAttr().setValue( Modus );
        ps.getTagAttr().setValue( lTurniertag.Text );
        ps.syncMitDB( dbConA );
        ps = Parcours.getParamSetByIds( dbConA, disziplin.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(),
                                                   Convert.ToInt32( lTurniertag.Text ), turnierId );
        setParcoursParameterForDisziplin( ps );
      }

      // When there is no new set to reset, the existing set for the same discipline, group and day
      // is loaded unchanged.
      if( ps == null )
      {
        ps = Parcours.getParamSetByIds( dbConA, disziplin.getDisziplinNrAttr().intValue(), klasse.getKlassenNrAttr().intValue(), Convert.ToInt32( lTurniertag.Text ), turnierId );
      }

      if( cbAllParcours.Checked )
        copyMixParcours( disziplin, klasse, Tag );

      /********** load parcours interval end: ****************/

      if( dgvTeilnehmer.Rows.Count > 0 )
      {
        if( ps != null )
        {
          int lrId = ps.getLrIdAttr().intValue();
          richter = Richter.getRichterById( dbCon, lrId );
          if( richter != null )
          {
            string[] rname = getLeistungsrichterNamen( richter.getNachnameAttr().toString() + " " + richter.getVornameAttr().toString() );
            lLeistungsrichter.Text = rname[0] + " " + rname[1];
          }

          // The stored set overrides the local values. The minimum speed is taken from it only if
          // the discipline defines a positive minimum.
          Faktor   = ps.getFaktorAttr().realValue();
          maxFaktor = ps.getMaxFaktorAttr().realValue();
          if( disziplin.getMinMSecAttr().realValue() > 0 )
            MinMsec = ps.getMinMsecAttr().realValue();

          StdZeit  = Convert.ToInt32( ps.getStdZeitAttr().intValue() );
          MaxZeit  = Convert.ToInt32( ps.getMaxZeitAttr().intValue() );
          Laenge   = Convert.ToSingle( ps.getLaengeAttr().toString() );
          Modus    = ps.getModusAttr().intValue();

          iLs = ps.getLrIdAttr().intValue();
          if( iLs > 0 )
            richter = Richter.getRichterById( dbCon, iLs );
          else
            richter = null;
          if( richter != null )
          {
            string[] names = getLeistungsrichterNamen( richter.getNachnameAttr().toString() + " " + richter.getVornameAttr().toString() );
            lLeistungsrichter.Text = names[0] + " " + names[1];
          }
        }

        // Mode 0 selects parcours mode, with factor and minimum speed editable. Any other mode
        // selects team mode, where both fields are read-only and tinted.
        if( Modus == 0 )
        {
          rbModusParcours.Checked = true;
          rbModusTeam.Checked = false;
          tbFaktor.ReadOnly = false;
          tbMinMsec.ReadOnly = false;
          tbFaktor.BackColor = Color.Gainsboro;
          tbMinMsec.BackColor = Color.Gainsboro;
        }
        else
        { 
          rbModusParcours.Checked = false;
          rbModusTeam.Checked = true;
          tbFaktor.ReadOnly = true;
          tbMinMsec.ReadOnly = true;
          tbFaktor.BackColor = Color.MistyRose;
          tbMinMsec.BackColor = Color.MistyRose;
        }

        // The first listed participant's result becomes savedResult, and its class value is copied
        // into the parameter set and saved.
        Results result = Results.getResultById( dbConA, Convert.ToInt32( dgvTeilnehmer.Rows[0].Cells["resultid"].Value.ToString() ) );
        savedResult = result;
        if( ps != null )
        {
          ps.getCanivaClassAttr().setValue( result.getCanivaClassAttr().toString() );
          ps.syncMitDB( dbConA );
        }
        dataSaved = true;
      }

      // The standard time is capped at length divided by minimum speed. For example, 180 m at 3.0
      // m/s gives 60, so a standard time of 65 becomes 60, and maxFaktor 1.5 makes the maximum
      // time 90.
      if( MinMsec > 0 && Laenge > 0 )
      {
        double std = ( (double)Laenge / (double)MinMsec );
        if( StdZeit >= std )
        {
          StdZeit  = (int)std;
          MaxZeit  = (int)( maxFaktor * StdZeit );
        }
      }

      // The reference time is the laufzeit of the first ranking row. Without ranking rows the
      // set's best time is used, and without a set it is 0.
      float maxMsec;
      if( dvRanking.Count > 0 )
        maxMsec = Convert.ToSingle( dvRanking[0]["laufzeit"].ToString() );
      else if( ps != null )
        maxMsec = ps.getBestZeitAttr().realValue();
      else
        maxMsec = 0;

      float dMsec;
      // In team mode with a positive reference time, speed is length divided by that time;
      // otherwise it is divided by the standard time. For example, 180 / 60 shows "3.00".
      if( maxMsec > 0 && rbModusTeam.Checked )
        dMsec = maxMsec;
      else
        dMsec = StdZeit;

      tbMSec.Text       = string.Format( "{0:f2}", (float)( (double)Laenge / (double)dMsec ) );
      tbMinMsec.Text    = string.Format( "{0:f2}", MinMsec );

      tbLaenge.Text     = string.Format( "{0:d}", Convert.ToInt32( Laenge ) );
      tbFaktor.Text     = string.Format( "{0:f2}", Faktor );
      tbMaxFaktor.Text  = string.Format( "{0:f2}", maxFaktor );
      tbStdZeit.Text    = string.Format( "{0}", Math.Ceiling( (double)StdZeit ) );
      tbMaxZeit.Text    = string.Format( "{0}", Math.Ceiling( (double)MaxZeit ) );

      // Lengths under 70, including the 0 written into a freshly reset set, turn the length field
      // red.
      if( tbLaenge.Text.Equals( "" ) || Laenge < 70 )
        tbLaenge.BackColor = Color.Red;
      else
        tbLaenge.BackColor = Color.Gainsboro;

      // The buffers are updated only when a nonzero length is shown, so a reset set leaves the
      // previously buffered values as they were.
      if( !tbLaenge.Text.Equals( "0" ) )
      {
        lrBuf     = lLeistungsrichter.Text;
        stdBuf    = tbStdZeit.Text;
        maxBuf    = tbMaxZeit.Text;
        laengeBuf = tbLaenge.Text;
      }

      /*********** save In-Memory DB to file *******/

      DBConnect.BackupDatabase( dbConA, dbConAF, "main", "main", -1, null, 0 );
      // Both in-memory databases are copied back to their files here, so changes made through
      // dbConA and dbCon above reach the files.
      DBConnect.BackupDatabase( dbCon, dbConF, "main", "main", -1, null, 0 );
    }

  }
}
