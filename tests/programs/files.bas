Sub Globals
rfiles = ""
End Sub

Sub App_Start
FileOpen(c, "files.txt", cWrite)
FileWrite(c, "one")
FileClose(c)
FileOpen(c, "files.txt", cWrite, cAppend)
FileWrite(c, "two")
FileClose(c)
FileOpen(c, "files.txt", cRead)
s = FileRead(c)
Do Until s = EOF
rfiles = rfiles & s & ";"
s = FileRead(c)
Loop
FileClose(c)
FileOpen(c, "files.txt", cRead)
rfiles = rfiles & FileReadToEnd(c)
FileClose(c)
rfiles = rfiles & FileExist("files.txt") & FileExist("none.txt")
End Sub
