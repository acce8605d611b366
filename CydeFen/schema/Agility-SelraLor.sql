-- Schema der Datenbank Agility-SelraLor.sqlite (DBConnect dbCon / dbConF).
-- Spalten in der Reihenfolge von getAttrVector(); der erste Schluessel wird beim Einfuegen
-- als NULL geschrieben und vom DBMS vergeben (INTEGER PRIMARY KEY).

-- VerwaltungDbBib.Hundefuehrer
CREATE TABLE IF NOT EXISTS hfb (
    hfid        INTEGER PRIMARY KEY,
    geburtsjahr INTEGER,
    geburtstag  TEXT,
    vorname     TEXT,
    nachname    TEXT,
    mitglnr     TEXT,
    gender      TEXT,
    verein      TEXT,
    strasse     TEXT,
    plz         TEXT,
    ort         TEXT,
    telefon     TEXT,
    email       TEXT,
    verband     TEXT,
    fuehrer     INTEGER,
    besitzer    INTEGER
);

-- VerwaltungDbBib.Hund
CREATE TABLE IF NOT EXISTS hund (
    hundeid    INTEGER PRIMARY KEY,
    name       TEXT,
    zusatz     TEXT,
    rasse      TEXT,
    wurftag    TEXT,
    chipnr     TEXT,
    taetonr    TEXT,
    lbnr       TEXT,
    zbnr       TEXT,
    regnr      TEXT,
    katalognr  TEXT,
    farbe      TEXT,
    geschlecht TEXT,
    biprfg     TEXT,
    impfdatum  TEXT,
    tierarzt   TEXT,
    besitzer   TEXT,
    besitzerid INTEGER,
    minmax     INTEGER,
    deleted    INTEGER
);

-- VerwaltungDbBib.Team
CREATE TABLE IF NOT EXISTS team (
    teamid             INTEGER PRIMARY KEY,
    turnierid          INTEGER,
    hundefuehrerid     INTEGER,
    hundeid            INTEGER,
    startnummer        INTEGER,
    startposition      INTEGER,
    gl1                INTEGER,
    gl2                INTEGER,
    gl5                INTEGER,
    vk1                INTEGER,
    vk2                INTEGER,
    vk3                INTEGER,
    dk                 INTEGER,
    csc                INTEGER,
    qsc                INTEGER,
    shy                INTEGER,
    hl                 INTEGER,
    cscsection         INTEGER,
    shysection         INTEGER,
    startnr_mannschaft INTEGER,
    cscmannschaft      TEXT,
    shymannschaft      TEXT,
    agility            INTEGER,
    alauf              INTEGER,
    jumping            INTEGER,
    open               INTEGER,
    gruppe             INTEGER,
    bemerkung          TEXT,
    count              INTEGER,
    gebuehr            TEXT,
    ermaessigt         INTEGER,
    bezahlt            INTEGER
);

-- VerwaltungDbBib.Turnier
CREATE TABLE IF NOT EXISTS turnier (
    turnierid      INTEGER PRIMARY KEY,
    veranstalterid INTEGER,
    turnierartid   INTEGER,
    landesgrpid    INTEGER,
    prfltgid       INTEGER,
    bezeichnung    TEXT,
    angelegt       TEXT,
    datum_von      TEXT,
    datum_bis      TEXT,
    datumtag1      TEXT,
    datumtag2      TEXT,
    datumtag3      TEXT,
    datumtag4      TEXT,
    datumtag5      TEXT,
    datumtag6      TEXT,
    datumtag7      TEXT,
    terminschutzid INTEGER,
    ts_days        INTEGER,
    austragungsort TEXT,
    anmerkung      TEXT,
    disziplinen    TEXT,
    klassen        TEXT,
    printed        INTEGER,
    lrids          TEXT
);

-- VerwaltungDbBib.Verein
CREATE TABLE IF NOT EXISTS verein (
    vereinid  INTEGER PRIMARY KEY,
    verein    TEXT,
    verbandid INTEGER,
    ansprech  TEXT,
    strasse   TEXT,
    plz       TEXT,
    ort       TEXT,
    telefon   TEXT,
    email     TEXT,
    web       TEXT
);

-- VerwaltungDbBib.Verband
CREATE TABLE IF NOT EXISTS verband (
    verbandid INTEGER PRIMARY KEY,
    verband   TEXT
);

-- VerwaltungDbBib.Richter
CREATE TABLE IF NOT EXISTS richter (
    richterid     INTEGER PRIMARY KEY,
    vorname       TEXT,
    nachname      TEXT,
    plz           TEXT,
    ort           TEXT,
    strasse       TEXT,
    land          TEXT,
    international INTEGER,
    telefon       TEXT,
    fax           TEXT,
    email         TEXT,
    nummer        TEXT,
    deleted       INTEGER,
    lr            INTEGER
);

-- VerwaltungDbBib.Namen
CREATE TABLE IF NOT EXISTS namen (
    nameid     INTEGER PRIMARY KEY,
    name       TEXT,
    geschlecht TEXT
);

-- VerwaltungDbBib.Rasse
CREATE TABLE IF NOT EXISTS rasse (
    rasseid INTEGER PRIMARY KEY,
    rasse   TEXT,
    art     TEXT
);

-- VerwaltungDbBib.Farbe
CREATE TABLE IF NOT EXISTS farbe (
    farbid INTEGER PRIMARY KEY,
    farbe  TEXT
);

