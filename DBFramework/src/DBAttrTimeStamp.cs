/*
 * Holds a date-time value, boxed as ValueType, and converts it from and to several text forms.
 * toTimeStamp and setValueToEingabe read compact yyyyMMddHHmmss text, setValue(string) reads short
 * or dotted day-month-year dates, and toString writes dd.MM.yyyy HH:mm:ss. The string setters end
 * in setValue(ValueType), so the SQL and HTML methods all read the same stored value through
 * toString. Null, LEERSTRING and unsupported input store LEERTIMESTAMP, which toString renders as
 * an empty string.
 */
namespace DBFramework;

using DBFramework;
using System;

public partial class DBAttrTimeStamp : DBAttrBasis
{
	protected ValueType attrValue;

	public DBAttrTimeStamp(DBAttrStatic attrStatic, ValueType attrValue)
	{
		this.attrStatic = attrStatic;
		this.attrValue = attrValue;
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	public DBAttrTimeStamp()
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
	}

	/// <summary>
	/// Parses a 14-digit yyyyMMddHHmmss string, e.g. 20240305143000 gives 5 March 2024 14:30:00,
	/// and also stores the result in attrValue.
	/// </summary>
	public ValueType toTimeStamp(string datum)
	{
		ValueType result;
		DateTime dateTime = default(DateTime);
		int year = Convert.ToInt32(datum.Substring(0, 4));
		int month = Convert.ToInt32(datum.Substring(4, 2));
		int day = Convert.ToInt32(datum.Substring(6, 2));
		int hour = Convert.ToInt32(datum.Substring(8, 2));
		int minute = Convert.ToInt32(datum.Substring(10, 2));
		int second = Convert.ToInt32(datum.Substring(12));
		dateTime = new DateTime(year, month, day, hour, minute, second);
		result = dateTime;
		attrValue = result;
		return result;
	}

	public ValueType toTimeStamp()
	{
		return attrValue;
	}

