/*
 * Runs the AddCheckBox statement through the runner's check box handler and passes on only the
 * place where parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddCheckBox : CkeyWords {
        public CkwAddCheckBox(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.CCheckBox.addCheckBox(place, ref locals).place);
        }
    }
}
