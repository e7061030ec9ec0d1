// Stand-in for the sign-in service's user directory (not in the tree): the Process Manager and XDL
// accounts, kept in one small text file in the install folder, one account a line:
// kind|name|SHA-256 of "name:password" in hex|level|contact.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using obrefen.dgpcmncs.core.tools;

namespace Obrefen.CalveLor.UserManagement
{
    public enum AccountKind { ProcessManager, Xdl }

    public enum AccessLevel { Administrator, Operator }

    public static class UserStore
    {
        /// <summary>
        /// &lt;install&gt;/UserStore.txt.
        /// </summary>
        public static string FilePath
        {
            get { return Path.Combine(Config.GetInstallationDirectory(), "UserStore.txt"); }
        }

        /// <summary>
        /// The accounts of one kind, in file order; none when the file is missing.
        /// </summary>
        public static List<FFUser> List(AccountKind kind)
        {
            List<FFUser> users = new List<FFUser>();
            foreach (string[] entry in ReadEntries())
            {
                if (entry[0] == kind.ToString())
                {
                    users.Add(ToUser(entry));
                }
            }
            return users;
        }

        /// <summary>
        /// Adds an account. A name that is empty, holds '|' or a line break, or is already taken for this
        /// kind (ignoring case) throws ArgumentException.
        /// </summary>
        public static void Add(AccountKind kind, string name, string password, AccessLevel level, string contact)
        {
            if (!IsValidName(name) || Find(kind, name) != null)
            {
                throw new ArgumentException("Invalid or existing user name: " + name);
            }
            string line = string.Join("|", kind.ToString(), name, Hash(name, password), level.ToString(),
                (contact ?? "").Replace("\r", " ").Replace("\n", " "));
            File.AppendAllText(FilePath, line + Environment.NewLine);
        }

        /// <summary>
        /// Removes the account; false when there is none of that kind and name.
        /// </summary>
        public static bool Remove(AccountKind kind, string name)
        {
            List<string> kept = new List<string>();
            bool removed = false;
            foreach (string[] entry in ReadEntries())
            {
                if (entry[0] == kind.ToString() && string.Equals(entry[1], name, StringComparison.OrdinalIgnoreCase))
                {
                    removed = true;
                    continue;
                }
                kept.Add(string.Join("|", entry));
            }
            if (removed)
            {
                File.WriteAllLines(FilePath, kept.ToArray());
            }
            return removed;
        }

        /// <summary>
        /// The account when name and password match, else null.
        /// </summary>
        public static FFUser Check(AccountKind kind, string name, string password)
        {
            string[] entry = Find(kind, name);
            return entry != null && entry[2] == Hash(entry[1], password ?? "") ? ToUser(entry) : null;
        }

        public static bool IsValidName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Trim() == name && name.IndexOfAny(new char[] { '|', '\r', '\n' }) < 0;
        }

        private static string[] Find(AccountKind kind, string name)
        {
            foreach (string[] entry in ReadEntries())
            {
                if (entry[0] == kind.ToString() && string.Equals(entry[1], name, StringComparison.OrdinalIgnoreCase))
                {
                    return entry;
                }
            }
            return null;
        }

        private static IEnumerable<string[]> ReadEntries()
        {
            if (!File.Exists(FilePath))
            {
                yield break;
            }
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] entry = line.Split(new char[] { '|' }, 5);
                if (entry.Length == 5)
                {
                    yield return entry;
                }
            }
        }

        private static FFUser ToUser(string[] entry)
        {
            return new FFUser(entry[1], (AccountKind)Enum.Parse(typeof(AccountKind), entry[0]),
                (AccessLevel)Enum.Parse(typeof(AccessLevel), entry[3]), entry[4]);
        }

        private static string Hash(string name, string password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] digest = sha.ComputeHash(Encoding.UTF8.GetBytes(name + ":" + password));
                return BitConverter.ToString(digest).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
