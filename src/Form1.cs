/*
 * Runs as the launcher window for compiled .b4p programs. It opens a program given on the command
 * line when the form loads, opens one picked with the Load File button, or writes a shortcut file
 * that starts this runner with a picked program. All loading goes through the CRunner created in
 * the constructor, which is given the program's directory in b4pDir before OpenCompiled. When
 * started with a file, the window closes itself once the runner's quit flag is set and the window
 * regains focus or the program's main form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telnorel;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace Telnorel
{
	public class Form1 : System.Windows.Forms.Form
	{
		private MenuItem mnuAbout;
		private CRunner CRunner;
		private OpenFileDialog openFileDialog1;
		private MainMenu mainMenu1;
		private Button btnMakeShortCut;
		

		
		private Button btnLoadFile;
		/// <summary>
		/// The shortcut button uses this native call to find the folder it writes the shortcut file
		/// to.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint="SHGetSpecialFolderPath",
			 SetLastError=true, CharSet=CharSet.Unicode)]
		static extern bool SHGetSpecialFolderPath(
			int    hwndOwner,       //void*	
			string lpszPath,         // a pointer to a null-terminated string of length >= MAX_PATH	
			int    nFolder,            // integer value constant
			bool  fCreate);         // BOOL
		public Form1()
		{
			InitializeComponent();
			// The runner is created after the designer setup and keeps a reference to this form.
			CRunner=new CRunner(this);

		}
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		/// <summary>
		/// GotFocus and Activated share one handler, which is how the quit check runs whenever this
		/// window comes back to the front.
		/// </summary>
		private void InitializeComponent()
		{

			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.btnMakeShortCut = new System.Windows.Forms.Button();
			this.btnLoadFile = new System.Windows.Forms.Button();

			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.Add(this.mnuAbout);
			//
			// mnuAbout
			//
			this.mnuAbout.Text = "About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			//
			// openFileDialog1
			//
			this.openFileDialog1.Filter="Basic4ppc Compiled|*.b4p";
			//
			//btnMakeShortCut
			//
			this.btnMakeShortCut.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.btnMakeShortCut.Location = new System.Drawing.Point(64, 56);
			this.btnMakeShortCut.Size = new System.Drawing.Size(112, 56);
			this.btnMakeShortCut.Text = "Make ShortCut";
			this.btnMakeShortCut.Click += new System.EventHandler(this.btnMakeShortCut_Click);

			//
			//btnLoadFile
			//
			this.btnLoadFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.btnLoadFile.Location = new System.Drawing.Point(64, 144);
			this.btnLoadFile.Size = new System.Drawing.Size(112, 56);
			this.btnLoadFile.Text = "Load File";
			this.btnLoadFile.Click += new System.EventHandler(this.btnLoadFile_Click);

			//
			// Form1
			//
			this.BackColor = System.Drawing.Color.Linen;
			this.Controls.Add(this.btnLoadFile);
			this.Controls.Add(this.btnMakeShortCut);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Basic4ppc Runner";
			this.GotFocus += new System.EventHandler(this.Form1_GotFocus);
			this.Activated += new System.EventHandler(this.Form1_GotFocus);
			this.Load += new System.EventHandler(this.Form1_Load);
		}
		/////////////////////////////////////Users method///////////////////////////////////////////
		static string fileName="";
		/// <summary>
		/// The first command-line argument, if there is one, is kept as the program to run when the
		/// form loads.
		/// </summary>
		static void Main(string[] args)
		{
				if(args.Length>0)
					fileName=args[0];

			System.Windows.Forms.Application.Run(new Form1());
		}
		private void Form1_Load(object sender, System.EventArgs e)
		{
			if(fileName.Length>0) {
				try{
					// The directory is taken from the full path, so a relative argument still
					// gives an absolute b4pDir. Any failure while loading shows one generic
					// message.
					CRunner.b4pDir=Path.GetDirectoryName(Path.GetFullPath(fileName));
					CRunner.OpenCompiled(fileName);
					// The program ends when its main form closes; the runner then closes too.
					if(CRunner.mainForm!=null)
						CRunner.mainForm.Closed += new System.EventHandler(this.Form1_GotFocus);

				}
				catch{
					MessageBox.Show("Error loading file.","Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);

				}
			}
			else
				this.Text="Basic4ppc - "+CRunner.VERSION;
		}
		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Basic4ppc - Runner\r\n\r\nExample Vendor"+
				"\r\nWritten by: Jane Doe\r\nVersion: "+CRunner.VERSION+"\r\n08\\2005"+"\r\nwww.vendor.example","Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Unlike loading at startup, errors here are not caught.
		/// </summary>
		private void btnLoadFile_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.Cancel)
				return;
			CRunner.b4pDir=Path.GetDirectoryName(openFileDialog1.FileName);
			CRunner.OpenCompiled(openFileDialog1.FileName);
		}

		private void Form1_GotFocus(object sender, System.EventArgs e)
		{
			// A runner started with a file closes itself once the script has set the quit flag and
			// the form gets focus back, is activated again or the program's main form has closed.
			if(fileName.Length>0 && CRunner.blnQuitFlag)
				this.Close();
		}

		private void btnMakeShortCut_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog()==DialogResult.Cancel)
				return;
			try{
				// A buffer of 256 spaces is handed to the native call to receive the folder path;
				// trailing spaces and null characters are trimmed afterwards.
				string programsDir=new string(' ',256);
				SHGetSpecialFolderPath(0,programsDir,2,false);
				string name=Path.GetFileNameWithoutExtension(openFileDialog1.FileName);
				programsDir=programsDir.TrimEnd(new char[2]{' ','\0'});
				// Overwrites any existing file of that name, written as ASCII.
				using(StreamWriter sw=new StreamWriter(Path.Combine(programsDir,name+".lnk"),false,System.Text.Encoding.ASCII)){
					string runnerPath=Path.GetFullPath(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
					string path="\""+runnerPath+"\" \""+openFileDialog1.FileName+"\"";
					// The content is the command's length, then '#', then the quoted runner and
					// program paths. For "\r.exe" and "\a.b4p" it is 17#"\r.exe" "\a.b4p".
					path=path.Length+"#"+path;
					sw.Write(path);
				}
				MessageBox.Show("ShortCut added to Programs section.","Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
			}
			catch {
				MessageBox.Show("Error making shortcut","Basic4ppc",MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1);
			}
		}
	}
}