	/// <summary>
	/// Accepts input of length 6, 7, 8, 9, 10 or 19 and rewrites it step by step into dd.MM.yyyy
	/// HH:mm:ss before parsing. The branches run in sequence on the rewritten text, so one input
	/// can pass through several of them.
	/// </summary>
	public override void setValue(string stringValue)
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
		if (stringValue != null && !stringValue.Equals(DBAttrBasis.LEERSTRING))
		{
			if (stringValue.Length == 6 || stringValue.Length == 7 || stringValue.Length == 8 || stringValue.Length == 9 || stringValue.Length == 10 || stringValue.Length == 19)
			{
				int dotIndex = stringValue.IndexOf(".");
				// A one-digit day is padded, so 1.2.24 becomes 01.2.24 and the later branches can
				// rely on a two-character day; dotIndex keeps the position found in the original
				// input.
				if (dotIndex == 1)
				{
					stringValue = "0" + stringValue;
				}

				// Seven characters mean a one-digit month with a two-digit year: 01.2.24 becomes
				// 01.02.2024.
				if (stringValue.Length == 7)
				{
					string dayPart = stringValue.Substring(0, 3);
					string monthPart = stringValue.Substring(3, 2);
					string yearPart = stringValue.Substring(5, 2);
					monthPart = "0" + monthPart;
					// Two-digit years up to 50 map to 20xx and larger ones to 19xx, so 50 gives
					// 2050 and 51 gives 1951.
					if (Convert.ToInt32(yearPart) <= 50)
					{
						yearPart = "20" + yearPart;
					}
					else if (Convert.ToInt32(yearPart) >= 50)
					{
						yearPart = "19" + yearPart;
					}

					stringValue = dayPart + monthPart + yearPart;
				}

				// A dotted eight-character date such as 12.12.24 gets a four-digit year,
				// 12.12.2024, and at length 10 it skips the next branch.
				if (stringValue.Length == 8 && stringValue.IndexOf(".") == 2)
				{
					string dayPart = stringValue.Substring(0, 3);
					string monthPart = stringValue.Substring(3, 3);
					string yearPart = stringValue.Substring(6, 2);
					if (Convert.ToInt32(yearPart) <= 50)
					{
						yearPart = "20" + yearPart;
					}
					else if (Convert.ToInt32(yearPart) >= 50)
					{
						yearPart = "19" + yearPart;
					}

					stringValue = dayPart + monthPart + yearPart;
				}

				// Eight digits without dots, as in 01122024, are split into 01.12.2024.
				if (stringValue.Length == 8)
				{
					string dayPart = stringValue.Substring(0, 2);
					string monthPart = stringValue.Substring(2, 2);
					string yearPart = stringValue.Substring(4, 4);
					string value = ".";
					stringValue = dayPart + value + monthPart + value + yearPart;
				}

				// Nine characters mean a one-digit month with a four-digit year: 12.1.2024 becomes
				// 12.01.2024, and 1.1.2024 reaches this point as 01.1.2024 after the day padding.
				if (stringValue.Length == 9)
				{
					string dayPart = stringValue.Substring(0, 3);
					string rest = stringValue.Substring(3);
					rest = "0" + rest;
					stringValue = dayPart + rest;
				}

				if (dotIndex == 4)
				{
					stringValue = "0" + stringValue;
				}

				// Six digits without dots, e.g. 011224, become 01.12.2024 under the same two-digit
				// year rule.
				if (stringValue.Length == 6)
				{
					string dayPart = stringValue.Substring(0, 2);
					string monthPart = stringValue.Substring(2, 2);
					string yearPart = stringValue.Substring(4, 2);
					if (Convert.ToInt32(yearPart) <= 50)
					{
						yearPart = "20" + yearPart;
					}
					else if (Convert.ToInt32(yearPart) >= 50)
					{
						yearPart = "19" + yearPart;
					}

					string value = ".";
					stringValue = dayPart + value + monthPart + value + yearPart;
				}

				// A date without a time gets midnight appended, turning 01.12.2024 into 01.12.2024
				// 00:00:00.
				if (stringValue.Length < 19)
				{
					stringValue += " 00:00:00";
				}

				// Only text that ends up exactly 19 characters long is parsed; any other result
				// returns without changing the stored value.
				if (stringValue.Length == 19)
				{
					int day = Convert.ToInt32(stringValue.Substring(0, 2));
					int month = Convert.ToInt32(stringValue.Substring(3, 2));
					int year = Convert.ToInt32(stringValue.Substring(6, 4));
					int hour = Convert.ToInt32(stringValue.Substring(11, 2));
					int minute = Convert.ToInt32(stringValue.Substring(14, 2));
					int second = Convert.ToInt32(stringValue.Substring(17));
					DateTime dateTime = new DateTime(year, month, day, hour, minute, second);
					setValue(dateTime);
				}

				return;
			}
		}

