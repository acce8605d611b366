/*
 * Starts the main window on an empty folder and checks that both database files are created. It
 * then writes a tournament through the library and checks that a second start lists it.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using DBFramework;
using VerwaltungDbBib;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartCreatesTheDatabasesAndListsTheirTournaments()
    {
        string dir = TestEnv.NewDbFolder();
        var form = TestEnv.StartForm1(dir);
        form.Close();
        Assert.True(File.Exists(Path.Combine(dir, "Agility-SelraLor.sqlite")));
        Assert.True(File.Exists(Path.Combine(dir, "tt-display-agility.db")));

        var db = new DBConnect(Path.Combine(dir, "Agility-SelraLor.sqlite"));
        // Written directly through the library on the new file, so only a fresh Form1 start can
        // bring it into the list.
        Turnier.getNeuesTurnier(db, "Frühjahrsturnier", "20260411", 0, 1).syncMitDB(db);

        form = TestEnv.StartForm1(dir);
        var liste = TestEnv.Get<ComboBox>(form, "cbTurnierAuswahl");
        Assert.Contains("Frühjahrsturnier", TestEnv.ItemTexts(liste));
        form.Close();
    }
}
