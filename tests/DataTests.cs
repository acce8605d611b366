/*
 * Runs the data classes against fresh SQLite files built from the shipped schemas, one per schema.
 * Each test follows the order these classes need: a factory creates an object, syncMitDB writes
 * it, and a lookup reads it back. Later changes or loeschen reach the database only through a
 * further syncMitDB.
 */
using System.Collections;
using DBFramework;
using VerwaltungDbBib;
using AgilityDbBib;
using Xunit;

// The data classes on real SQLite files made from the shipped schemas.
public class DataTests
{
    private readonly DBConnect db, dbA;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder and its own
    /// database files and never sees another test's rows.
    /// </summary>
    public DataTests()
    {
        string dir = TestEnv.NewDbFolder();
        db = TestEnv.NewDb(dir, "Agility-SelraLor.sql");
        dbA = TestEnv.NewDb(dir, "tt-display-agility.sql");
    }

    [Fact]
    public void InsertFindUpdateDelete()
    {
        Verein neu = Verein.getNeuenVerein(db, "SV Hundesport");
        neu.syncMitDB(db);
        // Once the name is stored, a second getNeuenVerein for it returns null, so the factory
        // also serves as a duplicate check.
        Assert.Null(Verein.getNeuenVerein(db, "SV Hundesport"));

        Verein v = Verein.getVereinByName(db, "SV Hundesport");
        v.getOrtAttr().setValue("Lorsch");
        v.syncMitDB(db);
        Assert.Equal("Lorsch", Verein.getVereinByName(db, "SV Hundesport").getOrtAttr().toString());

        // The deletion is written by the syncMitDB that follows, like any other change.
        v.loeschen();
        v.syncMitDB(db);
        Assert.Null(Verein.getVereinByName(db, "SV Hundesport"));
    }

    [Fact]
    public void LikeSearchIsAPrefixSearch()
    {
        foreach (string name in new[] { "SV Lorsch", "SV Bensheim", "TSV Heppenheim" })
            Verein.getNeuenVerein(db, name).syncMitDB(db);
        // Only "SV Lorsch" and "SV Bensheim" begin with "SV". "TSV Heppenheim" contains it but
        // does not match, so a count of 2 shows a prefix search rather than a substring search.
        Assert.Equal(2, Verein.getVereinsliste(db, "SV").Rows.Count);
    }

    [Fact]
    public void AFailedQueryIsAnError()
    {
        // A column that does not exist must raise an exception rather than return an empty table.
        Assert.ThrowsAny<System.Exception>(() => SQLObjekt.executeQuery(dbA, "SELECT * FROM ttdisplayteilnehmer WHERE gibtsnicht = 1", 1));
    }

    [Fact]
    public void AnInsertedObjectChangedAgainIsUpdated()
    {
        Verein v = Verein.getNeuenVerein(db, "HSV Selra");
        v.syncMitDB(db);
        // The object was just inserted. This second sync must write the change to that row, which
        // the lookup by name then reads.
        v.getOrtAttr().setValue("Lorsch");
        v.syncMitDB(db);
        Assert.Equal("Lorsch", Verein.getVereinByName(db, "HSV Selra").getOrtAttr().toString());
    }

    [Fact]
    public void SlipsOfTheDataClasses()
    {
        // Farbe: the colour is data, not key, so renaming it reaches the database
        Farbe.getNeueFarbe(db, "schwarz").syncMitDB(db);
        Farbe f = Farbe.getFarbeByName(db, "schwarz");
        f.getFarbeAttr().setValue("schwarz-weiß");
        f.syncMitDB(db);
        Assert.NotNull(Farbe.getFarbeByName(db, "schwarz-weiß"));

        // Landesgrp saves and searches the same table
        Landesgrp.getNeueLandesGrp(db, "Hessen").syncMitDB(db);
        Assert.NotNull(Landesgrp.getLandesGrpByName(db, "Hessen"));

        // a second new label is stored too
        Labels.getNewLabel(dbA, "Herma 1").syncMitDB(dbA);
        Labels.getNewLabel(dbA, "Herma 2").syncMitDB(dbA);
        Assert.NotNull(Labels.getLabelByBezeichnung(dbA, "Herma 2"));

        // team count per mannschaft
        for (int i = 1; i <= 2; i++)
        {
            // Both teams share the first argument 7 and get mannschaft M1, so they fall into one
            // group of the count below.
            Team t = Team.getNeuesTeam(db, 7, i, i);
            t.getCscMannschaftAttr().setValue("M1");
            t.syncMitDB(db);
        }
        ArrayList m = Team.getTeamMannschaften(db, "csc", "%", 7);
        // Each entry is the count and the mannschaft joined by a tab, here 2 teams in M1.
        Assert.Equal("2\tM1", m[0]);
    }
}
