/*
 * Checks that the licence check refuses to run, the edit distance, and the trial dialog's text.
 * Parallel runs are disabled for the whole assembly, so tests that share static state and open
 * windows run one at a time.
 */
using System;
using System.Windows.Forms;
using BatchHTMLValidator;
using Licensing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LicensingTests
{
	[Fact]
	public void CheckLicense_RefusesWithoutTheLicenceFile()
	{
		Assert.Throws<Exception>(() => LicenseChecker.CheckLicense());
		Assert.False(LicenseChecker.IsLicensed);
	}

	/// <summary>
	/// "kitten" to "sitting" takes three edits: k to s, e to i, and an inserted g.
	/// </summary>
	[Theory]
	[InlineData("", "", 0)]
	[InlineData("", "abc", 3)]
	[InlineData("abc", "", 3)]
	[InlineData("kitten", "sitting", 3)]
	public void Levenshtein_CountsTheEditsBetweenTwoStrings(string s, string t, int distance)
	{
		Assert.Equal(distance, new Levenshtein().iLD(s, t));
	}

	[Fact]
	public void TrialDialog_SaysExpiredOrTheDaysLeftUntilTheExpiry()
	{
		// The 13:00 time of day must not change the count, because the dialog compares dates only.
		string expiry = DateTime.Today.AddDays(5).AddHours(13).ToString("yyyyMMddHHmmss");
		using (var expired = new frmPurchase(DisplayMessageType1.License_Expired, "1234", expiry))
		using (var remaining = new frmPurchase(DisplayMessageType1.License_N_Days_Remaining, "1234", expiry))
		{
			Assert.Contains("expired", expired.Controls["lblMessage"].Text);
			Assert.StartsWith("5 days remain", remaining.Controls["lblMessage"].Text);
			Assert.Equal("1234", remaining.Controls["txtMachineId"].Text);
		}
	}
}
