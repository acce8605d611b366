/*
 * Abstract base for one column value used in search and where clauses. It pairs a shared
 * DBAttrStatic description (name, prompt, key flag) with a per-instance comparison operator code.
 * Subclasses supply value parsing and the SQL and HTML rendering. toWhereClauseString joins the
 * column name, the operator text from getVergleichsOperatorString and the subclass's toSqlWert.
 * attrStatic must be set by a subclass before the name, prompt, key or where-clause methods run,
 * since they dereference it.
 */
using System;
using System.Data.SQLite;

namespace DBFramework
{
    public abstract class DBAttrBasis : IFWhereClause, SQLAttr
    {
        /// <summary>
        /// Sentinel values per data type; the timestamp one is a boxed DateTime with zero ticks,
        /// and LEERSTRING is also what getVergleichsOperatorString returns for an unknown operator
        /// code.
        /// </summary>
        public static ValueType LEERTIMESTAMP = new DateTime(0);
        public static string LEERSTRING = "";
        public static int LEERINT = -1;
        public static float LEERREAL = 0.0F;


        /* interne Konstanten für die verschiedenen Vergleichsoperatoren */
        public const int KLEINER = 1;
        public const int KLEINERGLEICH = 2;
        public const int GLEICH = 3;
        public const int UNGLEICH = 4;
        public const int GROESSERGLEICH = 5;
        public const int GROESSER = 6;
        public const int LIKE = 9;
        public const int LIKE_RAW = 10;
        /// <summary>
        /// Codes 20 to 30 all render as the operator text INC; they differ only in where
        /// toWhereClauseString places asterisks around the value.
        /// </summary>
        public static int WORT = 20;
        public static int WORT_STERN = 21;
        public static int STERN_WORT = 22;
        public static int STERN_WORT_STERN = 23;
        public static int PHRASE = 30;

        /// <summary>
        /// English aliases carry the same numeric codes as the German constants; CONTAINS equals
        /// LIKE_RAW, so it renders as LIKE.
        /// </summary>
        public const int LESS = KLEINER;
        public const int LESSEQUAL = KLEINERGLEICH;
        public const int EQUAL = GLEICH;
        public const int NOTEQUAL = UNGLEICH;
        public const int GREATEREQUAL = GROESSERGLEICH;
        public const int GREATER = GROESSER;
        public const int CONTAINS = LIKE_RAW;

        /// <summary>
        /// Defaults to 0, which matches no code, so an unset operator yields LEERSTRING as its
        /// operator text.
        /// </summary>
        public int vergleichsOperator;		// 	=1:<	=2:<=	=3:=	=4:!=	=5:>=	=6:>	=9:LIKE

        /// <summary>
        /// Not assigned in this class; it stays null until a subclass sets it.
        /// </summary>
        protected DBAttrStatic attrStatic;

        public DBAttrBasis()
        {
        }

        public DBAttrStatic getAttrStatic()
        {
            return attrStatic;
        }

        public int getVergleichsOperator()
        {
            return vergleichsOperator;
        }

        public void setVergleichsOperator(int vergleichsOperator)
        {
            this.vergleichsOperator = vergleichsOperator;
        }

        /// <summary>
        /// Maps the numeric code to SQL operator text; LIKE and LIKE_RAW both give "LIKE" here, and
        /// any unlisted code gives LEERSTRING.
        /// </summary>
        public string getVergleichsOperatorString()
        {
            if (vergleichsOperator == KLEINER)
            {
                return "<";
            }
            else if (vergleichsOperator == KLEINERGLEICH)
            {
                return "<=";
            }
            else if (vergleichsOperator == GLEICH)
            {
                return "=";
            }
            else if (vergleichsOperator == UNGLEICH)
            {
                return "!=";
            }
            else if (vergleichsOperator == GROESSERGLEICH)
            {
                return ">=";
            }
            else if (vergleichsOperator == GROESSER)
            {
                return ">";
            }
            else if (vergleichsOperator == LIKE)
            {
                return "LIKE";
            }
            else if (vergleichsOperator == LIKE_RAW)
            {
                return "LIKE";
            }
            else if ((vergleichsOperator == WORT) ||
                ((vergleichsOperator == WORT_STERN)) ||
                (vergleichsOperator == STERN_WORT) ||
                (vergleichsOperator == (STERN_WORT_STERN)) ||
                (vergleichsOperator == PHRASE))
            {
                return "INC";
            }
            else
            {
                return LEERSTRING;
            }
        }

        public string getName()
        {
            return attrStatic.getName();
        }

        public string toHtmlPrompt()
        {
            return attrStatic.getPrompt();
        }

        public bool istSchluessel()
        {
            return attrStatic.istSchluessel();
        }

        public abstract void setValue(string attrValue);

        public abstract string toString();

        public abstract string toSqlText(string vergleichsOperator);

        public abstract string toSqlText();

        public abstract string toSqlWert();

        public abstract string toHtmlAnzeige();

        public abstract string toHtmlEingabe(string defaultValue);
        public abstract string toHtmlEingabe();

        public abstract string toHtmlEingabeSuchparameter(string defaultValue);
        public abstract string toHtmlEingabeSuchparameter();

        public abstract string toHtmlEingabeHidden(string defaultValue);
        public abstract string toHtmlEingabeHidden();

        /// <summary>
        /// Example: name titel, toSqlWert returning 'abc', and STERN_WORT_STERN give "titel INC
        /// *'abc'*"; WORT gives "titel INC 'abc'"; WORT_STERN gives only the trailing asterisk. The
        /// asterisks sit outside whatever toSqlWert returns.
        /// </summary>
        public virtual string toWhereClauseString()
        {
            string result = attrStatic.getName() + " " + getVergleichsOperatorString() + " ";

            if ((vergleichsOperator == STERN_WORT) || (vergleichsOperator == STERN_WORT_STERN) || (vergleichsOperator == PHRASE))
            {
                result += "*";
            }

            result += toSqlWert();

            if ((vergleichsOperator == WORT_STERN) || (vergleichsOperator == STERN_WORT_STERN) || (vergleichsOperator == PHRASE))
            {
                result += "*";
            }

            return result;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside an SQL string literal, e.g. it's
        /// becomes it''s; it adds no enclosing quotes, an empty input returns an empty string, and
        /// a null input throws on input.Length.
        /// </summary>
        protected string createSqlLiterals(string input)
        {
            int i;
            string result = "";

            for (i = 0; i < input.Length; i++)
            {
                if (input[i] == '\'')
                {
                    result += "''";
                }
                else
                {
                    result += input[i];
                }
            }

            return result;
        }

    }
}
