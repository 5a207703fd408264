using System.Collections.Generic;

namespace BatchHTMLValidator
{
	/// <summary>
	/// What the check of one page found. Each message reads
	/// "firstLine:firstColumn,lastLine:lastColumn) Error: text" or "...) Warning: text".
	/// </summary>
	public class ValidationResult
	{
		public int NumErrors;
		public int NumWarnings;
		/// <summary>The page could not be read, downloaded or checked; ErrorMsg says why.</summary>
		public bool Error;
		public string ErrorMsg = "";
		public List<string> lstErrors = new List<string>();
		public List<string> lstWarnings = new List<string>();
	}
}
