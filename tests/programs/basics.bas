Sub Globals
Dim arr(4), order
order = "g"
rdim = ""
rexpr = ""
rsub = ""
rstr = ""
rmath = ""
rtime = ""
End Sub

Sub App_Start
order = order & "s"
Dim loc
arr(1) = 5
arr(2) = arr(1) * 2
rdim = arr(1) & arr(2) & "[" & arr(3) & "]" & loc
rexpr = 2 + 3 * 4 & "," & (2 + 3) * 4 & "," & 17 mod 5 & "," & 2 ^ 3 - 1 & "," & 10 / 4 - 4
rexpr = rexpr & ",t=" & -5 & "," & 5 & -3 & ",a" & (2 - 7) & "," & (4)
rsub = Join(Twice(3), "x") & Join("a", "b")
rstr = StrLength("hello") & StrToUpper("ab") & StrToLower("CD") & SubString("abcdef", 2, 3) & StrAt("xyz", 1)
rstr = rstr & StrIndexOf("hello", "l", 0) & StrReplace("a-b-c", "-", "+") & StrInsert("abc", 1, "X") & StrRemove("abcdef", 1, 2)
rmath = Abs(-2.5) & "," & Int(3.7) & "," & Round(2.567, 2) & "," & Max(3, 8) & "," & Min(3, 8) & "," & Sin(0) & "," & Cos(0)
rmath = rmath & "," & Tan(0) & "," & ASin(1) * 2 & "," & ACos(1) & "," & ATan(0) & "," & Log(100) & "," & Ln(1)
r = Rnd(1, 3)
If r >= 1 And r < 3 Then rmath = rmath & ",rnd"
rtime = DateY & "," & DateM & "," & DateD & "," & TimeH & "," & TimeM & "," & TimeS
End Sub

Sub Twice(n)
Return n * 2
End Sub

Sub Join(a, b)
Return a & "+" & b
End Sub
