// Stand-in for the lifting device's controller, the far end of the service tool's serial line: a
// plain device, not a rebuild. It reads the tool's commands on standard input, one a line, and
// answers on standard output with "\r\n"-ended lines in the shapes the tool parses. Its readings are
// those of an idle device on its charger; its clock, service date and config keep what the tool
// sets while it runs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Raizer2.Device
{
    /// <summary>
    /// Neither reads nor writes any file: config lives only in this process and is lost when it
    /// ends, so a following run starts from the defaults above.
    /// </summary>
    static class Device
    {
        const string TimeFormat = "yyyy-MM-ddTHH:mm:ssZ";
        static TimeSpan clockOffset = TimeSpan.Zero;
        static DateTime Clock => DateTime.UtcNow + clockOffset;
        static long serviceTime = new DateTimeOffset(DateTime.UtcNow.AddMonths(6)).ToUnixTimeSeconds();

        static readonly Dictionary<string, int> config = new Dictionary<string, int>
        {
            ["BAT_MAX_CAP_UAH"] = 5000000, ["BAT_MIN_MV"] = 10500, ["LIMIT_UP_MA"] = 9000, ["LIMIT_DOWN_MA"] = 7000,
            ["REMOTE_CALL_S"] = 15, ["REMOTE_CALL_CNT"] = 4, ["AUTO_OFF_TIME_S"] = 900, ["LOG_MASK_SHELL"] = 31,
            ["LOG_MASK_FILE"] = 15, ["SERVICE_CALL_S"] = 20, ["SERVICE_CALL_CNT"] = 30, ["SERVICE_CALL_OFF"] = 0,
        };
        static readonly string[] telemetry =
        {
            "BAT_CAP_UAH: <3750000>", "CHG_ATTACH: <12>", "CHG_FULL: <9>", "TOP_SW_CNT: <431>",
            "BOTTOM_SW_CNT: <428>", "OVERLOAD_UP: <2>", "OVERLOAD_DOWN: <0>", "BOOT_CNT: <57>",
        };
        static readonly string[] inputs =
        {
            "KEY_UP: 0", "KEY_DOWN: 0", "KEY_PWR: 1", "ENDSTOP_UP: 0", "ENDSTOP_DOWN: 1", "EMERGENCY: 0",
            "LEG_1: 1", "LEG_2: 1", "LEG_3: 1", "LEG_4: 1", "LEG_5: 0", "LEG_6: 0", "REMOTE: 0",
        };
        static readonly string[][] logFiles =
        {
            new[]
            {
                "1767225600.015 [INFO] <main>: Boot, firmware 2.1.0",
                "1767225601.230 [INFO] <charger>: Charger attached",
                "1767279960.500 [WARN] <motor>: Overload going up",
            },
            new[]
            {
                "1767312000.002 [INFO] <main>: Boot, firmware 2.1.0",
                "1767312123.777 [ERROR] <battery>: Backup battery low",
            },
        };

        static void Main()
        {
            string command;
            while ((command = Console.ReadLine()) != null)
            {
                foreach (var line in Answer(command.Trim().Split(' ')))
                    Console.Write(line + "\r\n");
                Console.Out.Flush();
            }
        }

        static IEnumerable<string> Answer(string[] command)
        {
            var timeGiven = command.Length == 2 && (command[0] == "clock" || command[0] == "service");
            switch (timeGiven ? command[0] + " <time>" : string.Join(" ", command.Take(2)))
            {
                case "ver": return new[] { "sw-ver: <2.1.0>" };
                case "uid": return new[] { "uid: <0047003A3436510E37363838>" };
                case "clock": return new[] { "RTC: " + Clock.ToString(TimeFormat, CultureInfo.InvariantCulture) };
                case "clock <time>":
                    clockOffset = ParseTime(command[1]) - DateTime.UtcNow;
                    return new string[0];
                case "service <time>":
                    serviceTime = new DateTimeOffset(ParseTime(command[1])).ToUnixTimeSeconds();
                    return new string[0];
                case "charger": return new[] { "Charging: <on>", "Charge Voltage: <12600>", "Charge Current: <480>" };
                case "telem list": return telemetry.Concat(new[] { $"SERVICE_TIME: <{serviceTime}>" });
                case "config list": return config.Select(c => $"{c.Key}: <{c.Value}>");
                case "config set":
                    config[command[2]] = int.Parse(command[3]);
                    return new string[0];
                case "config save": return new string[0];
                case "adc vbat": return new[] { "VBAT: <3012>" };
                case "adc temp": return new[] { "Tempature: <24>" };
                case "adc read": return new[] { command[2] == "1" ? "ADC Ch<1>: 1650.4 mV" : $"ADC Ch<{command[2]}>: 760.2 mV" };
                case "input read": return inputs;
                case "ina read": return new[] { "INA1: <24950>, <310>", "INA2: <24930>, <0>" };
                case "ls LT/LOG": return logFiles.Select((lines, i) => $"RLOG{i + 1:D4}.TXT {lines.Sum(l => l.Length + 2)}");
                case "log appender": return logFiles.SelectMany(lines => lines);
                // Only answers. This stub starts no boot loader and goes on reading commands.
                case "update": return new[] { "Starting the boot loader." };
                default: return new[] { "Unknown command: " + string.Join(" ", command) };
            }
        }

        static DateTime ParseTime(string time) =>
            DateTime.ParseExact(time, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
    }
}
