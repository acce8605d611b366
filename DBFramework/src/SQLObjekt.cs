/*
 * Reads and writes rows of an SQLite table for objects whose subclasses supply the table name and
 * an ordered attribute list. syncMitDB picks insert, update or delete by the object's status; each
 * of these builds SQL text from the attributes, runs it on the DBConnect's SQLiteConnection, and
 * calls the matching ...OK hook only when at least one row was affected. Static helpers build
 * SELECT statements from lists of search attributes and an optional raw where clause, and return
 * the rows as a DataTable. A closed connection is opened on demand and closed afterwards, except
 * for "Data Source=:memory:", because an in-memory SQLite database exists only while its
 * connection stays open.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;

namespace DBFramework {
	public abstract class SQLObjekt : DBObjekt {
		
		/// <summary>
		/// Static, so one counter is shared by all subclasses; rsClose only ever increments it.
		/// </summary>
		private static int rsCloseZaehler = 0;//diese Werte kann allgemein gesetzt werden, sind aber für alle klassen gleich
		private static int rsCloseZaehlerMax = 10000;//beobachtet wird das RSET globaler verwendung
		
		private static SQLiteConnection con = null;	
		/// <summary>
		/// Static and shared by every subclass: sucheGroesstenWertInDB1, sucheKleinstenWertInDB1
		/// and sucheGroesstenWertInDB2 replace it, so each call overwrites the previous result.
		/// </summary>
		protected static DataTable rs = null;
		
		
		protected int result;
		
		/// <summary>
		/// The order matters: insert treats element 0 as the generated key when it is a DBAttrInt
		/// holding -1.
		/// </summary>
		protected override abstract ArrayList getAttrVector();
		protected abstract string getTableName();
		
		
		public override abstract ArrayList sucheInDB(DBConnect dbCon, ArrayList suchparameter);
		
		
		/// <summary>
		/// Joins toSqlText() of the selected attributes with the separator, then strips the last
		/// separator, e.g. A and B with " AND " give "A AND B AND " and then "A AND B". With
		/// nothing selected the result is "".
		/// </summary>
		private String syncMitDBSqlText(bool schluesselAttribute, bool nichtschluesselAttribute, String trenner) {
			ArrayList attrVector = getAttrVector();
			String text = "";
			
			foreach(DBAttrBasis attr in attrVector) {
				if((attr.istSchluessel() && schluesselAttribute)
				   || (!attr.istSchluessel() && nichtschluesselAttribute)) {
					text = text + attr.toSqlText() + trenner;
				}
			}
			// The guard is needed because Substring with a negative length throws on an empty
			// text.
			if(!text.Equals("")) {text = text.Substring(0,text.Length-trenner.Length);}
			
			return text;
		}
		
		
		/// <summary>
		/// The column list takes every attribute, but the value list takes only the selected ones,
		/// so the two lists match only when both flags are true, as syncMitDBEinfuegen passes them.
		/// The result has the form "(a,b) VALUES (x,y)".
		/// </summary>
		private String syncMitDBSqlEinfuegenText(bool schluesselAttribute, bool nichtschluesselAttribute, String trenner) {
			ArrayList attrVector = getAttrVector();
			String texttl = "(";
			String texttr = "(";
			
			DBAttrBasis attr;
			for(int i = 0; i < attrVector.Count; i++) {
				attr = (DBAttrBasis)attrVector[i];
				texttl = texttl + attr.getName() + trenner;
				if((attr.istSchluessel() && schluesselAttribute)
				   || (!attr.istSchluessel() && nichtschluesselAttribute)) {
					texttr = texttr + attr.toSqlWert() + trenner;
				}
			}
			// At least one attribute is needed, otherwise the cut removes the opening bracket
			// itself.
			texttl = texttl.Substring(0,texttl.Length-trenner.Length) + ")";
			texttr = texttr.Substring(0,texttr.Length-trenner.Length) + ")";
			// A first value of -1 becomes NULL so that SQLite generates the key, e.g. "(-1,'x')"
			// becomes "(NULL,'x')". The match needs the separator after -1, so a single-column
			// "(-1)" and values like "(-10," stay unchanged.
			texttr = texttr.Replace("(-1"+trenner,"(NULL"+trenner);
			return texttl + " VALUES " + texttr;
		}
		
		
		protected override void syncMitDBEinfuegen(DBConnect dbCon) {
			SQLiteCommand cmd = null;
			
			cmd = new SQLiteCommand("INSERT INTO "+getTableName()+" "+syncMitDBSqlEinfuegenText(true, true, ","), dbCon.getCon());
			
			try {
				if(dbCon.getCon().State == System.Data.ConnectionState.Closed) {
					cmd.Connection.Open();
				}
				int x = cmd.ExecuteNonQuery();
				// LastInsertRowId belongs to the connection, so it is read here, before the
				// connection may be closed below; only a key still holding -1 is replaced.
				DBAttrInt schluessel = getAttrVector()[0] as DBAttrInt;
				if(x > 0 && schluessel != null && schluessel.intValue() == -1) {
					schluessel.setValue((int)cmd.Connection.LastInsertRowId);//vom DBMS generierten Schluessel uebernehmen
				}
				
				if(!dbCon.getCon().ConnectionString.Equals("Data Source=:memory:")) {
					
					cmd.Connection.Close();
				}
				if (x > 0) {
					// The hook runs only when the INSERT affected a row.
					syncMitDBEinfuegenOK(dbCon);
				}
				cmd.Dispose();
				
			} catch (Exception e) {
				e.ToString();
				// The exception is rethrown unchanged; in that case the connection is neither
				// closed nor the command disposed here.
				throw;
			}
			
		}//syncMitDBEinfuegen
		
		protected override void syncMitDBAendern(DBConnect dbCon) {
			SQLiteCommand cmd;
			// Gives "UPDATE t SET <non-key attributes joined by ', '> WHERE <key attributes joined
			// by ' AND '>", so the key attributes pick out the row.
			cmd = new SQLiteCommand("UPDATE "+getTableName()+" SET "+ syncMitDBSqlText(false, true, ", ") +" WHERE " + syncMitDBSqlText(true, false, " AND "), dbCon.getCon());
			try {
				if(dbCon.getCon().State == System.Data.ConnectionState.Closed) {
					cmd.Connection.Open();
				}
				int x = cmd.ExecuteNonQuery();
				
				String d = dbCon.getCon().ConnectionString;
				if(!d.Equals("Data Source=:memory:")) {
					cmd.Connection.Close();
				}
				
				if (x > 0) {
					syncMitDBAendernOK(dbCon);
				}
				
				// The command is disposed only for a database that is not in memory.
				if(!d.Equals("Data Source=:memory:")) {
					if(cmd != null) {cmd.Dispose();}
				}
				
			} catch (Exception e) {
				e.ToString();
				throw;
			}
		}//syncMitDBAendern
		
		protected override void syncMitDBLoeschen(DBConnect dbCon) {
			SQLiteCommand cmd=null;
			
			// Deletes the rows whose key attributes all match.
			cmd = new SQLiteCommand("DELETE FROM "+getTableName()+" WHERE " + syncMitDBSqlText(true, false, " AND "), dbCon.getCon());
			
			try {
				if(dbCon.getCon().State == System.Data.ConnectionState.Closed) {
					cmd.Connection.Open();
				}
				int x = cmd.ExecuteNonQuery();
				
				String d = dbCon.getCon().ConnectionString;
				if(!d.Equals("Data Source=:memory:")) {
					cmd.Connection.Close();
				}
				
				if (x > 0) {
					syncMitDBLoeschenOK(dbCon);
				}
				if(!d.Equals("Data Source=:memory:")) {
					if(cmd != null) { cmd.Dispose();}
				}
			} catch (Exception e) {
				e.ToString();
				throw;
			}
			
		}
		
		/// <summary>
		/// Same search as the overload below, but it selects "*, aggFunk" when an aggregate is
		/// given and does not catch exceptions. DataAdapter.Fill opens a closed connection itself
		/// and closes it again afterwards.
		/// </summary>
		protected static DataTable sucheInDB(DBConnect dbCon, ArrayList suchAttribute, String aggFunk, String whereClause, String tableName) {
			DBAttrBasis attr;
			String opString = "";
			String junkString = "";
			
			String retParam="*";
			
			if(!String.IsNullOrEmpty(aggFunk))
				retParam = "*, "+aggFunk;
			
			String sqlStatement="SELECT "+retParam+" FROM "+tableName;
			if(suchAttribute.Count>0) {
				sqlStatement+=" WHERE ";
			}
			
			
			for(int i = 0; i < suchAttribute.Count; i++) {
				
				// From the second element on the connector is " AND ".
				if(i > 0) {junkString = " AND ";}
				// Only objects whose direct base class is DBFramework.DBAttrBasis add a condition;
				// any other element is skipped.
				if(((String)suchAttribute[i].GetType().BaseType.ToString()).CompareTo("DBFramework.DBAttrBasis") == 0) {
					attr = (DBAttrBasis)suchAttribute[i];
					int vo = attr.getVergleichsOperator();
					String attrstring = attr.toString();
					// opString is declared outside the loop, so an unmatched operator code keeps
					// the operator of the previous attribute.
					switch(vo) {
						case DBAttrBasis.LESS:          opString = "<"; break;
						case DBAttrBasis.LESSEQUAL:     opString = "<=";break;
						case DBAttrBasis.EQUAL:         opString = "="; break;
						case DBAttrBasis.NOTEQUAL:      opString = "!=";break;
						case DBAttrBasis.GREATEREQUAL:  opString = ">=";break;
						case DBAttrBasis.GREATER:       opString = ">"; break;
						case DBAttrBasis.LIKE:          opString = " LIKE "; attr.setValue("%"+attrstring+"%");break;
						case DBAttrBasis.CONTAINS:      opString = " LIKE ";break;
					}
					// If an earlier condition already rendered this column as "name=", the
					// connector becomes " OR ", so two equality conditions on one column are
					// alternatives, e.g. "status=1 OR status=2".
					if(sqlStatement.IndexOf(attr.getName()+"=") > -1) {
						junkString = " OR ";
					}
					sqlStatement+=junkString;
					// A value rendered as "null" becomes "IS null" for "=" and "IS NOT null" for
					// every other operator.
					if (attr.toSqlWert() == "null") {
						if (opString.Equals("=")) {
							sqlStatement+=attr.getName()+" IS null";
						} else {
							sqlStatement+=attr.getName()+" IS NOT null";
						}
					} else {
						attr.setValue(attrstring);//wichtig zb: ein string der DBAttrInt repräsentiert kann nur durch attr.toString() in string umgewandelt werden, aber das + zeichen kann auch ein Plus-String sein nur die SQL Methoden zb toStringSql wandeln bei int 1+ -> 1 both toString zeigen das gleiche an hier ist es aber falsch
						// "!=" is rendered as NOT around the equality condition, e.g. " NOT a=1".
						if (opString.Equals("!=")) {
							sqlStatement+=" NOT "+attr.toSqlText("=");
						} else {
							sqlStatement+=attr.toSqlText(opString);
						}
					}
					// Restores the value after the statement is built, so the caller's attribute
					// keeps its value even after the LIKE case changed it.
					attr.setValue(attrstring);//wichtig zb: ein string der DBAttrInt repräsentiert kann nur durch attr.toString() in string umgewandelt werden, aber das + zeichen kann auch ein Plus-String sein nur die SQL Methoden zb toStringSql wandeln bei int 1+ -> 1 both toString zeigen das gleiche an hier ist es aber falsch
				}
				
			}/*/for*/
			
			// A clause starting with a space is appended as it stands, so the caller writes its
			// own connector, e.g. " OR x=1". Otherwise " AND " is added, or " WHERE " when there
			// are no attributes: "x>1" alone gives "SELECT * FROM t WHERE x>1".
			if(!String.IsNullOrWhiteSpace(whereClause)) {
				
				if(suchAttribute.Count > 0) {
					if(whereClause.StartsWith(" ")) {
						sqlStatement=sqlStatement+whereClause;
					} else {
						sqlStatement=sqlStatement+" AND "+whereClause;
					}
				} else {
					if(whereClause.StartsWith(" ")) {
						sqlStatement=sqlStatement+whereClause;
					} else {
						sqlStatement=sqlStatement+" WHERE "+whereClause;
					}
				}
			}
			
			
			DataTable table=new DataTable();
			
			SQLiteConnection dbConstmt=dbCon.getCon();
			SQLiteCommand cmd=new SQLiteCommand(sqlStatement, dbConstmt);
			
			SQLiteDataAdapter adap=new SQLiteDataAdapter(cmd);
			adap.Fill(table);
			
			cmd.Dispose();
			adap.Dispose();
			
			
			return table;
			
		}
		
		
		/// <summary>
		/// Unlike the overload above, it joins every condition with AND without checking for
		/// repeated columns, and it opens the connection itself when it is closed.
		/// </summary>
		protected static DataTable sucheInDB(DBConnect dbCon, ArrayList suchAttribute, String whereClause, String tableName) {
			DBAttrBasis attr;
			String opString = "";
			
			String retParam="*";
			
			String sqlStatement="SELECT "+retParam+" FROM "+tableName;
			if(suchAttribute.Count>0) {
				sqlStatement+=" WHERE ";
			}
			
			
			for(int i = 0; i < suchAttribute.Count; i++) {
				
				if(i > 0) {sqlStatement+=" AND ";}
				if(((String)suchAttribute[i].GetType().BaseType.ToString()).CompareTo("DBFramework.DBAttrBasis") == 0) {
					attr = (DBAttrBasis)suchAttribute[i];
					int vo = attr.getVergleichsOperator();
					String attrstring = attr.toString();
					switch(vo) {
						case DBAttrBasis.LESS:          opString = "<"; break;
						case DBAttrBasis.LESSEQUAL:     opString = "<=";break;
						case DBAttrBasis.EQUAL:         opString = "="; break;
						case DBAttrBasis.NOTEQUAL:      opString = "!=";break;
						case DBAttrBasis.GREATEREQUAL:  opString = ">=";break;
						case DBAttrBasis.GREATER:       opString = ">"; break;
						case DBAttrBasis.LIKE:          opString = " LIKE "; attr.setValue("%"+attrstring+"%");break;
						case DBAttrBasis.CONTAINS:      opString = " LIKE ";break;
					}
					if (attr.toSqlWert() == "null") {
						if (opString.Equals("=")) {
							sqlStatement+=attr.getName()+" IS null";
						} else {
							sqlStatement+=attr.getName()+" IS NOT null";
						}
					} else {
						attr.setValue(attrstring);//wichtig zb: ein string der DBAttrInt repräsentiert kann nur durch attr.toString() in string umgewandelt werden, aber das + zeichen kann auch ein Plus-String sein nur die SQL Methoden zb toStringSql wandeln bei int 1+ -> 1 both toString zeigen das gleiche an hier ist es aber falsch
						if (opString.Equals("!=")) {
							sqlStatement+=" NOT "+attr.toSqlText("=");
						} else {
							sqlStatement+=attr.toSqlText(opString);
						}
					}
					attr.setValue(attrstring);//wichtig zb: ein string der DBAttrInt repräsentiert kann nur durch attr.toString() in string umgewandelt werden, aber das + zeichen kann auch ein Plus-String sein nur die SQL Methoden zb toStringSql wandeln bei int 1+ -> 1 both toString zeigen das gleiche an hier ist es aber falsch
				}
				
			}/*/for*/
			
			if(!String.IsNullOrEmpty( whereClause)) {
				
				if(suchAttribute.Count > 0) {
					if(whereClause.StartsWith(" ")) {
						sqlStatement=sqlStatement+whereClause;
					} else {
						sqlStatement=sqlStatement+" AND "+whereClause;
					}
				} else {
					if(whereClause.StartsWith(" ")) {
						sqlStatement=sqlStatement+whereClause;
					} else {
						sqlStatement=sqlStatement+" WHERE "+whereClause;
					}
				}
			}
			
			
			DataTable table=new DataTable();
			try {
				SQLiteConnection dbConstmt=dbCon.getCon();
				SQLiteCommand cmd=new SQLiteCommand(sqlStatement, dbConstmt);
				if(dbConstmt.State == System.Data.ConnectionState.Closed) {
					cmd.Connection.Open();
				}
				
				SQLiteDataAdapter adap=new SQLiteDataAdapter(cmd);
				adap.Fill(table);
				
				cmd.Dispose();
				adap.Dispose();
				
				
			} catch (Exception e) {
				e.ToString();
				// Any failure is swallowed and the table is returned as filled so far, so an empty
				// result and an error look the same to the caller.
				return table;
			}
			
			return table;
		}//sucheInDB
		
		/// <summary>
		/// Returns all rows that match every attribute, sorted by orderAttrName in descending
		/// order, so row 0 holds the largest value; the table is also kept in the shared rs.
		/// </summary>
		protected static DataTable sucheGroesstenWertInDB1(DBConnect dbCon, String orderAttrName, ArrayList suchAttribute, String tableName) {
			String sqlStatement="SELECT * FROM "+tableName+" WHERE ";
			for(int i = 0; i < suchAttribute.Count; i++) {
				if(((String)suchAttribute[i].GetType().BaseType.ToString()).CompareTo("DBFramework.DBAttrBasis") == 0) {
					DBAttrBasis attr = (DBAttrBasis)suchAttribute[i];
					sqlStatement=sqlStatement+attr.toSqlText()+" AND ";
				}
			} /*for*/
			// Removes the trailing " AND " (5 characters), or " WHERE " (7 characters) when there
			// are no attributes, e.g. "SELECT * FROM t WHERE a=1 AND " becomes "SELECT * FROM t
			// WHERE a=1".
			if(suchAttribute.Count>0) {
				sqlStatement=sqlStatement.Substring(0,sqlStatement.Length-5);
			} else {
				sqlStatement=sqlStatement.Substring(0,sqlStatement.Length-7);
			}
			sqlStatement=sqlStatement+" order by "+orderAttrName+" desc";
			rs = new DataTable();
			
			SQLiteConnection dbConstmt=dbCon.getCon();
			SQLiteCommand cmd=new SQLiteCommand(sqlStatement, dbConstmt);
			
			SQLiteDataAdapter adap=new SQLiteDataAdapter(cmd);
			adap.Fill(rs);
			
			cmd.Dispose();
			adap.Dispose();
			
			return rs;
			
		}//sucheGroessteInDBWert1
		
		/// <summary>
		/// Like sucheGroesstenWertInDB1 but in ascending order, so row 0 holds the smallest value.
		/// </summary>
		protected static DataTable sucheKleinstenWertInDB1(DBConnect dbCon, String orderAttrName, ArrayList suchAttribute, String tableName) {
			String sqlStatement="SELECT * FROM "+tableName+" WHERE ";
			for(int i = 0; i < suchAttribute.Count; i++) {
				if(((String)suchAttribute[i].GetType().BaseType.ToString()).CompareTo("DBFramework.DBAttrBasis") == 0) {
					DBAttrBasis attr = (DBAttrBasis)suchAttribute[i];
					sqlStatement=sqlStatement+attr.toSqlText()+" AND ";
				}
			} //for
			if(suchAttribute.Count>0) {
				sqlStatement=sqlStatement.Substring(0,sqlStatement.Length-5);
			} else {
				sqlStatement=sqlStatement.Substring(0,sqlStatement.Length-7);
			}
			sqlStatement=sqlStatement+" order by "+orderAttrName;
			rs = new DataTable();
			
			SQLiteConnection dbConstmt=dbCon.getCon();
			SQLiteCommand cmd=new SQLiteCommand(sqlStatement, dbConstmt);
			
			SQLiteDataAdapter adap=new SQLiteDataAdapter(cmd);
			adap.Fill(rs);
			
			cmd.Dispose();
			adap.Dispose();
			return rs;
			
		}//sucheKleinsteInDBWert1
		
		
		protected static String sucheGroesstenWertInDB2(DBConnect dbCon, String orderAttrName, ArrayList suchAttribute, String tableName) {
			// The MAX column gets the attribute's name as its alias, so the result can be read
			// from rs under that column name.
			String sqlStatement="SELECT MAX("+orderAttrName+") "+orderAttrName+" FROM "+tableName;
			for(int i = 0; i < suchAttribute.Count; i++) {
				if(((String)suchAttribute[i].GetType().BaseType.ToString()).CompareTo("DBFramework.DBAttrBasis") == 0) {
					DBAttrBasis attr = (DBAttrBasis)suchAttribute[i];
					// Uses the position in the list, not a count of conditions already added, to
					// decide between WHERE and AND.
					if(i == 0) {
						sqlStatement=sqlStatement+" WHERE ";
					} else {
						sqlStatement=sqlStatement+" AND ";
					}
					sqlStatement=sqlStatement+attr.toSqlText();
				}
			} //for
			
			rs = executeQuery(dbCon, sqlStatement, 1);
			
			// The method itself returns null; the maximum is only available through rs.
			return null;
		}//sucheGroesstenWertInDB2
		
		
		protected static void rsClose(DataTable rs) {
			rsCloseZaehler = rsCloseZaehler + 1;
		}
		
		/// <summary>
		/// Other statuses do nothing. If an operation throws, the status is not changed; when it
		/// succeeds, the status is set even if no row was affected.
		/// </summary>
		public override void syncMitDB(DBConnect dbCon)
		{
			switch (getStatus())
			{
				case STATUS_GEAENDERT: syncMitDBAendern(dbCon);
					DBObjekt.status = STATUS_INDB;break;
				case STATUS_NEU: syncMitDBEinfuegen(dbCon);
					DBObjekt.status = STATUS_INDB;break;
				case STATUS_LOESCHEN: syncMitDBLoeschen(dbCon);
					DBObjekt.status = STATUS_GELOESCHT; break;
			}//switch
			
		}//syncMitDB
		
		
		// eine Tabelle mit den Spalten der Zeile, die nur diese Zeile enthaelt: der Konstruktor eines Objekts liest Zeile 0
		protected static DataTable einzelZeile(DataRow row)
		{
			DataTable tabelle = row.Table.Clone();
			tabelle.ImportRow(row);
			return tabelle;
		}

		/// <summary>
		/// Opens a closed connection, fills a table with the result, and then closes the connection
		/// unless the database is in memory; exceptions are rethrown.
		/// </summary>
		public static DataTable executeQuery(DBConnect dbCon, String sqlText, int maxRows)
		{
			SQLiteCommand cmd=null;
			SQLiteDataAdapter adap = null;
			DataTable ret = new DataTable();
			try
			{
				SQLiteConnection dbConstmt=dbCon.getCon();
				cmd = new SQLiteCommand(sqlText, dbConstmt);
				if(dbConstmt.State == System.Data.ConnectionState.Closed) {
					cmd.Connection.Open();
				}
				adap = new SQLiteDataAdapter(cmd);
				adap.Fill(ret);
				
			} catch (Exception e)
			{
				e.ToString();
				throw;
			}
			
			if(!dbCon.getCon().ConnectionString.Equals("Data Source=:memory:")) {
				cmd.Connection.Close();
			}
			
			if(cmd != null) {cmd.Dispose();}
			if (adap != null) {adap.Dispose();}
			
			return ret;
		}//executeQuery
		
		
		
		/// <summary>
		/// Returns the number of affected rows; a connection opened here is left open.
		/// </summary>
		public static int executeUpdate(DBConnect dbCon, String sqlText)
		{
			int ret=0;
			SQLiteConnection dbConstmt=dbCon.getCon();
			SQLiteCommand cmd=new SQLiteCommand(sqlText, dbConstmt);
			if(dbConstmt.State == System.Data.ConnectionState.Closed) {
				cmd.Connection.Open();
			}
			ret = cmd.ExecuteNonQuery();
			if(cmd != null) {cmd.Dispose();}
			return ret;
		}//executeUpdate
		
		/// <summary>
		/// Runs the statement through ExecuteReader and discards the reader; the connection stays
		/// open.
		/// </summary>
		public static void executeDelete(DBConnect dbCon, String sqlText)
		{
			SQLiteConnection dbConstmt=dbCon.getCon();
			SQLiteCommand cmd=new SQLiteCommand(sqlText, dbConstmt);
			if(dbConstmt.State == System.Data.ConnectionState.Closed) {
				dbConstmt.Open();
			}
			cmd.ExecuteReader();
			if(cmd != null) { cmd.Dispose(); }
		}//executeDelete
		
		
		
	}//class
}//namespace
