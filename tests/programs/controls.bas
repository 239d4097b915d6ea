Sub Globals
rprops = ""
radd = ""
rsel = ""
rclick = ""
rtick = 0
End Sub

Sub App_Start
Form1.Show
rprops = Button1.Text & Button1.Left & "," & Text1 & Text1.Multiline & "," & Combo1.Count & Combo1.Item(1) & "," & Check1 & "," & Image1.Mode
Button1.Text = "Stop"
Button1.Left = 20
Text1 = "new"
Text1.Multiline = true
Combo1.Add("c")
Check1.Checked = false
Image1.Mode = cNormalImage
rprops = rprops & ";" & Button1.Text & Button1.Left & "," & Text1.Text & Text1.Multiline & "," & Combo1.Count & Combo1.Item(2) & "," & Check1 & "," & Image1.Mode
AddButton(Form1, b2, 10, 200, 60, 20, "B2")
AddTextBox(Form1, t2, 80, 200, 60, 20, "T2")
AddComboBox(Form1, c2, 150, 200, 60, 20)
AddCheckBox(Form1, k2, 10, 230, 60, 20, "K2")
AddImage(Form1, i2, 80, 230, 20, 20)
AddTimer(tm2)
i2.Mode = cStretchImage
i2.LoadPicture("pic.bmp")
c2.Add("x")
k2 = true
tm2.Interval = 500
radd = b2.Text & t2 & c2.Item(0) & k2 & tm2.Interval & tm2.Enabled & i2.Width & i2.Mode
Combo1.SelectedIndex = 1
Timer1.Enabled = true
End Sub

Sub Combo1_SelectionChanged(index, item)
rsel = index & item
End Sub

Sub Button1_Click
rclick = rclick & "c"
End Sub

Sub Timer1_Tick
rtick = rtick + 1
If rtick = 3 Then Timer1.Enabled = false
End Sub

@designer
addform(form1,"Controls","",255,255,255)@
addbutton(form1,button1,10,10,80,30,"Go",212,208,200,0,0,0,true,true,9)@
addtextbox(form1,text1,10,50,80,25,"hi",255,255,255,0,0,0,true,true,false,9)@
addcombo(form1,combo1,10,80,80,25,"",255,255,255,0,0,0,true,true,2,"a","b",9)@
addcheckbox(form1,check1,10,110,80,25,"Chk",255,255,255,0,0,0,true,true,true,9)@
addimage(form1,image1,100,10,50,50,"cStretchImage","pic.bmp",255,255,255,true,true)@
addtimer(form1,timer1,0,0,50)@
