/*
 * Maps uppercase letters to indices 0–25 and back, folding larger indices down by steps of 26.
 */
using System;

public static class AlphabetMap
{
    public static char intToChar(int i)
    {
        while (i > 25) i -= 26;
        if (i < 0) i += 26;
        return Convert.ToChar(i + Convert.ToInt32('A'));
    }

    public static int charToInt(char c)
    {
        return Convert.ToInt32(c) - Convert.ToInt32('A');
    }
}
