using System;
using System.Collections.Generic;
using System.Linq;

namespace Licensing;

public static class License
{
    private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private static ushort Checksum(IEnumerable<byte> data)
    {
        int checksum = 0;
        foreach (byte dat in data)
        {
            checksum += ((checksum & 1) << 15);
            checksum += dat;
            checksum &= ushort.MaxValue;
        }
        return (ushort)checksum;
    }
    /// <summary>Generates a key.</summary>
    /// <param name="machineInfo">Information about the machine, can be obtained from <see cref="Machine.Info"/></param>
    /// <returns>A string key.</returns>
    public static string GenerateKey(uint machineInfo, DateTime expiration, Feature feature)
    {
        List<byte> key = new List<byte>();
        key.AddRange(BitConverter.GetBytes(machineInfo));
        // the number of seconds between the epoch and the expiration date
        key.AddRange(BitConverter.GetBytes((int)Math.Round((expiration - epoch).TotalSeconds)));
        key.Add((byte)feature);
        // we skip the first 4 bytes, which are the machine info, and do not include
        // them in our checksum.
        key.AddRange(BitConverter.GetBytes(Checksum(key.Skip(4))));
        return Convert.ToBase64String(key.ToArray());
    }
    public static (Feature feature, DateTime expiration) Unpack(string key)
    {
        if (key.Length != 16) throw new ArgumentException("The key must be 16 characters.");
        byte[] bytes = Convert.FromBase64String(key);
        if (BitConverter.ToUInt32(bytes, 0) != Machine.Info) throw new ArgumentException("The key is invalid.");
        ushort ch = Checksum(bytes.Skip(4).Take(5));
        if (ch != BitConverter.ToUInt16(bytes, bytes.Length - 2)) throw new ArgumentException("The key is invalid.");
        return ((Feature)bytes[bytes.Length - 3], epoch.AddSeconds(BitConverter.ToInt32(bytes, bytes.Length - 4 - 2 - 1)));
    }
}
