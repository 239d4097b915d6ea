/*
 * Runs script statements on forms. Property reads the word after a form's name and then shows,
 * hides or closes the form, gets or sets its color, or draws lines, circles, text and images onto
 * the form's backing graphics surface. After drawing, it invalidates only the area it touched so
 * that area repaints. Each drawing helper evaluates its comma-separated arguments one RunCode call
 * at a time, moving place past each separator, and returns the place after the statement. Forms
 * come either from a script statement (addForm) or from a one-line description (ShortAdd); both
 * register the form by name in the runner's control table and hook a mouse or key event only when
 * a sub named after the form and that event exists. Close requests go through HideForm, which runs
 * the form's _close sub, honors cancelclose, ends the program for the main form and hides any
 * other form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Telnorel.Controls {
    public class Cform : CControls {
        public Cform(CRunner CRunner) : base(CRunner) {
        }

        protected override MethodReturn Property(string name, Place place, bool assign, ref Locals locals) {
            WrapControl WrapControl = (WrapControl)CRunner.htControls[name];
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)WrapControl.control;

            // Steps from the form's name to the word after it, which names the property or method;
            // when assigning, one more word is skipped so the value expression comes next.
            place.WordI++;
            Word tempWord = CRunner.nextWord(true, ref place);
            string sword = tempWord.Value;
            if (assign) place.WordI++;
            // Matched case-insensitively, so Show and SHOW both reach the show branch.
            switch (sword.ToLower()) {
                case "show":
                    // The first form shown becomes the main form; closing that form later ends the
                    // program through HideForm.
                    if (CRunner.mainForm == null) CRunner.mainForm = form;
                    form.MinimizeBox = false;
                    // Every close request then goes through HideForm, which hides secondary forms
                    // instead of letting them close. Unhooking first keeps it to one call per
                    // close when the form is shown again.
                    form.Closing -= new CancelEventHandler(HideForm);
                    form.Closing += new CancelEventHandler(HideForm);
                    // If the script defines the form's _show sub, it runs before the window
                    // appears.
                    if (CRunner.htSubs.Contains(form.name + "_show")) Show(form);
                    form.Show();
                    form.activeState = true;
                    return new MethodReturn(place);
                case "color":
                    if (assign) {
                        // Setting the color repaints the whole backing surface with it, so
                        // anything drawn earlier is wiped.
                        form.BackColor = CRunner.GetColor(ref place, ref locals);
                        form.graphics.FillRectangle(new SolidBrush(form.BackColor), 0, 0, form.Width, form.Height);
                        form.Refresh();
                        return new MethodReturn(place);
                    } else {
                        // Reading returns the color as its ARGB integer in text; for example,
                        // opaque white gives -1.
                        return new MethodReturn(place, form.BackColor.ToArgb().ToString());
                    }
                case "visible":
                    CRunner.ThrowError("Use Hide / Show with forms instead of visible.", place.LineI);
                    break;
                case "close":
                    form.Close();
                    return new MethodReturn(place);
                case "hide":
                    form.Hide();
                    return new MethodReturn(place);
                case "cancelclose":
                    form.cancelClose = true;
                    return new MethodReturn(place);
                case "loadpicture":
                    // The argument must open with a "(" word; RunCode then evaluates the file name
                    // as a string and returns the place where it stopped.
                    tempWord = CRunner.GetWord(place.LineI, place.WordI);
                    if (tempWord.Value != "(") CRunner.ThrowError("Missing \"(\"", place.LineI);
                    RunReturn RunReturn = CRunner.RunCode(place, true, true, ref locals);
                    place = RunReturn.place;
                    // An empty name clears the surface to the back color instead of loading a
                    // file; any other name is drawn scaled into the form's destRect.
                    if (RunReturn.vString.Length == 0) {
                        form.graphics.FillRectangle(new SolidBrush(form.BackColor), 0, 0, form.Width, form.Height);
                    } else {
                        LoadPicture(form, RunReturn.vString);
                    }
                    form.Refresh();
                    place.WordI++;
                    return new MethodReturn(place);
                case "line":
                    return new MethodReturn(Line(form, place, ref locals));
                case "circle":
                    return new MethodReturn(Circle(form, place, ref locals));
                case "drawstring":
                    return new MethodReturn(DrawString(form, place, ref locals));
                case "drawimage":
                    return new MethodReturn(DrawImage(form, place, ref locals));
                case "getpixel":
                    // Takes two numeric arguments, X and Y; the int cast cuts fractions toward
                    // zero, so 3.9 reads pixel 3.
                    place.WordI++;
                    RunReturn = CRunner.RunCode(place, false, true, ref locals);
                    place = RunReturn.place;
                    int X = (int)RunReturn.vDouble;
                    place.WordI++;
                    RunReturn = CRunner.RunCode(place, false, true, ref locals);
                    place = RunReturn.place;
                    int Y = (int)RunReturn.vDouble;
                    place.WordI++;
                    // The pixel is read from the form's bitmap, not from the screen, and is
                    // returned as an ARGB integer in text.
                    return new MethodReturn(place, form.bitmap.GetPixel(X, Y).ToArgb().ToString());
            }
            // Words not handled above fall to the properties shared by all controls; if none
            // matches, an empty result is returned.
            if (CRunner.htSharedProperties.Contains(sword)) {
                return CRunner.SharedProperties(form, sword, ref place, assign, ref locals);
            }
            return new MethodReturn();
        }

        /// <summary>
        /// Parses X, Y, X1, Y1 and a color, then draws a line between the two points; a trailing B
        /// draws an outline box spanning them, and BF draws a filled box.
        /// </summary>
        Place Line(EnhancedControls.CEnhancedForm form, Place place, ref Locals locals) {
            int X, Y, X1, Y1;
            RunReturn RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X1 = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y1 = (int)RunReturn.vDouble;
            place.WordI++;
            Color c = CRunner.GetColor(ref place, ref locals);
            // The points may come in any order: (10,20) and (4,5) give a box at (4,5) with width 6
            // and height 15.
            Rectangle r = new Rectangle(Math.Min(X, X1), Math.Min(Y, Y1), Math.Abs(X1 - X), Math.Abs(Y1 - Y));
            if (CRunner.nextWord(false, ref place).Value == ",") {
                place.WordI++;
                // The flag is matched case-insensitively; any word other than b or bf draws
                // nothing.
                switch (CRunner.nextWord(true, ref place).Value.ToLower()) {
                    case "b":
                        using (Pen pen = new Pen(c)) form.graphics.DrawRectangle(pen, r);
                        break;
                    case "bf":
                        using (SolidBrush brush = new SolidBrush(c)) form.graphics.FillRectangle(brush, r);
                        break;
                }
            } else {
                using (Pen pen = new Pen(c)) form.graphics.DrawLine(pen, X, Y, X1, Y1);
            }
            // Pen outlines also cover the right and bottom edge pixels, so the repaint area grows
            // by one; the box above repaints 7 by 16 pixels.
            r.Height++;
            r.Width++;
            form.Invalidate(r);
            place.WordI++;
            return place;
        }

        /// <summary>
        /// Parses center X, Y, radius R and a color, then draws the circle's outline, or fills it
        /// when the statement ends with , F.
        /// </summary>
        Place Circle(EnhancedControls.CEnhancedForm form, Place place, ref Locals locals) {
            int X, Y, R;
            RunReturn RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            R = (int)RunReturn.vDouble;
            place.WordI++;
            Color c = CRunner.GetColor(ref place, ref locals);
            // The bounding box reaches R from the center on each side: center (50,40) with R 10
            // gives (40,30), sized 20 by 20.
            Rectangle r = new Rectangle(X - R, Y - R, 2 * R, 2 * R);
            if (CRunner.nextWord(true, ref place).Value == ",") {
                string n = CRunner.nextWord(true, ref place).Value.ToLower();
                // Any flag other than f draws nothing.
                if (n == "f") using (SolidBrush brush = new SolidBrush(c)) form.graphics.FillEllipse(brush, X - R, Y - R, 2 * R, 2 * R);
                place.WordI++;
            } else {
                using (Pen pen = new Pen(c)) form.graphics.DrawEllipse(pen, X - R, Y - R, 2 * R, 2 * R);
            }
            // The area grows by one pixel for the same outline edge as in Line.
            r.Height++;
            r.Width++;
            form.Invalidate(r);
            return place;
        }

        /// <summary>
        /// Parses the text, a font size, two corner points and a color, then draws the text inside
        /// the box they span, wrapping it there.
        /// </summary>
        Place DrawString(EnhancedControls.CEnhancedForm form, Place place, ref Locals locals) {
            int X, Y, X1, Y1;
            string s;
            double size;
            RunReturn RunReturn = CRunner.RunCode(place, true, true, ref locals);
            place = RunReturn.place;
            s = RunReturn.vString;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            size = RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X1 = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y1 = (int)RunReturn.vDouble;
            place.WordI++;
            Color c = CRunner.GetColor(ref place, ref locals);
            Rectangle r = new Rectangle(Math.Min(X, X1), Math.Min(Y, Y1), Math.Abs(X1 - X), Math.Abs(Y1 - Y));
            // The font uses the form's font family at the given size in points; the font and brush
            // are released after the single draw.
            using (Font font = new Font(form.Font.Name, (float)size, FontStyle.Regular))
            using (SolidBrush brush = new SolidBrush(c))
                form.graphics.DrawString(s, font, brush, r);
            r.Height++;
            r.Width++;
            form.Invalidate(r);
            place.WordI++;
            return place;
        }

        /// <summary>
        /// Parses a file name and a top-left point; with two more numbers the image is stretched
        /// into the box from (X,Y) to (X1,Y1), otherwise it is drawn at its own pixel size.
        /// </summary>
        Place DrawImage(EnhancedControls.CEnhancedForm form, Place place, ref Locals locals) {
            int X, Y, X1, Y1;
            string s;
            RunReturn RunReturn = CRunner.RunCode(place, true, true, ref locals);
            place = RunReturn.place;
            s = RunReturn.vString;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            X = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            Y = (int)RunReturn.vDouble;

            // The file is resolved against the runner's b4pDir and loaded before the branch,
            // because the unscaled case needs its size.
            Bitmap img = new Bitmap(Path.Combine(CRunner.b4pDir, s));

            Rectangle r;
            if (CRunner.nextWord(true, ref place).Value == ",") {
                RunReturn = CRunner.RunCode(place, false, true, ref locals);
                place = RunReturn.place;
                X1 = (int)RunReturn.vDouble;
                place.WordI++;
                RunReturn = CRunner.RunCode(place, false, true, ref locals);
                place = RunReturn.place;
                Y1 = (int)RunReturn.vDouble;
                
                r = new Rectangle(Math.Min(X, X1), Math.Min(Y, Y1), Math.Abs(X1 - X), Math.Abs(Y1 - Y));
                form.graphics.DrawImage(img, r, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
                
                place.WordI++;
            } else {
                r = new Rectangle(X, Y, img.Width, img.Height);
                form.graphics.DrawImage(img, X, Y, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            }
            // The bitmap is released once drawn; the surface keeps the pixels.
            img.Dispose();
            r.Height++;
            r.Width++;
            form.Invalidate(r);
            return place;
        }

        /// <summary>
        /// Handles a statement that names a new form and gives its title text: the form is created
        /// hidden with a white background, registered under that name and wired to the script's
        /// event subs.
        /// </summary>
        public MethodReturn addForm(Place place, ref Locals locals) {
            place.WordI++;
            Word tempWord = CRunner.nextWord(true, ref place);
            string FormName = tempWord.Value;
            place.WordI++;
            RunReturn RunReturn = CRunner.RunCode(place, true, true, ref locals);
            place = RunReturn.place;
            string text = RunReturn.vString;
            Color backcolor = Color.White;
            place.WordI++;

            EnhancedControls.CEnhancedForm newForm = new EnhancedControls.CEnhancedForm();
            newForm.Visible = false;
            CRunner.htControls.Add(FormName, new WrapControl(newForm, this));

            newForm.name = FormName;
            newForm.Text = text;
            newForm.BackColor = backcolor;
            newForm.graphics.FillRectangle(new SolidBrush(newForm.BackColor), 0, 0, newForm.Width, newForm.Height);
            newForm.Refresh();
            // Call AddEvents only once per form; calling it again would attach each handler twice.
            AddEvents(newForm);
            return new MethodReturn(place);
        }

        /// <summary>
        /// Each mouse handler runs the sub named after the form and the event, passing the
        /// pointer's X and Y in client pixels as text. AddEvents attaches a handler only when its
        /// sub exists, so the lookup finds it.
        /// </summary>
        void MouseDown(object sender, MouseEventArgs e) {
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)sender;
            Place sub = (Place)CRunner.htSubs[form.name + "_mousedown"];
            string[] vars = { e.X.ToString(), e.Y.ToString() };
            CRunner.StartSub(ref CRunner.nullPlace, vars, ref CRunner.nullLocals, sub);
        }

        void MouseMove(object sender, MouseEventArgs e) {
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)sender;
            Place sub = (Place)CRunner.htSubs[form.name + "_mousemove"];
            string[] vars = { e.X.ToString(), e.Y.ToString() };
            CRunner.StartSub(ref CRunner.nullPlace, vars, ref CRunner.nullLocals, sub);
        }

        void MouseUp(object sender, MouseEventArgs e) {
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)sender;
            Place sub = (Place)CRunner.htSubs[form.name + "_mouseup"];
            string[] vars = { e.X.ToString(), e.Y.ToString() };
            CRunner.StartSub(ref CRunner.nullPlace, vars, ref CRunner.nullLocals, sub);
        }

        /// <summary>
        /// Runs the form's _show sub with no arguments; the caller checks that the sub exists.
        /// </summary>
        void Show(EnhancedControls.CEnhancedForm form) {
            Place sub = (Place)CRunner.htSubs[form.name + "_show"];
            CRunner.StartSub(ref CRunner.nullPlace, CRunner.nullVars, ref CRunner.nullLocals, sub);
        }

        /// <summary>
        /// cancelClose is cleared before the _close sub runs, so a close is vetoed only if this run
        /// of the sub sets cancelclose again.
        /// </summary>
        void Close(EnhancedControls.CEnhancedForm form) {
            form.cancelClose = false;
            Place sub = (Place)CRunner.htSubs[form.name + "_close"];
            CRunner.StartSub(ref CRunner.nullPlace, CRunner.nullVars, ref CRunner.nullLocals, sub);
        }

        /// <summary>
        /// Fires on KeyDown but calls the _keypress sub, passing the key code as an integer; for
        /// example, Enter gives 13.
        /// </summary>
        void KeyDown(object sender, KeyEventArgs e) {
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)sender;
            Place sub = (Place)CRunner.htSubs[form.name + "_keypress"];
            string[] vars = { ((int)e.KeyCode).ToString() };
            CRunner.StartSub(ref CRunner.nullPlace, vars, ref CRunner.nullLocals, sub);
        }

        private void AddEvents(EnhancedControls.CEnhancedForm form) {
            if (CRunner.htSubs.Contains(form.name + "_mousedown")) form.MouseDown += new MouseEventHandler(MouseDown);
            if (CRunner.htSubs.Contains(form.name + "_mousemove")) form.MouseMove += new MouseEventHandler(MouseMove);
            if (CRunner.htSubs.Contains(form.name + "_mouseup")) form.MouseUp += new MouseEventHandler(MouseUp);
            if (CRunner.htSubs.Contains(form.name + "_keypress")) form.KeyDown += new KeyEventHandler(KeyDown);
        }

        /// <summary>
        /// Builds a hidden form from a one-line description parsed by GetProperties, registers it
        /// by name, paints its back color and optional picture onto the backing surface, and hooks
        /// its event subs.
        /// </summary>
        public void ShortAdd(string s) {
            string Name;
            string Text;
            string PicFile;
            Color BackColor;

            EnhancedControls.CEnhancedForm newForm = new EnhancedControls.CEnhancedForm();

            GetProperties(s, out Name, out Text, out PicFile, out BackColor);
            newForm.name = Name;
            newForm.Text = Text;
            newForm.BackColor = BackColor;
            newForm.Visible = false;
            CRunner.htControls.Add(newForm.name, new WrapControl(newForm, this));
            
            // draw bg and picture
            newForm.graphics.FillRectangle(new SolidBrush(newForm.BackColor), 0, 0, newForm.Width, newForm.Height);
            if (PicFile.Length > 0) LoadPicture(newForm, PicFile);
            newForm.Refresh();
            AddEvents(newForm);
        }

        /// <summary>
        /// Expects Name,"Text","PicFile",Color. Tracing F,"Hi","p.bmp",C: the first comma is at 1,
        /// so Name is F; Text runs from 3 to the quote at 5, giving Hi; PicFile starts at 8 and
        /// runs to the quote at 13; the color is read from 15 to the end.
        /// </summary>
        public static void GetProperties(string s, out string Name, out string Text, out string PicFile, out Color BackColor) {
            int Pos1;
            Pos1 = s.IndexOf(",");
            Name = s.Substring(0, Pos1);
            // Offsets of 2 and 3 skip the separators: a comma and an opening quote, or a closing
            // quote, a comma and an opening quote. So Name can't hold a comma, and Text and
            // PicFile can't hold a quote; an empty "" gives an empty PicFile.
            int Pos2 = s.IndexOf("\"", Pos1 + 2);
            Text = (s.Substring(Pos1 + 2, Pos2 - Pos1 - 2));
            Pos1 = s.IndexOf("\"", Pos2 + 3);
            PicFile = s.Substring(Pos2 + 3, Pos1 - Pos2 - 3);
            BackColor = CRunner.getColorFromString(s.Substring(Pos1 + 2, s.Length - Pos1 - 2));
        }

        private void HideForm(object sender, CancelEventArgs e) {
            // Once the program is quitting, the close goes ahead untouched.
            if (CRunner.blnQuitFlag) return;
            EnhancedControls.CEnhancedForm form = (EnhancedControls.CEnhancedForm)sender;
            // The _close sub may set cancelclose to keep the form open.
            if (CRunner.htSubs.Contains(form.name + "_close")) Close(form);
            
            if (form.cancelClose) {
                e.Cancel = true;
                return;
            }
            
            // Closing the main form ends the program; any other form is hidden instead, so the
            // same object can be shown again.
            if (sender == CRunner.mainForm) {
                CRunner.CloseProgram();
            } else {
                e.Cancel = true;
                form.Hide();
            }
        }

        /// <summary>
        /// Draws the file, resolved against b4pDir, scaled into the form's destRect on the backing
        /// surface; a file that can't be opened or drawn leaves the surface as it was.
        /// </summary>
        private void LoadPicture(EnhancedControls.CEnhancedForm frm, string file) {
            try {
                Bitmap img = new Bitmap(Path.Combine(CRunner.b4pDir, file));
                System.Drawing.Rectangle sourceRect = new System.Drawing.Rectangle(0, 0, img.Width, img.Height);
                frm.graphics.DrawImage(img, frm.destRect, sourceRect, GraphicsUnit.Pixel);
                img.Dispose();
            } catch { }
        }
    }
}
