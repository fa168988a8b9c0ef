// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the device's soft keyboard. There is no
// soft keyboard here: Enabled is only kept, and nothing is shown.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
