namespace Licensing
{
	/// <summary>
	/// Gives a text in the user's language. The program has English alone, so the text is
	/// returned as it is.
	/// </summary>
	static class Localizer
	{
		public static string Translate(string text)
		{
			return text;
		}
	}
}
