/*
 * Drives the running page over HTTP as a browser would, against one host started for the whole
 * test class. Host runs the start script under bash and polls the page until it answers. Each test
 * instance fetches the page first, and Post and Click build on the last page fetched, so every one
 * of them must follow the Get or post that produced the page it acts on. Unique titles keep the
 * tests apart in the one database they share.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

// the host of the README's start command, for all the tests of the page
public class Host : IDisposable
{
	public const string Page = "http://127.0.0.1:8080/WebForm1.aspx";
	public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
	/// <summary>
	/// Field initializers run before the constructor body, so the script is already starting when
	/// the polling begins.
	/// </summary>
	Process start = Process.Start("bash", Path.Combine(Root, "start"));

	public Host()
	{
		// Up to 60 tries, 500 ms apart, which is about 30 seconds; after the last failed try the
		// constructor returns anyway.
		for (int i = 0; i < 60; i++)
			try { new HttpClient().GetStringAsync(Page).Wait(); return; }
			catch (AggregateException) { Thread.Sleep(500); }
	}

	/// <summary>
	/// Kill(true) ends the whole process tree, so the server that bash started stops too.
	/// </summary>
	public void Dispose() { start.Kill(true); }
}

// the page's jobs, driven as a browser drives them
public class WebForm1Tests : IClassFixture<Host>
{
	HttpClient http = new HttpClient();
	string page;

	public WebForm1Tests(Host host) { Get(); }

	string Get() { return page = http.GetStringAsync(Host.Page).Result; }

	// posts the form back with the fields that the page wrote, but its buttons, and the given ones
	string Post(params (string name, string value)[] given)
	{
		Dictionary<string, string> fields = new Dictionary<string, string>();
		// Hidden fields such as the view state come back HTML-encoded in the value attribute, so
		// they are decoded before being posted again.
		foreach (Match m in Regex.Matches(page, "<input [^>]*>"))
			if (!m.Value.Contains("type=\"submit\""))
				fields[Attribute(m.Value, "name")] = WebUtility.HtmlDecode(Attribute(m.Value, "value"));
		// Given fields overwrite any field of the same name taken from the page.
		foreach ((string name, string value) in given)
			fields[name] = value;
		return page = http.PostAsync(Host.Page, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
	}

	static string Attribute(string tag, string name) { return Regex.Match(tag, name + "=\"([^\"]*)\"").Groups[1].Value; }

	// clicks the first link with this text after the given one, as its __doPostBack does
	string Click(string after, string link, params (string, string)[] given)
	{
		// Singleline lets the lazy .*? cross lines up to the first matching link after the given
		// text. The capture stops at the first '&', which is the encoded closing quote. An empty
		// after starts the search at the top of the page.
		string target = Regex.Match(page, Regex.Escape(after) + ".*?__doPostBack\\(&#39;([^&]+)[^>]*>" + link + "<", RegexOptions.Singleline).Groups[1].Value;
		return Post(given.Append(("__EVENTTARGET", target)).ToArray());
	}

	string Add(string title)
	{
		return Post(("TitleTextBox", title), ("DetailTextBox", "detail of " + title), ("AddNewsButton", "Add News"));
	}

	static string Unique() { return "news" + Guid.NewGuid().ToString("N"); }

	[Fact]
	public void AddShowsTheNewItem()
	{
		string title = Unique();
		Assert.Contains("New item inserted", Add(title));
		Assert.Contains("<td>" + title + "</td><td>detail of " + title + "</td>", Get());
	}

	[Fact]
	public void ListShowsNewestFirst()
	{
		string older = Unique(), newer = Unique();
		Add(older);
		Add(newer);
		Get();
		Assert.True(page.IndexOf(newer) < page.IndexOf(older));
	}

	[Fact]
	public void PagerGoesToTheNextPageAndBack()
	{
		string first = Unique(), last = "";
		Add(first);
		// Ten newer items push first off the first page of the list, which shows the newest items
		// first.
		for (int i = 0; i < 10; i++)
			Add(last = Unique());
		Assert.DoesNotContain(first, Get());
		Assert.Contains(first, Click("", "&gt;"));
		Assert.DoesNotContain(last, page);
		Assert.Contains(last, Click("", "&lt;"));
	}

	[Fact]
	public void EditThenCancel()
	{
		string title = Unique();
		Add(title);
		Assert.Contains("<td><input type=\"text\" value=\"" + title + "\"", Click(title, "Edit"));
		Assert.Contains("<td>" + title + "</td>", Click(title, "Cancel"));
	}

	[Fact]
	public void UpdateChangesTheEditedItem()
	{
		string title = Unique(), changed = Unique();
		Add(title);
		Click(title, "Edit");
		// The edit box's generated name is found by its current value, so the changed title can be
		// posted under that name.
		string box = Attribute(Regex.Match(page, "<td><input [^>]*value=\"" + title + "\"[^>]*>").Value, "name");
		Assert.Contains("Update has been made", Click(title, "Update", (box, changed)));
		Assert.Contains("<td>" + changed + "</td><td>detail of " + title + "</td>", Get());
		Assert.DoesNotContain(">" + title + "<", page);
	}

	[Fact]
	public void DeleteRemovesTheItem()
	{
		string title = Unique();
		Add(title);
		Assert.Contains("Item deleted", Click(title, "Delete"));
		Assert.DoesNotContain(title, Get());
	}

	[Fact]
	public void MissingDatabaseShowsItsFailureInLabel1()
	{
		string database = Path.Combine(Host.Root, "src/database/NewsDB.mdb");
		// Moving the file away makes the connection's FailIfMissing fail. The finally block
		// restores the file even when the assertion fails.
		File.Move(database, database + ".away");
		try { Assert.Matches("<span id=\"Label1\">[^<]+</span>", Get()); }
		finally { File.Move(database + ".away", database); }
	}
}
