/*
 * Holds one Int32 column value together with its static column description and a comparison
 * operator, and renders it as SQL comparison text, a SQL literal, display text or HTML input
 * fields. Every no-argument rendering goes through toString, so the value set last is what appears
 * in SQL and forms. Empty input text is stored as -1, which the insert code turns into NULL.
 */
using System;
namespace DBFramework
{
	
	public class DBAttrInt : DBAttrBasis
	{
		
		protected Int32 attrValue;
		
		public DBAttrInt(DBAttrStatic attrStatic, Int32 attrValue) : base()
		{
			this.attrStatic = attrStatic;
			this.attrValue = attrValue;
			// EQUAL is the default, so a search built from this attribute compares with "=" unless
			// another operator is given.
			this.vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public DBAttrInt(DBAttrStatic attrStatic, Int32 attrValue, int vergleichsOperator) : this(attrStatic, attrValue)
		{
			this.vergleichsOperator = vergleichsOperator;
		}
		
		public DBAttrInt() : base()
		{

			this.vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public Int32 intValue()
		{
			return attrValue;
		}
		
		public override void setValue(String stringValue)
		{
			// Empty text becomes -1. Any other text must parse as an integer, so "12" gives 12
			// while "abc" makes Convert.ToInt32 throw.
			if(stringValue.Equals("")) {
				attrValue = -1;
			} else{
				attrValue = System.Convert.ToInt32(stringValue);
			}
		}
		
		public void  setValue(Int32 attrValue)
		{
			this.attrValue = attrValue;
		}
		
		public override String toString()
		{
			return String.Format("{0}", attrValue);
		}
		
		// Methoden fuer html und datsbankoperationen
		public override String toSqlText()
		{
			return toSqlText("=");
		}
		
		public override String toSqlText(String vergleichsOperator)
		{
			// With "<" the result is the column name, "<" and the literal from toSqlWert, joined
			// without spaces.
			return getName() + vergleichsOperator + toSqlWert();
		}
		
		public override String toSqlWert()
		{
			return createSqlLiterals(String.Format("{0}", attrValue));
		}
		
		public override String toHtmlAnzeige()
		{
			String ret=toString();
			// A non-breaking space keeps an HTML table cell from collapsing when the text is
			// empty.
			if(ret.Equals("")) {ret="&nbsp;";}
			return ret;
		}
		
		public override String toHtmlEingabe()
		{
			return toHtmlEingabe(toString());
		}
		
		public override String toHtmlEingabe(String defaultValue)
		{
			return "<input name='" + getName() + "' type='text' value='" + defaultValue + "' size='5'>";
		}
		
		public override String toHtmlEingabeSuchparameter()
		{
			return toHtmlEingabeSuchparameter(toString());
		}
		
		public override String toHtmlEingabeSuchparameter(String defaultValue)
		{
			// The search field is size 30 rather than 5 because it carries the operator text in
			// front of the value.
			return "<input name='" + attrStatic.getName() + "' type='text' value='" + getVergleichsOperatorString() + defaultValue + "' size='30'>";//Vergleichsoperator vor den Suchstring setzen
		}
		
		public override String toHtmlEingabeHidden()
		{
			return toHtmlEingabeHidden(toString());
		}
		
		public override String toHtmlEingabeHidden(String defaultValue)
		{
			return "<input name='" + getName() + "' type='hidden' value='" + defaultValue + "' size='5'>";
		}
		
	}
}
