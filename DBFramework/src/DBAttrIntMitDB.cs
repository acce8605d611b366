/*
 * An integer attribute that also keeps the value last written to the database, so callers can ask
 * whether it has changed since then.
 */
namespace DBFramework
{
	public class DBAttrIntMitDB : DBAttrInt, DBAttrBasisMitDB
	{
		
		/// <summary>
		/// Starts at 0, so a value of 5 reports changed until dbUpdated copies it here.
		/// </summary>
		protected int attrValueDB;
		
		public DBAttrIntMitDB(DBAttrStatic attrStatic, int attrValue) : base()
		{
			this.attrStatic = attrStatic;
			this.attrValue = attrValue;
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public DBAttrIntMitDB() : base()
		{
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public virtual bool geaendert()
		{
			return attrValue != attrValueDB ? true : false;
		}
		
		public virtual void  dbUpdated()
		{
			attrValueDB = attrValue;
		}
		
	}
}
