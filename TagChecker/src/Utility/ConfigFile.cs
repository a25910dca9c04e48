/*
 * Holds the settings as a string dictionary that the constructor fills either from the XML file or
 * from the defaults table, never both. GetString and SetValue work only on that dictionary;
 * nothing reaches disk until Write, or RestoreDefaults, which resets the dictionary and then
 * writes. When the file exists, only its entries are present, so a key it lacks reads as null
 * rather than as its default. Load and Write log any exception and return normally, so callers
 * cannot tell that they failed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using TagChecker;

namespace Selromex.Utility
{
    /// <summary>
    /// The program's settings file, &lt;folder&gt;&lt;assembly name&gt;.config, in the appSettings
    /// form: &lt;configuration&gt;&lt;appSettings&gt;&lt;add key="..." value="..."/&gt;.
    /// </summary>
    public class ConfigFile
    {
        /// <summary>
        /// Rows of key and value: column 0 is the key and column 1 its value. They are kept so
        /// RestoreDefaults can apply them again.
        /// </summary>
        private string[,] mDefaults;
        private string mFileName;
        private Dictionary<string, string> mValues = new Dictionary<string, string>();

        public ConfigFile(string[,] Defaults)
            : this(Defaults, AppUtils.GetBaseDir())
        {
        }

        /// <summary>
        /// Loads the file in Folder when it exists, else starts from the defaults. Folder ends in
        /// a separator, as AppUtils.GetBaseDir() does.
        /// </summary>
        public ConfigFile(string[,] Defaults, string Folder)
        {
            mDefaults = Defaults;
            // With Folder "C:\App\" and an assembly named TagChecker, this gives
            // "C:\App\TagChecker.config".
            mFileName = Folder + Assembly.GetExecutingAssembly().GetName().Name + ".config";
            if (File.Exists(mFileName))
            {
                Load();
            }
            else
            {
                SetDefaults();
            }
        }

        /// <summary>
        /// The value of Key, or null when the file does not hold it.
        /// </summary>
        public string GetString(string Key)
        {
            string Value = null;
            // TryGetValue leaves Value null on a miss, so a missing key and a key stored as null
            // read the same.
            mValues.TryGetValue(Key, out Value);
            return Value;
        }

        /// <summary>
        /// A null value leaves the key out of the file.
        /// </summary>
        public void SetValue(string Key, string Value)
        {
            // Adds the key or replaces its value; the file changes only at the next Write.
            mValues[Key] = Value;
        }

        public void RestoreDefaults()
        {
            // SetDefaults clears the dictionary first, so keys that are not in the table are
            // dropped from the file too.
            SetDefaults();
            Write();
        }

        public void Write()
        {
            try
            {
                LogFile.LogToFile("Selromex:ConfigFile:Write() " + mFileName);
                XmlWriterSettings MySettings = new XmlWriterSettings();
                MySettings.Indent = true;
                // XmlWriter.Create replaces any existing file; disposing the writer flushes and
                // closes it.
                using (XmlWriter MyWriter = XmlWriter.Create(mFileName, MySettings))
                {
                    MyWriter.WriteStartElement("configuration");
                    MyWriter.WriteStartElement("appSettings");
                    foreach (KeyValuePair<string, string> MyPair in mValues)
                    {
                        if (MyPair.Value != null)
                        {
                            MyWriter.WriteStartElement("add");
                            MyWriter.WriteAttributeString("key", MyPair.Key);
                            MyWriter.WriteAttributeString("value", MyPair.Value);
                            MyWriter.WriteEndElement();
                        }
                    }
                    MyWriter.WriteEndElement();
                    MyWriter.WriteEndElement();
                }
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("Selromex:ConfigFile:Write() EXCEPTION: " + ex.ToString());
            }
        }

        private void Load()
        {
            try
            {
                LogFile.LogToFile("Selromex:ConfigFile:Load() " + mFileName);
                XmlDocument MyDocument = new XmlDocument();
                MyDocument.Load(mFileName);
                foreach (XmlElement MyElement in MyDocument.SelectNodes("/configuration/appSettings/add"))
                {
                    // A missing attribute reads as an empty string, and a key that appears twice
                    // keeps its last value.
                    mValues[MyElement.GetAttribute("key")] = MyElement.GetAttribute("value");
                }
            }
            catch (Exception ex)
            {
                // A file that cannot be read or parsed fails at MyDocument.Load and leaves the
                // dictionary empty, so every key then reads as null.
                LogFile.LogToFile("Selromex:ConfigFile:Load() EXCEPTION: " + ex.ToString());
            }
        }

        private void SetDefaults()
        {
            mValues.Clear();
            // GetLength(0) counts rows: a 3-by-2 table gives three keys, and a key repeated in the
            // table keeps its later value.
            for (int i = 0; i < mDefaults.GetLength(0); i++)
            {
                mValues[mDefaults[i, 0]] = mDefaults[i, 1];
            }
        }
    }
}
