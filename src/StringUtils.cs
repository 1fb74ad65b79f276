/*
 * Formats seconds as mm:ss, so 125 gives 02:05. Hours are dropped, so 3725 also gives 02:05.
 */
using System;
using UnityEngine;

public class StringUtils
{
    public StringUtils()
    {
    }

    public static string ConvertSecondToTimer(int second)
    {
        TimeSpan t = TimeSpan.FromSeconds(second);
        return string.Format("{0:00}:{1:00}", t.Minutes, t.Seconds);
    }
}
