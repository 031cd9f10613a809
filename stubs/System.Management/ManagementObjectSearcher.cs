// Stand-in for WMI (System.Management), a Windows service that Mono cannot query: only the members
// Licensing.Machine calls. It answers its two queries from this Linux machine's own identity; a
// property it cannot read gives nothing.
using System.IO;
using System.Linq;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        readonly string className;

        /// <param name="queryString">"Select * From CLASS"</param>
        public ManagementObjectSearcher(string queryString)
        {
            className = queryString.Split(' ').Last();
        }

        public ManagementObject[] Get() => new[] { new ManagementObject(className) };
    }

    public class ManagementObject
    {
        readonly string className;

        internal ManagementObject(string className)
        {
            this.className = className;
        }

        public object this[string propertyName]
        {
            get
            {
                switch ($"{className}.{propertyName}".ToLowerInvariant())
                {
                    case "win32_baseboard.serialnumber":
                        return ReadFirst("/sys/class/dmi/id/board_serial") ?? ReadFirst("/etc/machine-id");
                    case "win32_processor.processorid":
                        // The processor's identification as the kernel reports it for the first CPU.
                        var fields = new[] { "vendor_id", "cpu family", "model", "stepping" };
                        var lines = (ReadFirst("/proc/cpuinfo") ?? "").Split('\n').Where(l => fields.Contains(l.Split(':')[0].Trim()));
                        var id = string.Join(" ", lines.Take(fields.Length).Select(l => l.Split(':')[1].Trim()));
                        return id.Length == 0 ? null : id;
                    default:
                        return null;
                }
            }
        }

        static string ReadFirst(string path)
        {
            try
            {
                var text = File.ReadAllText(path).Trim();
                return text.Length == 0 ? null : text;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
