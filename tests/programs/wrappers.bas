Sub Globals
rlabel = ""
rradio = ""
rpanel = ""
rclick = ""
End Sub

Sub App_Start
Form1.Show
AddPanel(Form1, panel2, 0, 110, 200, 100)
AddLabel(panel2, label2, 5, 5, 80, 20, "L2")
AddRadioBtn(panel2, radio3, 5, 30, 80, 20, "R3")
rlabel = Label1.Text & Label2.Text & Label2.Top
Label1.Text = "Changed"
rlabel = rlabel & Label1.Text
rradio = Radio1 & Radio2.Checked & Radio3
Radio2 = true
Radio3.Checked = true
rradio = rradio & Radio1 & Radio2 & Radio3
rpanel = Panel1.Color & Panel1.Left & Panel1.Visible
Panel1.Color = cRed
Panel1.Left = 10
Panel1.Visible = false
rpanel = rpanel & "," & Panel1.Color & Panel1.Left & Panel1.Visible & Label1.Visible
End Sub

Sub Radio1_Click
rclick = rclick & "r"
End Sub

@designer
addform(form1,"Wrappers","",255,255,255)@
addpanel(form1,panel1,0,0,200,100,200,200,255,true,true)@
addlabel(panel1,label1,5,5,80,20,"L1",200,200,255,0,0,0,true,true,9)@
addradiobtn(panel1,radio1,5,30,80,20,"R1",200,200,255,0,0,0,true,true,true,9)@
addradiobtn(panel1,radio2,5,55,80,20,"R2",200,200,255,0,0,0,true,true,false,9)@
