Sub Globals
rpix = ""
rshow = ""
rclose = 0
rclose2 = 0
rhide = ""
End Sub

Sub App_Start
AddForm(Form2, "Second")
Form1.Show
Form1.LoadPicture("pic.bmp")
rpix = Form1.GetPixel(100, 100) & ","
Form1.Color = cWhite
Form1.DrawImage("pic.bmp", 0, 0)
Form1.DrawImage("pic.bmp", 200, 0, 220, 40)
Form1.Line(0, 100, 60, 100, cGreen)
Form1.Line(10, 10, 30, 30, cRed, BF)
Form1.Line(40, 10, 60, 30, cBlue, B)
Form1.Circle(100, 50, 10, cYellow, F)
Form1.Circle(150, 50, 10, cBlack)
Form1.DrawString("Hi", 12, 0, 120, 100, 150, cBlack)
rpix = rpix & Form1.GetPixel(4, 4) & "," & Form1.GetPixel(210, 30) & "," & Form1.GetPixel(30, 100) & "," & Form1.GetPixel(20, 20)
rpix = rpix & "," & Form1.GetPixel(40, 20) & "," & Form1.GetPixel(45, 20) & "," & Form1.GetPixel(100, 50) & "," & Form1.GetPixel(160, 50) & "," & Form1.Color
Form2.Show
Form2.Close
Form2.Show
Form2.Close
Form2.Show
Form2.Hide
rhide = rclose2 & "h"
Form1.Hide
rhide = rhide & "H"
End Sub

Sub Form2_Close
rclose2 = rclose2 + 1
End Sub

Sub Form1_Show
rshow = "shown"
End Sub

Sub Form1_Close
rclose = rclose + 1
If rclose = 1 Then Form1.CancelClose
End Sub

@designer
addform(form1,"Drawing","",255,255,255)@
