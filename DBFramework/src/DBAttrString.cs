/*
 * Holds a plain string value and renders it as SQL comparison text, as a SQL literal and in
 * several HTML display or input forms, each built from the name, size and maximum length supplied
 * by attrStatic.
 */
namespace DBFramework;

using DBFramework;
using System;
using System.Net;

public class DBAttrString : DBAttrBasis
{
	protected string attrValue;

	public DBAttrString(DBAttrStatic attrStatic, string attrValue)
	{
		this.attrStatic = attrStatic;
		this.attrValue = attrValue;
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public DBAttrString()
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public override void setValue(string attrValue)
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
		this.attrValue = attrValue;
	}

	public override string toString()
	{
		return attrValue;
	}

	public override string toSqlText()
	{
		return toSqlText("=");
	}

	/// <summary>
	/// A blank or whitespace-only value becomes an empty quoted literal, so name with operator "="
	/// gives name=''; otherwise the operator is followed by toSqlWert.
	/// </summary>
	public override string toSqlText(string vergleichsOperator)
	{
		if (toString().Trim().Equals(""))
		{
			return attrStatic.getName() + vergleichsOperator + "''";
		}

		return attrStatic.getName() + vergleichsOperator + toSqlWert();
	}

	public override string toSqlWert()
	{
		if (toString().Trim().Equals(""))
		{
			return "''";
		}

		// Non-blank text is passed through createSqlLiterals before it is wrapped in single
		// quotes.
		return "'" + createSqlLiterals(toString()) + "'";
	}

	public override string toHtmlAnzeige()
	{
		string text = WebUtility.HtmlEncode(toString());
		// An empty encoded value is replaced by a non-breaking space, so the display output is
		// never empty.
		if (text.Equals(""))
		{
			text = "&nbsp;";
		}

		return text;
	}

	public override string toHtmlEingabe()
	{
		return toHtmlEingabe(toString());
	}

	public override string toHtmlEingabe(string defaultValue)
	{
		return "<input name='" + attrStatic.getName() + "' type='text' value='" + WebUtility.HtmlEncode(defaultValue) + "' size='" + attrStatic.getSize() + "' maxlength='" + attrStatic.getMaxLaenge() + "'>";
	}

	public override string toHtmlEingabeSuchparameter()
	{
		return toHtmlEingabeSuchparameter(toString());
	}

	public override string toHtmlEingabeSuchparameter(string defaultValue)
	{
		// The search field has a fixed width of 30 and no maximum length, unlike toHtmlEingabe.
		return "<input name='" + attrStatic.getName() + "' type='text' value='" + WebUtility.HtmlEncode(defaultValue) + "' size='30'>";
	}

	public override string toHtmlEingabeHidden()
	{
		return toHtmlEingabeHidden(toString());
	}

	public override string toHtmlEingabeHidden(string defaultValue)
	{
		return "<input name='" + attrStatic.getName() + "' type='hidden' value='" + WebUtility.HtmlEncode(defaultValue) + "' size='40'>";
	}
}
