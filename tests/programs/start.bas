Sub App_Start
Form1.Show
FileOpen(c, "start.txt", cWrite)
FileWrite(c, "ended")
FileClose(c)
Timer1.Enabled = true
End Sub

Sub Timer1_Tick
AppClose
End Sub

@designer
addform(form1,"Start","",255,255,255)@
addtimer(form1,timer1,0,0,200)@
