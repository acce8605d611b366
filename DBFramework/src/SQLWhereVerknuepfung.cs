/*
 * Combines a list of WHERE-clause parts with AND, OR, NOT or NATIVE into one bracketed condition;
 * since entries may themselves be SQLWhereVerknuepfung objects, conditions can nest.
 */
namespace DBFramework;

using DBFramework;
using System;
using System.Collections;

public class SQLWhereVerknuepfung : IFWhereClause
{
	private int verknuepfungsart;

	public static int AND;

	public static int OR;

	public static int NOT;

	public static int NATIVE;

	public static ArrayList liste;

	private ArrayList eintraege;

	/// <summary>
	/// An unknown code leaves verknuepfungsart at 0, which gives no brackets and joins entries with
	/// AND. Every constructor call overwrites the static liste.
	/// </summary>
	public SQLWhereVerknuepfung(ArrayList liste, int verknuepfungsart)
	{
		SQLWhereVerknuepfung.liste = liste;
		this.eintraege = liste;
		if (verknuepfungsart == AND || verknuepfungsart == OR || verknuepfungsart == NOT || verknuepfungsart == NATIVE)
		{
			this.verknuepfungsart = verknuepfungsart;
		}
	}

	public ArrayList getListe()
	{
		return eintraege;
	}

	public int getVerknuepfungsart()
	{
		return verknuepfungsart;
	}

	public virtual string toWhereClauseString()
	{
		// A null or empty list yields an empty string instead of empty brackets.
		if (eintraege != null && eintraege.Count != 0)
		{
			string whereClause = "";
			switch (verknuepfungsart)
			{
				case 1:
					whereClause += "(";
					break;
				case 2:
					whereClause += "(";
					break;
				case 3:
					whereClause += "NOT (";
					break;
				case 4:
					whereClause += "NATIVE (' ";
					break;
			}

			bool first = true;
			int i = 0;
			if (i < eintraege.Count)
			{
				do
				{
					// Entries that are not IFWhereClause are skipped and do not count as the first
					// entry.
					if (eintraege[i] is IFWhereClause)
					{
						if (first)
						{
							first = false;
						}
						else
						{
							// NOT also joins its entries with AND, so NOT over a and b gives NOT
							// (a AND b).
							string operatorText = " AND ";
							if (verknuepfungsart == OR)
							{
								operatorText = " OR ";
							}

							whereClause += operatorText;
						}

						string clause = ((IFWhereClause)eintraege[i]).toWhereClauseString();
						if (verknuepfungsart == NATIVE)
						{
							// Under NATIVE each single quote is doubled, e.g. a='x' becomes
							// a=''x''; the search resumes two places on, so the new pair is not
							// matched again.
							int quoteIndex = clause.IndexOf("'");
							if (quoteIndex >= 0)
							{
								do
								{
									clause = clause.Substring(0, quoteIndex) + "''" + clause.Substring(quoteIndex + 1);
									quoteIndex = clause.IndexOf("'", quoteIndex + 2);
								}
								while (quoteIndex >= 0);
							}
						}

						whereClause += clause;
					}

					i++;
				}
				while (i < eintraege.Count);
			}

			switch (verknuepfungsart)
			{
				case 1:
					whereClause += ")";
					break;
				case 2:
					whereClause += ")";
					break;
				case 3:
					whereClause += ")";
					break;
				case 4:
					whereClause += " ')";
					break;
			}

			return whereClause;
		}

		return "";
	}

	static SQLWhereVerknuepfung()
	{
		AND = 1;
		OR = 2;
		NOT = 3;
		NATIVE = 4;
		liste = null;
	}
}
