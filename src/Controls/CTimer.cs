/*
 * Lets scripts create timers, read or set their enabled state and interval, and run a script sub
 * on each tick. A timer is made either by addTimer, which reads its name from the script's words,
 * or by ShortAdd from a comma-separated string. Both register a disabled timer in
 * CRunner.htControls under its name and then hook the tick handler. Property later finds the timer
 * by that name, and Tick finds the sub named after the timer plus "_tick" in CRunner.htSubs.
 */
using System;
using System.Windows.Forms;
using Telnorel.EnhancedControls;

namespace Telnorel.Controls
{
	/// <summary>
	/// Summary description for Timer.
	/// </summary>
	public class CTimer:CControls
	{

		public CTimer(Telnorel.CRunner CRunner):base(CRunner){}
		/// <summary>
		/// Steps the word index once and reads the property name with nextWord. For an assignment
		/// it skips one more word before evaluating the value. Names other than enabled and
		/// interval return the place with no value.
		/// </summary>
		protected override MethodReturn Property(string name,Place place,bool assign,ref Locals locals)
		{
			WrapControl wControl=(WrapControl)CRunner.htControls[name];
			string prop;
			CEnhancedTimer tmr=(CEnhancedTimer)wControl.control;
			place.WordI+=1;
			Word w=CRunner.nextWord(true,ref place);
			prop=w.Value;
			if(assign)
				place.WordI+=1;
			switch(prop){
				case "enabled":
					if(assign) {
						RunReturn rn=CRunner.RunCode(place,true,true,ref locals);
						place=rn.place;
						// bool.Parse accepts "true" or "false" in any case and throws on other
						// text; reading back gives the lowercase form.
						tmr.Enabled=bool.Parse(rn.vString);
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,tmr.Enabled.ToString().ToLower(),0);
				case "interval":
					if(assign) {
						RunReturn rn=CRunner.RunCode(place,false,true,ref locals);
						place=rn.place;
						// The numeric result is truncated toward zero, so 250.7 gives an interval
						// of 250.
						tmr.Interval=(int)rn.vDouble;
						return new MethodReturn(place);
					}
					else
						return new MethodReturn(place,tmr.Interval.ToString(),0);
			}
			return new MethodReturn(place);
		}

		public MethodReturn addTimer(Place place,ref Locals locals)
		{
			place.WordI+=1;
			string Name=CRunner.nextWord(true,ref place).Value;
			place.WordI+=1;
			CEnhancedTimer tmr;
			tmr=new CEnhancedTimer();
			// Hashtable.Add throws if a control with the same name is already registered.
			CRunner.htControls.Add(Name,new WrapControl(tmr,this));
			tmr.name=Name;
			tmr.Enabled=false;
			AddEvents(tmr);
			return new MethodReturn(place);
		}
		private void AddEvents(CEnhancedTimer tmr)
		{
			// The handler is attached only if the sub already exists when the timer is created;
			// for a timer named t1 the sub must be t1_tick.
			if(CRunner.htSubs.Contains(tmr.name+"_tick")) {
				tmr.Tick+=new EventHandler(Tick);
			}
		}
		private void Tick(object sender,EventArgs e)
		{
			CEnhancedTimer tmr=(CEnhancedTimer)sender;
			Place place1=(Place)CRunner.htSubs[tmr.name+"_tick"];
			CRunner.StartSub(ref CRunner.nullPlace,CRunner.nullVars,ref CRunner.nullLocals,place1);

		}

		//addTimer(FrmName,Name,Left,Top,Interval)
		public void ShortAdd(string s)
		{
			CEnhancedTimer tmr=new CEnhancedTimer();
			string FrmName,Name,Interval;
			int left,top;
			GetProperties(s,out FrmName,out Name,out left,out top,out Interval);
			tmr.name=Name;
			tmr.Enabled=false;
			tmr.Interval=int.Parse(Interval);
			CRunner.htControls.Add(tmr.name,new WrapControl(tmr,this));
			AddEvents(tmr);

		}
		/// <summary>
		/// Splits on the first four commas, so "frm,t1,0,0,500" gives FrmName "frm", Name "t1",
		/// Left 0, Top 0 and Interval "500". With fewer commas IndexOf returns -1 and Substring
		/// throws.
		/// </summary>
		public static void GetProperties(string s,out string FrmName,out string Name,out int Left,out int Top,out string Interval)
		{
			int i1,i2;
			i1=s.IndexOf(",");
			FrmName=s.Substring(0,i1);
			i2=s.IndexOf(",",i1+1);
			Name=s.Substring(i1+1,i2-i1-1);
			i1=s.IndexOf(",",i2+1);
			Left=int.Parse(s.Substring(i2+1,i1-i2-1));
			i2=s.IndexOf(",",i1+1);
			Top=int.Parse(s.Substring(i1+1,i2-i1-1));
			Interval=s.Substring(i2+1,s.Length-i2-1);
		}
	}
}
