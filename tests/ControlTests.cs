/*
 * xUnit tests that load script programs through Programs.Load and check the globals those scripts
 * wrote. They also check which parent each created control ended up in, and drive events by
 * clicking controls, pumping messages, and showing and closing forms.
 */
using System;
using System.Windows.Forms;
using Telnorel.EnhancedControls;
using Xunit;
using static Runner.Tests.Programs;

namespace Runner.Tests
{
	public class ControlTests
	{
		[Fact]
		public void DesignerAndAddKeywordControlsWithTheirProperties()
		{
			Load("controls");
			// The two buttons' property readouts are joined by ";".
			Assert.Equal("Go10,hifalse,2b,true,cStretchImage;Stop20,newtrue,3c,false,cnormalimage", Global("rprops"));
			Assert.Equal("B2T2xtrue500false20cstretchimage", Global("radd"));
			Assert.Same(Control("form1"), Control("b2").Parent);
		}

		[Fact]
		public void EventsRunTheirSubs()
		{
			Load("controls");
			Assert.Equal("1b", Global("rsel"));
			((Button)Control("button1")).PerformClick();
			Assert.Equal("c", Global("rclick"));
			// Timer ticks arrive only through the message loop, so messages are pumped until rtick
			// reaches "3" or ten seconds pass.
			DateTime end = DateTime.Now.AddSeconds(10);
			while (Global("rtick") != "3" && DateTime.Now < end)
				Application.DoEvents();
			Assert.Equal("3", Global("rtick"));
		}

		[Fact]
		public void LabelInAPanelAndAddLabel()
		{
			Load("wrappers");
			Assert.Equal("L1L25Changed", Global("rlabel"));
			Assert.Same(Control("panel2"), Control("label2").Parent);
		}

		[Fact]
		public void RadioButtonsCheckedAndClick()
		{
			Load("wrappers");
			// Clicking radio1 has to run its _click sub, which writes rclick.
			Assert.Equal("truefalsefalsefalsetruetrue", Global("rradio"));
			((RadioButton)Control("radio1")).PerformClick();
			Assert.Equal("r", Global("rclick"));
		}

		[Fact]
		public void PanelPropertiesAndChildren()
		{
			Load("wrappers");
			Assert.Equal("-36185610true,-6553610falsefalse", Global("rpanel"));
			Assert.Same(Control("panel1"), Control("radio2").Parent);
		}

		[Fact]
		public void DrawingIsReadBackThroughGetPixel()
		{
			Load("forms");
			Assert.Equal("-8388480,-8388480,-8388480,-16744448,-65536,-16776961,-1,-256,-16777216,-1", Global("rpix"));
		}

		[Fact]
		public void FormEventsShowCloseAndCancelClose()
		{
			Load("forms");
			Assert.Equal("shown", Global("rshow"));
			// Form2 was shown and closed twice, then shown and hidden; Form1 was hidden last.
			Assert.Equal("2hH", Global("rhide"));
			Assert.False(Control("form2").Visible);
			CEnhancedForm form1 = (CEnhancedForm)Control("form1");
			Assert.False(form1.Visible);
			form1.Show();
			// The first Close is cancelled by the form's closing sub: rclose counts 1 and the form
			// stays visible.
			form1.Close();
			Assert.Equal("1", Global("rclose"));
			Assert.True(form1.Visible);
			// The second Close goes through; once the main form has closed, the runner's mainForm
			// is null.
			form1.Close();
			Assert.Equal("2", Global("rclose"));
			Assert.Null(Programs.Runner.mainForm);
		}
	}
}
