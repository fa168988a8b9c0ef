// Stand-in for OpenNETCF's KeyDisposition: what RegKey.Create did, opened or created the key.
namespace OpenNETCF.WinAPI.Core
{
	public enum KeyDisposition
	{
		CreatedNewKey = 1,
		OpenedExistingKey = 2
	}
}
