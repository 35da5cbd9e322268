// Stand-in for System.Management.Automation, the Windows PowerShell host with its Appx cmdlets
// (no net48 build of it is served). It prints each script it is handed to standard output, one
// line, and returns no objects.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Management.Automation
{
    public class PowerShell : IDisposable
    {
        private readonly List<string> scripts = new List<string>();

        public static PowerShell Create()
        {
            return new PowerShell();
        }
        public PowerShell AddScript(string script)
        {
            scripts.Add(script);
            return this;
        }
        public Collection<PSObject> Invoke()
        {
            return Invoke<PSObject>();
        }
        public Collection<T> Invoke<T>()
        {
            foreach (string script in scripts)
            {
                Console.WriteLine(script);
            }
            return new Collection<T>();
        }
        public void Dispose()
        {
        }
    }
    public class PSObject
    {
        public Dictionary<string, PSMemberInfo> Members { get; } = new Dictionary<string, PSMemberInfo>();
    }
    public class PSMemberInfo
    {
        public object Value { get; set; }
    }
}
