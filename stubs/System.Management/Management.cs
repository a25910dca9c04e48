// Stand-in for System.Management (WMI), whose ManagementObjectSearcher.Get() Mono does not
// implement. It holds only the members TagChecker calls, and answers "SELECT * FROM <class>"
// from a plain table file, <class>.txt: a line of tab-separated property names, then one object
// a line. The folder is the WMI_TABLES environment variable, else the program's folder. The scope
// is not read: every table stands for root\CIMV2.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        private string mQuery;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            mQuery = queryString;
        }

        /// <summary>
        /// The objects of the queried class; none when the class has no table.
        /// </summary>
        public ManagementObject[] Get()
        {
            string ClassName = mQuery.Substring(mQuery.IndexOf("FROM", StringComparison.OrdinalIgnoreCase) + 4).Trim();
            string Folder = Environment.GetEnvironmentVariable("WMI_TABLES");
            if (string.IsNullOrEmpty(Folder))
            {
                Folder = AppDomain.CurrentDomain.BaseDirectory;
            }
            string TableFile = Path.Combine(Folder, ClassName + ".txt");
            List<ManagementObject> Objects = new List<ManagementObject>();
            if (File.Exists(TableFile))
            {
                string[] Lines = File.ReadAllLines(TableFile);
                string[] Names = Lines[0].Split('\t');
                for (int i = 1; i < Lines.Length; i++)
                {
                    if (Lines[i].Length > 0)
                    {
                        Objects.Add(new ManagementObject(Names, Lines[i].Split('\t')));
                    }
                }
            }
            return Objects.ToArray();
        }
    }

    public class ManagementObject
    {
        private Dictionary<string, string> mProperties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(string[] Names, string[] Values)
        {
            for (int i = 0; i < Names.Length; i++)
            {
                mProperties[Names[i]] = (i < Values.Length && Values[i].Length > 0) ? Values[i] : null;
            }
        }

        /// <summary>
        /// The property's value; null when the object has none. A name the class does not have
        /// throws.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            if (!mProperties.ContainsKey(propertyName))
            {
                throw new ArgumentException("Not found: " + propertyName);
            }
            return mProperties[propertyName];
        }
    }
}
