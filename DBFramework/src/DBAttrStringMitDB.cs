/*
 * Adds change tracking to a string attribute: attrValueDB keeps the value recorded at the last
 * dbUpdated call, and geaendert compares the current value with it, treating two nulls as
 * unchanged.
 */
namespace DBFramework;

using DBFramework;
using System;

public class DBAttrStringMitDB : DBAttrString, DBAttrBasisMitDB
{
	protected string attrValueDB;

	public DBAttrStringMitDB(DBAttrStatic attrStatic, string attrValue)
	{
		this.attrStatic = attrStatic;
		this.attrValue = attrValue;
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public DBAttrStringMitDB()
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public virtual bool geaendert()
	{
		if (attrValue == null)
		{
			return null != attrValueDB;
		}

		return !attrValue.Equals(attrValueDB);
	}

	public virtual void dbUpdated()
	{
		attrValueDB = attrValue;
	}
}
