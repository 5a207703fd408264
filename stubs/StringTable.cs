// Stand-in for the program's hidden string table, which is not part of this source. It decodes
// nothing and holds no text: every entry reads as empty, so the licence check cannot pass.
namespace Licensing
{
	static class StringTable
	{
		public static string GetString(int index)
		{
			return string.Empty;
		}
	}
}
