// Stand-in for the maker's shared "dgpcmncs" library (not in the tree): a Java-style properties
// file of key=value lines (split at the first '='; '#' starts a comment line), kept in file order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace obrefen.dgpcmncs.core.tools
{
    public class Properties
    {
        private readonly List<string> order = new List<string>();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// A copy of the keys in file order, so values may change while it is enumerated.
        /// </summary>
        public ICollection Keys
        {
            get { return order.ToArray(); }
        }

        public void Load(string path)
        {
            ReadFile(path, 1);
        }

        public void ReadFile(string path, int mode)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Properties file not found", path);
            }
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                ReadStream(stream);
            }
        }

        public void ReadStream(Stream stream)
        {
            StreamReader reader = new StreamReader(stream);
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                line = line.Trim();
                int equals = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || equals < 0)
                {
                    continue;
                }
                AddProperty(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim(), true);
            }
        }

        /// <summary>
        /// The value of key, or null when it is absent.
        /// </summary>
        public string GetProperty(string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : null;
        }

        public void AddProperty(string key, string value, bool overwrite)
        {
            if (values.ContainsKey(key))
            {
                if (!overwrite)
                {
                    throw new ArgumentException("Property already exists: " + key);
                }
            }
            else
            {
                order.Add(key);
            }
            values[key] = value;
        }

        public void Remove(string key)
        {
            if (values.Remove(key))
            {
                order.Remove(key);
            }
        }

        public void Store(string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                foreach (string key in order)
                {
                    writer.WriteLine(key + "=" + values[key]);
                }
            }
        }
    }
}
