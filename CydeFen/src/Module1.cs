namespace CydeFen
{
    public static class Module1
    {
        // wie isdigit der C-Bibliothek: ungleich 0 fuer '0'..'9'
        public static int isdigit(int c)
        {
            // Only the ASCII digits '0'..'9' give 1; other Unicode digits give 0.
            return (c >= '0' && c <= '9') ? 1 : 0;
        }
    }
}
