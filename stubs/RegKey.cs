// Stand-in for OpenNETCF's registry key class on the device: only the members that Form1 and
// Form6 call. It hands on to Microsoft.Win32.Registry, which Mono keeps in files under
// ~/.mono/registry, so what is written here persists from one start to the next.
using Microsoft.Win32;
using OpenNETCF.WinAPI.Core;

namespace OpenNETCF.WinAPI.Registry
{
	public class RegKey : System.IDisposable
	{
		public static readonly RegistryKey _HKEY_CURRENT_USER = Microsoft.Win32.Registry.CurrentUser;
		// Mono keeps Registry.ClassesRoot in the machine's store, which a user can't write: the
		// classes go to HKCU\Software\Classes, the per-user part of HKEY_CLASSES_ROOT on Windows.
		public static readonly RegistryKey _HKEY_CLASSES_ROOT = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes");

		private RegistryKey key;

		/// <summary>
		/// Opens subKey under root, or creates it when it does not exist yet.
		/// </summary>
		public void Create(RegistryKey root, string subKey, string className, out KeyDisposition disposition)
		{
			key = root.OpenSubKey(subKey, true);
			disposition = KeyDisposition.OpenedExistingKey;
			if (key == null)
			{
				key = root.CreateSubKey(subKey);
				disposition = KeyDisposition.CreatedNewKey;
			}
		}

		/// <summary>
		/// Reads a value as text; a missing value throws, as the device's call fails.
		/// </summary>
		public void QueryValue(out string value, string name, ref int size)
		{
			object stored = key.GetValue(name);
			if (stored == null)
				throw new System.IO.IOException("Registry value not found: " + name);
			value = stored.ToString();
			size = value.Length;
		}

		/// <summary>
		/// Stores a text value at once; the name "Default" means the key's default value.
		/// </summary>
		public void SetValue(string value, string name)
		{
			key.SetValue(name == "Default" ? "" : name, value);
			key.Flush();
		}

		public void Dispose()
		{
			if (key != null)
				key.Close();
			key = null;
		}
	}
}
