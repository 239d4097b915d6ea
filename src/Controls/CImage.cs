/*
 * Runs script statements on image boxes. Property sets the picture file or the size mode and
 * reloads the box, and passes other words to the properties shared by all controls. Boxes come
 * either from an AddImage statement or from a one-line description (ShortAdd). Both paths register
 * the box by name in the runner's control table, place it inside an already registered parent, and
 * attach a click handler only when a _click sub exists. LoadPicture maps the mode text to a size
 * mode and swaps in the new bitmap.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Telnorel.Controls {
    public class CImage : CControls {
        public CImage(CRunner CRunner) : base(CRunner) {
        }

        protected override MethodReturn Property(string name, Place place, bool assign, ref Locals locals) {
            WrapControl wrapControl = (WrapControl)CRunner.htControls[name];
            EnhancedControls.CEnhancedImage img = (EnhancedControls.CEnhancedImage)wrapControl.control;

            place.WordI++;
            Word tempWord = CRunner.nextWord(true, ref place);
            string sword = tempWord.Value;
            if (assign) place.WordI++;
            
            // Unlike forms, the word is matched as written, so only lower-case loadpicture and
            // mode reach these cases.
            switch (sword) {
                case "loadpicture":                    
                    // The file name is evaluated as a string, stored, and loaded at once with the
                    // current mode.
                    RunReturn RunReturn = CRunner.RunCode(place, true, true, ref locals);
                    place = RunReturn.place;
                    img.picFile = RunReturn.vString;
                    LoadPicture(img);
                    place.WordI++;
                    return new MethodReturn(place);
                case "mode" :
                    // Setting the mode reapplies it and reloads the picture file; reading returns
                    // the stored mode text.
                    if (assign) {
                        RunReturn = CRunner.RunCode(place, true, true, ref locals);
                        place = RunReturn.place;
                        img.imageMode = RunReturn.vString;
                        LoadPicture(img);
                        return new MethodReturn(place);
                    } else {
                        return new MethodReturn(place, img.imageMode);
                    }
            }

            if (CRunner.htSharedProperties.Contains(sword)) {
                return CRunner.SharedProperties(img, sword, ref place, assign, ref locals);
            }
            return new MethodReturn(place);
        }

        /// <summary>
        /// Parses the parent's name, the new box's name, then Left, Top, Width and Height as
        /// numbers truncated to int; the box starts visible with a beige background and is added to
        /// the parent's controls.
        /// </summary>
        public MethodReturn addImage(Place place, ref Locals locals) {
            place.WordI++;
            string parent = CRunner.nextWord(true, ref place).Value;
            place.WordI++;
            string imageName = CRunner.nextWord(true, ref place).Value;
            place.WordI++;
            RunReturn RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            int Left = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            int Top = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            int Width = (int)RunReturn.vDouble;
            place.WordI++;
            RunReturn = CRunner.RunCode(place, false, true, ref locals);
            place = RunReturn.place;
            int Height = (int)RunReturn.vDouble;
            Color backcolor = Color.Beige;
            place.WordI++;
            
            EnhancedControls.CEnhancedImage newImg = new EnhancedControls.CEnhancedImage();
            CRunner.htControls.Add(imageName, new WrapControl(newImg, this));

            newImg.name = imageName;
            newImg.Left = Left;
            newImg.Top = Top;
            newImg.Height = Height;
            newImg.Width = Width;
            newImg.BackColor = backcolor;
            newImg.Visible = true;

            // The parent must already be registered under the name given first in the statement.
            Control container = (Control)((WrapControl)CRunner.htControls[parent]).control;
            container.Controls.Add(newImg);
            AddEvents(newImg);
            return new MethodReturn(place);
        }

        void AddEvents(EnhancedControls.CEnhancedImage img) {
            if (CRunner.htSubs.Contains(img.name + "_click")) img.Click += new EventHandler(Click);
        }

        void Click(object sender, EventArgs e) {
            EnhancedControls.CEnhancedImage img = (EnhancedControls.CEnhancedImage)sender;
            Place sub = (Place)CRunner.htSubs[img.name + "_click"];
            CRunner.StartSub(ref CRunner.nullPlace, CRunner.nullVars, ref CRunner.nullLocals, sub);
        }

        /// <summary>
        /// Builds a box from a one-line description; the picture is loaded before the box is
        /// registered and placed in its form.
        /// </summary>
        public void ShortAdd(string s) {
            EnhancedControls.CEnhancedImage newImg = new EnhancedControls.CEnhancedImage();

            int tLeft;
            int tTop;
            int tWidth;
            int tHeight;
            string tImageMode;
            string tPicFile;
            string tFormName;
            string tName;
            Color tBackColor;
            bool tEnabled;
            bool tVisible;

            GetProperties(s, out tFormName, out tName, out tLeft, out tTop, out tWidth, out tHeight, out tImageMode, out tPicFile, out tBackColor, out tEnabled, out tVisible);
            newImg.name = tName;
            newImg.Left = tLeft;
            newImg.Top = tTop;
            newImg.Width = tWidth;
            newImg.Height = tHeight;
            newImg.imageMode = tImageMode;
            newImg.BackColor = tBackColor;
            newImg.Enabled = tEnabled;
            newImg.Visible = tVisible;
            newImg.picFile = tPicFile;
            if (tPicFile.Length > 0) LoadPicture(newImg);

            CRunner.htControls.Add(newImg.name, new WrapControl(newImg, this));
            Control container = (Control)((WrapControl)CRunner.htControls[tFormName]).control;
            container.Controls.Add(newImg);
            AddEvents(newImg);
        }

        void LoadPicture(EnhancedControls.CEnhancedImage img) {
            // Mode names are compared case-insensitively: cStretchImage stretches, cCenterImage
            // centers, and any other text, including an empty one, gives the normal unscaled
            // top-left placement.
            switch (img.imageMode.ToLower()) {
                case "cstretchimage":
                    img.SizeMode = PictureBoxSizeMode.StretchImage;
                    break;
                case "ccenterimage":
                    img.SizeMode = PictureBoxSizeMode.CenterImage;
                    break;
                default:
                    img.SizeMode = PictureBoxSizeMode.Normal;
                    break;

            }
            // A box without a picture file only takes the mode. The bitmap it replaces is
            // released.
            if (img.picFile.Length == 0) return;
            Image old = img.Image;
            img.Image = new Bitmap(Path.Combine(CRunner.b4pDir, img.picFile));
            // The old image is released only after the new one is in place.
            if (old != null) old.Dispose();
        }

        /// <summary>
        /// Expects Form,Name,Left,Top,Width,Height,"mode","pic", then a color made of three
        /// comma-separated parts, then Enabled and Visible. For
        /// F,I,1,2,3,4,"m","p",x,y,z,True,False the color text is x,y,z, Enabled is true and
        /// Visible is false.
        /// </summary>
        public static void GetProperties(string s, out string FrmName, out string Name, out int Left, out int Top, out int Width, out int Height, out string imageMode, out string picFile, out Color BackColor, out bool myEnabled, out bool myVisible) {

            int Pos1 = s.IndexOf(",");
            FrmName = s.Substring(0, Pos1);
            int Pos2 = s.IndexOf(",", Pos1 + 1);
            Name = s.Substring(Pos1 + 1, Pos2 - Pos1 - 1);
            Pos1 = s.IndexOf(",", Pos2 + 1);
            // int.Parse takes whole numbers only; 2.5 or an empty field throws a FormatException.
            Left = int.Parse(s.Substring(Pos2 + 1, Pos1 - Pos2 - 1));
            Pos2 = s.IndexOf(",", Pos1 + 1);
            Top = int.Parse(s.Substring(Pos1 + 1, Pos2 - Pos1 - 1));
            Pos1 = s.IndexOf(",", Pos2 + 1);
            Width = int.Parse(s.Substring(Pos2 + 1, Pos1 - Pos2 - 1));
            Pos2 = s.IndexOf(",", Pos1 + 1);
            Height = int.Parse(s.Substring(Pos1 + 1, Pos2 - Pos1 - 1));
            // Offsets of 2 and 3 skip a comma and an opening quote, or a closing quote, a comma
            // and an opening quote.
            Pos1 = s.IndexOf("\"", Pos2 + 2);
            imageMode = (s.Substring(Pos2 + 2, Pos1 - Pos2 - 2));
            Pos2 = s.IndexOf("\"", Pos1 + 3);
            picFile = s.Substring(Pos1 + 3, Pos2 - Pos1 - 3);
            // The third comma after the picture marks the end of the color, so the color text
            // keeps its two inner commas.
            Pos1 = s.IndexOf(",", Pos2 + 2);
            Pos1 = s.IndexOf(",", Pos1 + 1);
            Pos1 = s.IndexOf(",", Pos1 + 1);
            BackColor = CRunner.getColorFromString(s.Substring(Pos2 + 2, Pos1 - Pos2 - 2));
            Pos2 = s.IndexOf(",", Pos1 + 1);
            // bool.Parse accepts True or False in any letter case.
            myEnabled = bool.Parse(s.Substring(Pos1 + 1, Pos2 - Pos1 - 1));
            myVisible = bool.Parse(s.Substring(Pos2 + 1, s.Length - 1 - Pos2));
        }
    }   
}
