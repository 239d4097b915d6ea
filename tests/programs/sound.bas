Sub App_Start
Sound("beep.wav")
FileOpen(c, "sound.txt", cWrite)
FileWrite(c, "after")
FileClose(c)
End Sub
