// Stand-in for VoxelBusters Native Plugins (CloudServices): the cloud key-value store read from a key=value file.
using System.Collections.Generic;
using System.IO;

namespace VoxelBusters.NativePlugins
{
    public class CloudServices
    {
        public delegate void InitialiseCompletion(bool _success);

        public static event InitialiseCompletion KeyValueStoreDidInitialiseEvent;

        // One key=value a line; no file (or null) is an empty store.
        public static string FilePath;

        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// Fires the event with true at once; the plug-in reports the result of syncing with the
        /// platform's cloud store, which this stub never contacts.
        /// </summary>
        public void Initialise()
        {
            Synchronise();
            if (KeyValueStoreDidInitialiseEvent != null)
            {
                KeyValueStoreDidInitialiseEvent(true);
            }
        }

        public void Synchronise()
        {
            values.Clear();
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int equals = line.IndexOf('=');
                if (equals > 0)
                {
                    values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1);
                }
            }
        }

        public bool HasKey(string _key)
        {
            return values.ContainsKey(_key);
        }

        public long GetLong(string _key)
        {
            return values.TryGetValue(_key, out string value) && long.TryParse(value.Trim(), out long number) ? number : 0;
        }

        public string GetString(string _key)
        {
            return values.TryGetValue(_key, out string value) ? value : null;
        }
    }
}
