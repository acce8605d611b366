namespace DBFramework
{
	//Suchparameter der SQL-Suche (sucheInDB): jedes Attribut
	public interface SQLAttr
	{
	}
}
