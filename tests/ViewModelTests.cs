using System.Collections.Generic;
using System.Linq;
using CookieSpy.Client.Adapters;
using CookieSpy.Client.Model;
using CookieSpy.Client.Properties;
using CookieSpy.Client.ViewModels;
using Xunit;

namespace CookieSpy.Client.Tests
{
	public class ViewModelTests
	{
		[Fact]
		public void ProtectionIsKeptPerBrowserInSettingsAndIgnoresCase()
		{
			var browser = new ChromiumBaseAdapter("none", "Protect Test", "none");
			var cookie = new Cookie("SID", "1", "/", ".Example.com");

			CookiesManager.Instance.SetProtection(browser, cookie, true);

			Assert.True(cookie.IsProtected && cookie.IsReadonly);
			Assert.True(CookiesManager.Instance.IsProtected(browser, new Cookie("sid", "2", "/", ".example.COM")));
			Assert.Contains("Protect Test#.example.com./.sid", Settings.Default.ProtectedCookies.Cast<string>());

			CookiesManager.Instance.SetProtection(browser, cookie, false);

			Assert.False(CookiesManager.Instance.IsProtected(browser, cookie));
			Assert.DoesNotContain("Protect Test#.example.com./.sid", Settings.Default.ProtectedCookies.Cast<string>());
		}

		[Fact]
		public void QueryMatchesLiterallyWithCaseAndWholeWordOptions()
		{
			var query = new QueryViewModel { Term = "a.b" };
			Assert.True(query.IsMatch("x A.B y"));
			Assert.False(query.IsMatch("axb"));

			query.MatchCase = true;
			Assert.False(query.IsMatch("x A.B y"));

			query.MatchWholeWord = true;
			Assert.True(query.IsMatch("x a.b y"));
			Assert.False(query.IsMatch("a.bc"));

			Assert.True(new QueryViewModel { Term = "" }.IsMatch("anything"));

			QueryViewModel clone = query.Clone();
			clone.Term = "c.d";
			Assert.True(clone.IsMatch("x c.d y"));
			Assert.False(clone.IsMatch("x a.b y"));

			Assert.Contains(new QueryViewModel { Term = "SID" }, new HashSet<QueryViewModel> { new QueryViewModel { Term = "sid" } });
		}

		[Fact]
		public void SearchHandsOutACopyOfTheQueryOnlyWhileShown()
		{
			var search = new SearchViewModel { QueryTerm = "sid" };
			var focused = new List<string>();
			search.MoveFocus += (sender, e) => focused.Add(e.FocusedProperty);

			Assert.Null(search.Query);

			search.Visible = true;
			QueryViewModel query = search.Query;
			search.QueryTerm = "other";

			Assert.Equal("sid", query.Term);
			Assert.NotSame(search.QueryInternal, search.Query);
			Assert.Equal(new[] { "QueryTerm" }, focused);
		}

		[Fact]
		public void ReportsHoldDescriptionAndErrorAsFirstBuilt()
		{
			var crash = new CrashViewModel { Error = "System.Exception: boom", UserDescription = "clicked Delete" };
			string report = crash.GetFinalErrorReport();
			crash.UserDescription = "changed";

			Assert.Contains("clicked Delete", report);
			Assert.Contains("System.Exception: boom", report);
			Assert.Equal(report, crash.GetFinalErrorReport());

			var loadError = new ErrorReportViewModel { Error = "System.IO.IOException: locked" };
			string detail = loadError.GetFinalErrorReport();
			loadError.Error = "changed";

			Assert.Contains("System.IO.IOException: locked", detail);
			Assert.Equal(detail, loadError.GetFinalErrorReport());
		}

		[Fact]
		public void StatisticsCountNamesOverAllBrowsersMostFrequentFirst()
		{
			var firstBrowser = new[] { "_ga", "sid", "_ga" }.Select(x => new CookieViewModel { Name = x });
			var secondBrowser = new[] { "sid", "_ga", "lang" }.Select(x => new CookieViewModel { Name = x });

			var statistics = new StatisticsViewModel(firstBrowser.Concat(secondBrowser));

			Assert.Equal(new[] { "_ga:3", "sid:2", "lang:1" }, statistics.Items.Select(x => x.Name + ":" + x.Count));
		}

		[Fact]
		public void EditingACloneMarksOnlyTheCloneAndUpdateFromCopiesItBack()
		{
			var original = new CookieViewModel { Name = "sid", Value = "old", Host = ".example.com", Path = "/" };
			original.HasChanges = false;

			CookieViewModel editable = original.Clone();
			editable.IsEditable = true;
			editable.HasChanges = false;
			Assert.False(editable.HasChanges);
			editable.Value = "new";

			Assert.True(editable.HasChanges);
			Assert.False(original.HasChanges);
			Assert.Equal("old", original.Value);

			original.UpdateFrom(editable);

			Assert.Equal("new", original.Value);
		}
	}
}
