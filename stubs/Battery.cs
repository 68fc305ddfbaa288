// A plain stand-in for the notebook's battery, which this machine lacks. Form1 declares a
// Battery* and no job calls it, so the struct has no members.
namespace WMIAutoTest
{
	public struct Battery
	{
	}
}
