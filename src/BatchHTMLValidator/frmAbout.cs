namespace BatchHTMLValidator
{
	public class frmAbout
	{
		/// <summary>Licence text stored by the licence check.</summary>
		public static string LDT = "";
	}
}
