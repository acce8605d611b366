/*
 * Anything that can write itself out as SQL WHERE condition text.
 */
namespace DBFramework;

public interface IFWhereClause
{
	string toWhereClauseString();
}
