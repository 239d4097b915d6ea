Sub Globals
rif = ""
rfor = ""
rwhile = ""
runtil = ""
rselect = ""
rexit = ""
rreturn = ""
rgoto = ""
End Sub

Sub App_Start
For i = 1 To 3
If i = 1 Then
rif = rif & "a"
Else If i = 2 Then
rif = rif & "b"
Else
rif = rif & "c"
End If
If i > 2 Then rif = rif & "T" Else rif = rif & "F"
Next
For i = 10 To 1 Step -3
rfor = rfor & i & ","
Next
n = 0
Do While n < 3
n = n + 1
rwhile = rwhile & n
Loop
For i = 1 To 4
Select i * 2
Case 2
rselect = rselect & "two"
Case 4, 6
rselect = rselect & "m"
Case Else
rselect = rselect & "e"
End Select
Next
Do Until n = 0
n = n - 1
Select n
Case 0
runtil = runtil & "z"
Case 1, 2
runtil = runtil & "o"
Case Else
runtil = runtil & "e"
End Select
Loop
For i = 1 To 10
For j = 1 To 10
If j = 2 Then
Exit
End If
rexit = rexit & j
Next
If i = 3 Then Exit
Next
rexit = rexit & "-" & i
rreturn = Find(7)
Jump
End Sub

Sub Find(x)
For k = 1 To 100
Do While k > 0
If k = x Then Return k * 2
k = k + 1
Loop
Next
Return -1
End Sub

Sub Jump
For k = 1 To 5
Select k
Case 4
Goto Out
End Select
rgoto = rgoto & k
Next
rgoto = "not reached"
Out:
rgoto = rgoto & "!"
End Sub

Sub Broken
For k = 1 To 2
k = 0
End Sub
