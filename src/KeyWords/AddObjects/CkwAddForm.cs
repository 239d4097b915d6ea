/*
 * Runs the AddForm statement through the runner's form handler and passes on only the place where
 * parsing stopped.
 */
namespace Telnorel.KeyWords.AddObjects {
    public class CkwAddForm : CkeyWords {
        public CkwAddForm(CRunner CRunner) : base(CRunner) { }

        public override MethodReturn Method(Place place, ref Locals locals) {
            return new MethodReturn(CRunner.Cform.addForm(place, ref locals).place);
        }
    }
}