		// Null, LEERSTRING and lengths outside the accepted set all reset the value to
		// LEERTIMESTAMP.
		setValue(DBAttrBasis.LEERTIMESTAMP);
	}

	public void setValue(ValueType attrValue)
	{
		vergleichsOperator = DBAttrBasis.EQUAL;
		if (attrValue != null)
		{
			this.attrValue = attrValue;
		}
		else
		{
			this.attrValue = DBAttrBasis.LEERTIMESTAMP;
		}
	}

	public void setValueToEingabe(string stringValue)
	{
		// Inputs meaning no date, namely null, LEERSTRING, fourteen zeros or any text containing
		// 0000-00-00 00:00:00, become LEERTIMESTAMP.
		if (stringValue != null && !stringValue.Equals(DBAttrBasis.LEERSTRING) && !stringValue.Equals("00000000000000") && !(stringValue.IndexOf("0000-00-00 00:00:00") > -1))
		{
			// Only the first 19 characters are kept, which is enough for yyyy-MM-dd HH:mm:ss.
			if (stringValue.Length > 19)
			{
				stringValue = stringValue.Substring(0, 19);
			}

			// Dashes, spaces and colons are removed in turn, so 2024-03-05 14:30:00 becomes
			// 20240305143000, which is then read at the same offsets as toTimeStamp.
			int dashIndex = stringValue.IndexOf("-");
			if (dashIndex > -1)
			{
				do
				{
					stringValue = stringValue.Substring(0, dashIndex) + stringValue.Substring(dashIndex + 1);
					dashIndex = stringValue.IndexOf("-");
				}
				while (dashIndex > -1);
			}

			int spaceIndex = stringValue.IndexOf(" ");
			if (spaceIndex > -1)
			{
				do
				{
					stringValue = stringValue.Substring(0, spaceIndex) + stringValue.Substring(spaceIndex + 1);
					spaceIndex = stringValue.IndexOf(" ");
				}
				while (spaceIndex > -1);
			}

			int colonIndex = stringValue.IndexOf(":");
			if (colonIndex > -1)
			{
				do
				{
					stringValue = stringValue.Substring(0, colonIndex) + stringValue.Substring(colonIndex + 1);
					colonIndex = stringValue.IndexOf(":");
				}
				while (colonIndex > -1);
			}

			int year = Convert.ToInt32(stringValue.Substring(0, 4));
			int month = Convert.ToInt32(stringValue.Substring(4, 2));
			int day = Convert.ToInt32(stringValue.Substring(6, 2));
			int hour = Convert.ToInt32(stringValue.Substring(8, 2));
			int minute = Convert.ToInt32(stringValue.Substring(10, 2));
			int second = Convert.ToInt32(stringValue.Substring(12));
			DateTime dateTime = new DateTime(year, month, day, hour, minute, second);
			setValue(dateTime);
		}
		else
		{
			setValue(DBAttrBasis.LEERTIMESTAMP);
		}
	}

	public override string toString()
	{
		// Null and LEERTIMESTAMP both render as an empty string, which the SQL and HTML methods
		// check for.
		if (attrValue == null || attrValue.Equals(DBAttrBasis.LEERTIMESTAMP))
		{
			return "";
		}

		// This format is the 19-character form that setValue(string) parses, so a value written
		// out can be read back.
		return ((DateTime)attrValue).ToString("dd.MM.yyyy HH:mm:ss");
	}

	public override string toSqlText()
	{
		return toSqlText("=");
	}

	public override string toSqlText(string vergleichsOperator)
	{
		return attrStatic.getName() + vergleichsOperator + toSqlWert();
	}

	public override string toSqlWert()
	{
		if (toString().Trim().Equals(""))
		{
			return "''";
		}

		return "'" + createSqlLiterals(toString()) + "'";
	}

	public override string toHtmlAnzeige()
	{
		string text = toString();
		if (text.Equals(""))
		{
			return "&nbsp;";
		}

		// The formatted text is cut to getMaxLaenge characters, e.g. 10 keeps only dd.MM.yyyy; the
		// maximum length must not exceed 19, or Substring throws.
		return text.Substring(0, attrStatic.getMaxLaenge());
	}

	public override string toHtmlEingabe()
	{
		return toHtmlEingabe(toString());
	}

	public override string toHtmlEingabe(string defaultValue)
	{
		// An empty value is written unchanged; any other value is cut to the maximum length, as in
		// toHtmlAnzeige.
		if (defaultValue.Equals(DBAttrBasis.LEERSTRING))
		{
			return "<input name='" + attrStatic.getName() + "' type='text' value='" + defaultValue + "' size='" + attrStatic.getSize() + "' maxlength='" + attrStatic.getMaxLaenge() + "'>";
		}

		return "<input name='" + attrStatic.getName() + "' type='text' value='" + defaultValue.Substring(0, attrStatic.getMaxLaenge()) + "' size='" + attrStatic.getSize() + "' maxlength='" + attrStatic.getMaxLaenge() + "'>";
	}

	public override string toHtmlEingabeSuchparameter()
	{
		return toHtmlEingabeSuchparameter(toString());
	}

	public override string toHtmlEingabeSuchparameter(string defaultValue)
	{
		return "<input name='" + attrStatic.getName() + "' type='text' value='" + getVergleichsOperatorString() + defaultValue + "' size='30'>";
	}

	public override string toHtmlEingabeHidden()
	{
		return toHtmlEingabeHidden(toString());
	}

	public override string toHtmlEingabeHidden(string defaultValue)
	{
		return "<input name='" + attrStatic.getName() + "' type='hidden' value='" + defaultValue + "' size='" + attrStatic.getSize() + "' maxlength='" + attrStatic.getMaxLaenge() + "'>";
	}
}
