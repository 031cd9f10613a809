/*
 * Fingerprints the machine by reading the baseboard serial number and processor ID through WMI and
 * hashing their concatenation with Adler-32, computed once when Info is first initialized.
 */
using System;
using System.Management;

namespace Licensing;

public static class Machine
{

    private static uint Adler32(string str)
    {
        uint a = 1, b = 0;
        foreach (char ch in str)
        {
            a = (a + ch) % 65521;
            b = (b + a) % 65521;
        }
        return (b << 16) | a;
    }

    private static uint GenerateMachineInfo()
    {
        string boardSN = QueryProperty("Win32_BaseBoard", "SerialNumber");
        string processorID = QueryProperty("Win32_processor", "ProcessorID");
        // One missing value is allowed, since concatenating null adds an empty string.
        if (boardSN == null && processorID == null) throw new Exception("All machine info is null. I cannot tie the key to this machine.");
        return Adler32(boardSN + processorID);
    }

    public static readonly uint Info = GenerateMachineInfo();

    internal static string QueryProperty(string from, string property)
    {
        try
        {
            var searcher = new ManagementObjectSearcher("Select * From " + from);
            foreach (ManagementObject obj in searcher.Get())
            {
                // Only the first result is read; a null property makes ToString throw, which the
                // catch turns into null.
                return obj[property].ToString();
            }
        }
        catch { }
        return null;
    }
}
