/*
 * Adds change tracking to the timestamp attribute: attrValueDB is the snapshot taken by dbUpdated,
 * and geaendert compares the boxed DateTime values by value. Before the first dbUpdated call, any
 * non-null value counts as changed.
 */
namespace DBFramework;

using DBFramework;
using System;

public partial class DBAttrTimeStampMitDB : DBAttrTimeStamp, DBAttrBasisMitDB
{
	protected ValueType attrValueDB;

	public DBAttrTimeStampMitDB(DBAttrStatic attrStatic, string attrValue)
	{
		// The string must be yyyyMMddHHmmss, as read by toTimeStamp.
		ValueType attrValue2 = toTimeStamp(attrValue);
		this.attrStatic = attrStatic;
		this.attrValue = attrValue2;
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public DBAttrTimeStampMitDB(DBAttrStatic attrStatic, ValueType attrValue)
	{
		this.attrStatic = attrStatic;
		this.attrValue = attrValue;
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public DBAttrTimeStampMitDB()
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