-- VerwaltungDbBib.Gebuehr
CREATE TABLE IF NOT EXISTS gebuehr (
    gebuehrid  INTEGER PRIMARY KEY,
    turnierid  INTEGER,
    turnierart INTEGER,
    standard   TEXT,
    ermaessigt TEXT,
    disziplin  TEXT
);

-- VerwaltungDbBib.TsSet
CREATE TABLE IF NOT EXISTS terminschutzset (
    tssetid   INTEGER PRIMARY KEY,
    turnierid INTEGER,
    tsnr1     TEXT,
    datum1    TEXT,
    tsnr2     TEXT,
    datum2    TEXT,
    tsnr3     TEXT,
    datum3    TEXT,
    tsnr4     TEXT,
    datum4    TEXT,
    tsnr5     TEXT,
    datum5    TEXT,
    tsnr6     TEXT,
    datum6    TEXT,
    tsnr7     TEXT,
    datum7    TEXT
);

-- VerwaltungDbBib.Etiketten
CREATE TABLE IF NOT EXISTS etiketten (
    etikettenid INTEGER PRIMARY KEY,
    sort        INTEGER,
    name        TEXT,
    filename    TEXT,
    top         REAL,
    left        REAL,
    width       REAL,
    height      REAL,
    hbetween    REAL,
    vbetween    REAL,
    kortop      REAL,
    korleft     REAL,
    korwidth    REAL,
    korheight   REAL,
    korhbetween REAL,
    korvbetween REAL,
    cols        INTEGER,
    rows        INTEGER
);

-- VerwaltungDbBib.Ausrichter
CREATE TABLE IF NOT EXISTS ausrichter (
    ausrichterid INTEGER PRIMARY KEY,
    wkid         INTEGER,
    ausrichter   TEXT,
    lgrbid       INTEGER,
    ort          TEXT,
    datum        INTEGER,
    art          TEXT,
    nummer       TEXT,
    prfltg       TEXT,
    adrprfltg    TEXT,
    richter1Id   INTEGER,
    richter2Id   INTEGER,
    richter3Id   INTEGER,
    richter4Id   INTEGER,
    richter5Id   INTEGER,
    richter6Id   INTEGER
);

-- VerwaltungDbBib.Disziplin
CREATE TABLE IF NOT EXISTS disziplinen (
    disziplinid INTEGER PRIMARY KEY,
    kuerzel     TEXT,
    name        TEXT,
    wkart       INTEGER,
    mitnote     INTEGER,
    punktelauf  INTEGER,
    punktetypid INTEGER,
    mitfaktor   INTEGER,
    faktor      TEXT,
    minmsec     TEXT,
    fixed       INTEGER
);

-- VerwaltungDbBib.Import
CREATE TABLE IF NOT EXISTS importfields (
    id        INTEGER PRIMARY KEY,
    fieldname TEXT,
    extfieldname TEXT,
    db        TEXT,
    tablename TEXT
);
-- Feldnamen der B-Sys-Meldedatei (extfieldname) -> Feld und Tabelle (ImportBSys.btnImpBsys_Click)
INSERT OR IGNORE INTO importfields (id, fieldname, extfieldname, db, tablename) VALUES
    (1, 'bezeichnung', 'Turnier', 'Agility-SelraLor', 'turnier'),
    (2, 'datum_von', 'Datum', 'Agility-SelraLor', 'turnier'),
    (3, 'startnr', 'StartNr', 'tt-display-agility', 'ttdisplayteilnehmer'),
    (4, 'vorname', 'Vorname', 'Agility-SelraLor', 'hfb'),
    (5, 'nachname', 'Nachname', 'Agility-SelraLor', 'hfb'),
    (6, 'mitglnr', 'MitglNr', 'Agility-SelraLor', 'hfb'),
    (7, 'verein', 'Verein', 'Agility-SelraLor', 'hfb'),
    (8, 'name', 'Hund', 'Agility-SelraLor', 'hund'),
    (9, 'chipnr', 'ChipNr', 'Agility-SelraLor', 'hund'),
    (10, 'rasse', 'Rasse', 'Agility-SelraLor', 'hund'),
    (11, 'name', 'Klasse', 'tt-display-agility', 'ttdisplayklassen'),
    (12, 'kuerzel', 'Kuerzel', 'tt-display-agility', 'ttdisplaydisziplinen'),
    (13, 'name', 'Disziplin', 'tt-display-agility', 'ttdisplaydisziplinen'),
    (14, 'tag', 'Tag', 'tt-display-agility', 'ttdisplayresults');

-- VerwaltungDbBib.Landesgrp
CREATE TABLE IF NOT EXISTS landesgruppe (
    landesgrpid INTEGER PRIMARY KEY,
    bezeichnung TEXT
);

-- VerwaltungDbBib.Lvb
CREATE TABLE IF NOT EXISTS landesverband (
    lvbid INTEGER PRIMARY KEY,
    name  TEXT
);

-- VerwaltungDbBib.Training
CREATE TABLE IF NOT EXISTS training (
    trainingId INTEGER PRIMARY KEY,
    modusid    INTEGER,
    teamnr     INTEGER,
    teamId     INTEGER,
    hfname     TEXT,
    hundename  TEXT,
    datum      TEXT,
    laufzeit   TEXT,
    abbruch    INTEGER
);

-- VerwaltungDbBib.WkDesc
CREATE TABLE IF NOT EXISTS wk_desc (
    id        INTEGER PRIMARY KEY,
    shortname TEXT,
    longname  TEXT,
    partof    INTEGER
);
