/*
 * Runs the AddTextBox statement through the runner's text box handler and passes on only the place
 * where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddTextBox : CkeyWords {
        public CkwAddTextBox(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CtextBox.addTextBox(place, ref locals).place);
        }
    }
}
