/*
 * A float attribute that keeps the last stored value beside it for change detection.
 */
namespace DBFramework
{
	public class DBAttrRealMitDB : DBAttrReal, DBAttrBasisMitDB
	{
		
		protected float attrValueDB;
		
		public DBAttrRealMitDB(DBAttrStatic attrStatic, float attrValue) : base()
		{
			this.attrStatic = attrStatic;
			this.attrValue = attrValue;
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		/// <summary>
		/// The double is narrowed to float, so any digits beyond float precision are lost.
		/// </summary>
		public DBAttrRealMitDB(DBAttrStatic attrStatic, double attrValue) : this(attrStatic, (float)attrValue)
		{
		}
		
		public DBAttrRealMitDB() : base()
		{
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public virtual bool geaendert()
		{
			// This is an exact float comparison, so any difference counts as a change.
			return attrValue != attrValueDB ? true : false;
		}
		
		public virtual void  dbUpdated()
		{
			attrValueDB = attrValue;
		}
		
	}
}
