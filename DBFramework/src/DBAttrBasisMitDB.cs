/*
 * Lets an attribute report whether its value changed since dbUpdated was last called.
 */
namespace DBFramework;

public interface DBAttrBasisMitDB
{
	bool geaendert();

	void dbUpdated();
}
