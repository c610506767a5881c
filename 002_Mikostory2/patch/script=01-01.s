placeholder 01-01.s
