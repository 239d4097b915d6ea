namespace Telnorel.KeyWords {
    /// <summary>
    /// Base for built-in keywords. Each subclass parses its own arguments starting at place and
    /// returns the place after them. MATH and STRING name RunCode's flag for numeric or string
    /// evaluation.
    /// </summary>
    public abstract class CkeyWords {
        protected const bool MATH = false;
        protected const bool STRING = true;
        protected CRunner CRunner;

        public CkeyWords() { }

        public CkeyWords(CRunner CRunner) {
            this.CRunner = CRunner;
        }

        /// <summary>
        /// Run is the only public entry point, and it forwards to Method unchanged.
        /// </summary>
        public MethodReturn Run(Place place, ref Locals locals) {
            return Method(place, ref locals);
        }

        public abstract MethodReturn Method(Place place, ref Locals locals);
    }
}
