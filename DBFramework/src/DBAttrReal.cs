/*
 * The float counterpart of the integer attribute: it holds one value with its column description
 * and operator, and renders it for SQL and HTML. Text goes through the current culture in both
 * directions, output always has two decimals, and SQL literals get their decimal comma turned into
 * a point.
 */
using System;
using System.Text.RegularExpressions;


namespace DBFramework
{
	
	public class DBAttrReal : DBAttrBasis
	{
		
		protected float attrValue;
		
		public DBAttrReal(DBAttrStatic attrStatic, float attrValue) : base()
		{
			this.attrStatic = attrStatic;
			this.attrValue = attrValue;
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public DBAttrReal() : base()
		{
			vergleichsOperator = DBAttrBasis.EQUAL;
		}
		
		public float realValue()
		{
			return attrValue;
		}
		
		public override void setValue(String stringValue)
		{
			if (stringValue.Equals("")) {
				// Empty input means 0 here, not -1 as for integers, so an empty real is stored as
				// the number 0.
				attrValue = 0;
			} else {
				// Convert.ToSingle parses with the current culture, so "3,5" reads as 3.5 under a
				// decimal-comma culture. Unparsable text throws.
				Single parseFloat = Convert.ToSingle(stringValue);
				attrValue = (Single)parseFloat;
			}
		}
		
		public void  setValue(float attrValue)
		{
			this.attrValue = attrValue;
		}
		
		public override String toString()
		{
			// The "f" format gives two decimals with the culture's separator, so 3.5 becomes
			// "3,50" under a decimal-comma culture.
			return (String.Format("{0:f}", attrValue));
		}
		
		//Methoden fuer html und datsbankoperationen
		public override String toSqlText()
		{
			return toSqlText("=");
		}
		
		public override String toSqlText(String vergleichsOperator)
		{
			return getName() + vergleichsOperator + toSqlWert();
		}
		
		public override String toSqlWert()
		{
			// Commas become points before createSqlLiterals sees the text, so "3,50" turns into
			// "3.50", a number SQL can read.
			return createSqlLiterals(Regex.Replace(String.Format("{0:f}", attrValue), ",", "."));
		}
		
		
		public override String toHtmlAnzeige()
		{
			String ret=toString();
			if(ret.Equals("")) {ret="0,00";}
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
			return "<input name='" + attrStatic.getName() + "' type='text' value='" + getVergleichsOperatorString() + defaultValue + "' size='30'>";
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
