-- Schema der Datenbank tt-display-agility.db (DBConnect dbConA / dbConAF, auch die Kopien
-- tt-display-agility1..3.db und die Zentral-DB).
-- Spalten in der Reihenfolge von getAttrVector(); der erste Schluessel wird beim Einfuegen
-- als NULL geschrieben und vom DBMS vergeben (INTEGER PRIMARY KEY).

-- AgilityDbBib.Disziplinen
CREATE TABLE IF NOT EXISTS ttdisplaydisziplinen (
    disziplinid INTEGER PRIMARY KEY,
    disziplinnr INTEGER,
    kuerzel     TEXT,
    name        TEXT,
    wkart       INTEGER,
    mitnote     INTEGER,
    punktelauf  INTEGER,
    mitfaktor   INTEGER,
    faktor      REAL,
    minmsec     REAL,
    punktetypid INTEGER,
    fixed       INTEGER,
    dynamisch   INTEGER,
    turnierid   INTEGER
);

-- AgilityDbBib.Klassen
CREATE TABLE IF NOT EXISTS ttdisplayklassen (
    klassenid     INTEGER PRIMARY KEY,
    klassennr     INTEGER,
    wkart         INTEGER,
    name          TEXT,
    schulterhoehe TEXT,
    huerdenhoehe  TEXT,
    turnierid     INTEGER
);

-- AgilityDbBib.Parcours
CREATE TABLE IF NOT EXISTS ttdisplayparcours (
    parcoursid  INTEGER PRIMARY KEY,
    turnierid   INTEGER,
    disziplinnr INTEGER,
    classnr     INTEGER,
    modus       INTEGER,
    tag         INTEGER,
    lrid        INTEGER,
    faktor      REAL,
    maxfaktor   REAL,
    msec        REAL,
    minmsec     REAL,
    laenge      INTEGER,
    stdzeit     INTEGER,
    maxzeit     INTEGER,
    bestzeit    REAL,
    canivaclass TEXT
);

-- AgilityDbBib.Results
-- Die ersten zwoelf Spalten stehen in der Reihenfolge, in der Form1.BueroListe.cs (initDgvBuero),
-- Form1.cs und FormWettkampf.Ergebnisliste.cs Ueberschriften und Breiten nach Position vergeben
-- (Rang, St.-Nr., Hundefuehrer/in, Hund, Laufzeit, Vw, Pf, Zeitf., Gesamt, m/sec, Dis, Ges/Note).
-- rang ist TEXT: die Auswertung schreibt "X" und "" in die Spalte (Form1.Timer.cs, Form1.AuswertungRangliste.cs, Form1.Ergebnisse.cs).
CREATE TABLE IF NOT EXISTS ttdisplayresults (
    rang          TEXT,
    startnr       INTEGER,
    hfname        TEXT,
    hundname      TEXT,
    laufzeit      REAL,
    verweigerung  INTEGER,
    fehler        INTEGER,
    zeitfehler    REAL,
    gesamt        REAL,
    msec          REAL,
    disq          TEXT,
    note          TEXT,
    resultid      INTEGER PRIMARY KEY,
    turnierid     INTEGER,
    tag           INTEGER,
    classid       INTEGER,
    classsort     INTEGER,
    disziplinid   INTEGER,
    disziplinsort INTEGER,
    teamid        INTEGER,
    startpos      INTEGER,
    geburtstag    INTEGER,
    strafpunkte   INTEGER,
    ranggesamt    INTEGER,
    punkte        INTEGER,
    eliminiert    TEXT,
    spruenge      INTEGER,
    tunnel        INTEGER,
    kontakt       INTEGER,
    joker         INTEGER,
    slalom        INTEGER,
    gestartet     INTEGER,
    parcoursid    INTEGER,
    mannschaftid  INTEGER,
    canivaclass   TEXT,
    edit          INTEGER,
    hf            INTEGER,
    hund          INTEGER
);

-- AgilityDbBib.EndResults
CREATE TABLE IF NOT EXISTS ttdisplayendresults (
    resultid      INTEGER PRIMARY KEY,
    turnierid     INTEGER,
    tag           INTEGER,
    classid       INTEGER,
    classsort     INTEGER,
    disziplinid   INTEGER,
    disziplinsort INTEGER,
    teamid        INTEGER,
    startnr       INTEGER,
    startpos      INTEGER,
    laufzeit      REAL,
    fehler        INTEGER,
    verweigerung  INTEGER,
    disq          TEXT,
    zeitfehler    REAL,
    gesamt        REAL,
    strafpunkte   INTEGER,
    note          TEXT,
    msec          REAL,
    rang          INTEGER,
    ranggesamt    INTEGER,
    punkte        INTEGER,
    eliminiert    TEXT,
    gestartet     INTEGER,
    parcoursid    INTEGER,
    mannschaftid  INTEGER,
    canivaclass   TEXT
);

-- AgilityDbBib.Settings
CREATE TABLE IF NOT EXISTS ttdisplaysettings (
    wkid         INTEGER PRIMARY KEY,
    autoload     INTEGER,
    disziplin    TEXT,
    gruppe       TEXT,
    startno      INTEGER,
    durchgang    INTEGER,
    stnolaeufig  INTEGER,
    stnofirst    INTEGER,
    stnoabstand  INTEGER,
    stnomodus    TEXT,
    stnogrouping TEXT,
    stnosorting  TEXT,
    stnoquery    TEXT,
    remotedb1    TEXT,
    remotedb2    TEXT,
    remotedb3    TEXT,
    selremotedb1 INTEGER,
    selremotedb2 INTEGER,
    selremotedb3 INTEGER,
    remotefrom   TEXT,
    remoteto     TEXT
);
-- die eine Zeile der Einstellungen (Settings.getSettings liest die erste), Werte wie die Konstruktoren von Settings
INSERT OR IGNORE INTO ttdisplaysettings (wkid, autoload, disziplin, gruppe, startno, durchgang, stnolaeufig, stnofirst, stnoabstand, stnomodus, stnogrouping, stnosorting, stnoquery, selremotedb1, selremotedb2, selremotedb3)
    VALUES (1, 0, '', '', 0, 0, 1, 1, 3, '10ner, min. frei', 'Disziplin / Klasse', 'Zufällig', '', 0, 0, 0);

