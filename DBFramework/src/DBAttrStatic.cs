/*
 * Holds the fixed description of one column shared by attribute objects: key flag, column name,
 * display prompt, size and maximum length. Values are set only in the constructors and read
 * through the getters.
 */
namespace DBFramework {
    public class DBAttrStatic {
        private bool schluessel;
        private string name;
        private string prompt;
        private int size;
        private int maxLaenge;

        /// <summary>
        /// Uses size as the maximum length too, e.g. size 40 makes getMaxLaenge() return 40.
        /// </summary>
        public DBAttrStatic(bool schluessel, string name, string prompt, int size) {
            this.schluessel = schluessel;
            this.name = name;
            this.prompt = prompt;
            this.size = size;
            this.maxLaenge = size;
        }

        public DBAttrStatic(bool schluessel, string name, string prompt, int size, int maxLaenge) {
            this.schluessel = schluessel;
            this.name = name;
            this.prompt = prompt;
            this.size = size;
            this.maxLaenge = maxLaenge;
        }

        public bool istSchluessel() { return schluessel; }

        public string getName() { return name; }

        public int getSize() { return size; }

        public int getMaxLaenge() { return maxLaenge; }

        public string getPrompt() { return prompt; }

    }
}
