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

        /// <summary>
        /// The place of the word that closes the block opened at place: htLoops names it, and it
        /// carries the opening word's level. A missing one is reported with GotoWord's error.
        /// </summary>
        protected Place BlockEnd(Place place) {
            Word open = CRunner.GetWord(place.LineI, place.WordI);
            CRunner.GotoWord(ref place, new Word[] { new Word((string)CRunner.htLoops[open.Value], open.Level) }, true);
            return place;
        }

        /// <summary>
        /// Runs a loop's body once from place; false when Exit, Return or Goto ended it. Exit's
        /// flag is cleared, as it leaves only this loop; Return's and Goto's stays raised, so the
        /// caller unwinds on to the sub.
        /// </summary>
        protected bool RunBody(Place place, ref Locals locals) {
            CRunner.RunCode(place, STRING, false, ref locals);
            if (!CRunner.blnExitFlag && !CRunner.blnReturnFlag)
                return true;
            CRunner.blnExitFlag = false;
            return false;
        }
    }
}