-- AgilityDbBib.TeilnehmerDisplay
CREATE TABLE IF NOT EXISTS ttdisplayteilnehmer (
    id                INTEGER PRIMARY KEY,
    wkid              INTEGER,
    TeamNr            INTEGER,
    StartNr           INTEGER,
    StartPos          INTEGER,
    HfVorname         TEXT,
    HfNachname        TEXT,
    HundName          TEXT,
    CapDisziplinen    TEXT,
    A_Lauf            TEXT,
    Jumping           TEXT,
    Open              TEXT,
    Spiele            TEXT,
    Gruppe            TEXT,
    ForeignId         INTEGER,
    teamId            INTEGER,
    hfId              INTEGER,
    hundId            INTEGER,
    laeufig           INTEGER,
    tag               INTEGER,
    einmessen         INTEGER,
    DisziplinId       INTEGER,
    ClassId           INTEGER,
    wartend           INTEGER,
    gemeldet          INTEGER,
    gebuehr           TEXT,
    bezahlt           INTEGER,
    ermaessigt        INTEGER,
    mannschaftId      INTEGER,
    anmerkung         TEXT,
    Fehler_A1         INTEGER,
    Fehler_J1         INTEGER,
    Fehler_O1         INTEGER,
    Verweigerungen_A1 INTEGER,
    Verweigerungen_J1 INTEGER,
    Verweigerungen_O1 INTEGER,
    Laufzeit_A1       TEXT,
    Laufzeit_J1       TEXT,
    Laufzeit_O1       TEXT,
    Dis_A1            INTEGER,
    Dis_J1            INTEGER,
    Dis_O1            INTEGER
);

-- VerwaltungDbBib.Klasse
CREATE TABLE IF NOT EXISTS klassen (
    klassenid     INTEGER PRIMARY KEY,
    wkart         INTEGER,
    name          TEXT,
    schulterhoehe TEXT,
    huerdenhoehe  TEXT
);

-- AgilityDbBib.Attributes
CREATE TABLE IF NOT EXISTS ttdisplayAttributes (
    wkid         INTEGER PRIMARY KEY,
    a1_mul       TEXT,
    a1_strecke   INTEGER,
    a1_std       INTEGER,
    a1_max       INTEGER,
    a2_mul       TEXT,
    a2_strecke   INTEGER,
    a2_std       INTEGER,
    a2_max       INTEGER,
    a3_mul       TEXT,
    a3_strecke   INTEGER,
    a3_std       INTEGER,
    a3_max       INTEGER,
    j1_mul       TEXT,
    j1_strecke   INTEGER,
    j1_std       INTEGER,
    j1_max       INTEGER,
    j2_mul       TEXT,
    j2_strecke   INTEGER,
    j2_std       INTEGER,
    j2_max       INTEGER,
    j3_mul       TEXT,
    j3_strecke   INTEGER,
    j3_std       INTEGER,
    j3_max       INTEGER,
    open_mul     TEXT,
    open_strecke INTEGER,
    open_std     INTEGER,
    open_max     INTEGER,
    osen_mul     TEXT,
    osen_strecke INTEGER,
    osen_std     INTEGER,
    osen_max     INTEGER
);

-- AgilityDbBib.Labels
CREATE TABLE IF NOT EXISTS ttdisplayetiketten (
    labelid     INTEGER PRIMARY KEY,
    bezeichnung TEXT,
    top         TEXT,
    left        TEXT,
    height      TEXT,
    width       TEXT,
    disth       TEXT,
    distv       TEXT,
    row         INTEGER,
    column      INTEGER,
    lastused    TEXT
);

-- AgilityDbBib.Mannschaft
CREATE TABLE IF NOT EXISTS ttdisplaymannschaft (
    mannschaftid INTEGER PRIMARY KEY,
    tag          INTEGER,
    turnierid    INTEGER,
    partner      TEXT,
    strasse      TEXT,
    plzort       TEXT,
    telefon      TEXT,
    email        TEXT,
    nation       INTEGER,
    rangdoppel   TEXT,
    disqdoppel   TEXT,
    bezeichnung  TEXT,
    bestof       TEXT
);

-- AgilityDbBib.Wettkampf
CREATE TABLE IF NOT EXISTS ttdisplaywettkampf (
    wkid         INTEGER PRIMARY KEY,
    turnierid    INTEGER,
    ausrichterid INTEGER,
    bezeichnung  TEXT,
    datum        TEXT,
    teams        INTEGER
);

-- AgilityDbBib.Teilnehmer
CREATE TABLE IF NOT EXISTS teilnehmer (
    id             INTEGER PRIMARY KEY,
    wkid           INTEGER,
    StartNr        INTEGER,
    StartPos       INTEGER,
    teamid         INTEGER,
    hfid           INTEGER,
    HfVorname      TEXT,
    HfNachname     TEXT,
    hundid         INTEGER,
    HundName       TEXT,
    A_Lauf         TEXT,
    Jumping        TEXT,
    Open           TEXT,
    Gruppe         TEXT,
    Fehler         INTEGER,
    Verweigerungen INTEGER,
    Laufzeit       TEXT,
    Dis            INTEGER,
    Datum          TEXT
);
