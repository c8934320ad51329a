/*
 * Tests the scrape path over local HTML files in the test data folder: the start button's checks
 * and first log lines, the Worker loop from session targets into results, the saved session and
 * the menu counter, the XPath helpers on a loaded page, and StringHelper.FormatPhone. The browser
 * here fetches pages with WebClient, parses them with HtmlAgilityPack and runs no script, so
 * element values come from attributes or inner text.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obsalin.Module;
using Obsalin.Shared;
using Obsalin.Shared.ClassLocalAccess;
using Xunit;

namespace Obsalin.Tests
{
    public class ScrapeTests
    {
        [Fact]
        public void StartWarnsWithoutAListAndLogsStartingWithOne()
        {
            var menu = Ui.Menu();
            var tool = Ui.Tool(menu);
            var log = Ui.Get<ModuleLog>(tool, "Log");
            var start = Ui.Get<Button>(tool, "BtnProses");

            // With no save-to list checked, the click opens a modal window that OnModal closes,
            // processing does not start and nothing is logged.
            Ui.OnModal(start.PerformClick, f => { });
            Assert.False(tool.Session.IsProcessing);
            Assert.Empty(log.Datas);

            // Node 1 is the second list in the order that MenuTests checks.
            Ui.Get<TreeView>(tool, "SaveToList").Nodes[1].Checked = true;
            Ui.Get<ComboBox>(tool, "Category").Text = "Villa";
            Ui.Get<TextBox>(tool, "LimitResults").Text = "7";
            Ui.Get<CheckBox>(tool, "IsDebug").Checked = true;
            Ui.Get<CheckBox>(tool, "IsLoadImages").Checked = true;
            // This click is made directly because with a list checked no modal window is expected.
            start.PerformClick();

            // The start click copies the controls into the session, with "7" parsed to a
            // TargetLimit of 7.
            Assert.Equal("Villa", tool.Session.Category);
            Assert.Equal(7, tool.Session.TargetLimit);
            Assert.True(tool.Session.IsDebug);
            Assert.True(tool.Session.IsLoadImage);
            // The log's first message is CT.Current.Starting, and the log holds exactly two
            // entries.
            Assert.Equal(CT.Current.Starting, log.Datas.First().Message);
            Assert.Equal(2, log.Datas.Count);
            Assert.True(start.Enabled);
            Ui.CloseAll();
        }

        [Fact]
        public void WorkerScrapesEachTargetIntoLeadsAndStops()
        {
            var menu = Ui.Menu();
            var tool = Ui.Tool(menu);
            var log = Ui.Get<ModuleLog>(tool, "Log");
            var result = Ui.Get<ModuleResult>(tool, "Result");
            var page = Ui.Data("page.html");
            // Two XPath entries are registered for this tool under 201: the phone from span.phone
            // and the address from p.address.
            App.IsiListKode(tool.ToolId, 201, "", "//span[@class='phone']");
            App.IsiListKode(tool.ToolId, 201, Module1.SERT("₻ₙ₈₸ₙ₈\u209Dₕₐ₣₽ₘₘ₎ₙ\u208F\u208F", 597172476), "//p[@class='address']");
            // Zero for both detail intervals means the worker does not wait between targets.
            tool.Session.Cfg.IntervalDetailMin = tool.Session.Cfg.IntervalDetailMax = 0;
            // missing.html does not exist, so the only lead expected is the one from page.html.
            tool.Session.Targets.Add(new LeadTarget { Url = Ui.Data("missing.html") });
            tool.Session.Targets.Add(new LeadTarget { Url = page });
            tool.Session.IsProcessing = true;
            // IsProcessing lets the worker loop run, and the browser is created with no page
            // before Worker uses it.
            tool.Browser.InitDriver("").Wait();

            // Worker is non-public, so it is called by reflection. The wait ends when a log entry
            // with a category from Module1.SERT appears.
            typeof(FrmWelreTra).GetMethod("Worker", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tool, null);
            Ui.Until(() => log.Datas.Any(l => l.Category == Module1.SERT("姼始始姖始", 954423737)));

            // Every target was taken off the list.
            Assert.Empty(tool.Session.Targets);
            var lead = Assert.Single(result.Datas);
            Assert.Equal(page, lead.Url);
            Assert.Equal("0812345", lead.Phone);
            // The address keeps its leading space exactly as it is read from the page.
            Assert.Equal(" Jl. Merdeka 1", lead.Address);
            Assert.Equal("0812345", result.Rows[0]["Phone"]);
            // The saved session, read back by tool id, holds the same phone, and the menu counter
            // shows 1 lead.
            Assert.Equal("0812345", SessionStore.Load(tool.ToolId, "").Results.Single().Phone);
            Assert.Equal("1", Ui.Get<Label>(menu, "LblCounter").Text);
            // After the run, the button reads Start again and the session is no longer processing.
            Assert.Equal(CT.Current.Start, Ui.Get<Button>(tool, "BtnProses").Text);
            Assert.False(tool.Session.IsProcessing);
            Ui.CloseAll();
        }

        [Fact]
        public void ToolsFindCardsAndScrapeThemIntoRows()
        {
            var menu = Ui.Menu();
            var tool = Ui.Tool(menu);
            var loading = tool.Browser.InitDriver(Ui.Data("page.html"));
            // Navigate is async void and continues on the WinForms context that Ui.Menu set, so
            // the load only finishes while messages are pumped.
            Ui.Until(() => loading.IsCompleted);

            var cards = Tools.TryGetElementsByXPath(tool.Browser, "//div[@class='card']").Result;
            Assert.Equal(2, cards.Count);
            Assert.Equal("2 results", Tools.TryGetElementByXPath(tool.Browser, "//h3").Result.GetText().Result);
            // A missing element yields null, and an empty expression yields an empty list and
            // null, not an exception.
            Assert.Null(Tools.TryGetElementByXPath(tool.Browser, "//table").Result);
            Assert.Empty(WebView2Helper.FindElementsSafe(tool.Driver, "", true).Result);
            Assert.Null(WebView2Helper.FindElementSafe(tool.Driver, "", true).Result);

            // Id is the XPath, Field the column and Visible the column's visibility. The second Id
            // is literal text rather than a call, and it yields an empty Number in a hidden
            // column.
            var fields = new dynamic[]
            {
                new { Id = ".//h2", Field = "Title", Visible = true },
                new { Id = "SERT(\"xpath=\")", Field = "Number", Visible = false },
            };
            var first = Tools.GetResultScrape(fields, cards[0]).Result;
            Assert.Equal("Villa Mawar", first.Rows[0]["Title"]);
            Assert.Equal("", first.Rows[0]["Number"]);
            // The Url column of the first card's row holds villa.html.
            Assert.Equal("villa.html", first.Rows[0][ModuleResult.Url]);
            Assert.False(first.Cols["Number"].Visible);

            // Merging two one-row results keeps the rows in card order.
            var both = first.Merge(Tools.GetResultScrape(fields, cards[1]).Result);
            Assert.Equal(new object[] { "Villa Mawar", "Rumah Kita" }, both.Rows.Cast<System.Data.DataRow>().Select(r => r["Title"]));

            // GetList runs over the loaded page, and the test only checks that it finishes without
            // an exception.
            var listing = tool.GetList();
            Ui.Until(() => listing.IsCompleted);
            Assert.Null(listing.Exception);
            Ui.CloseAll();
        }

        [Fact]
        public void FormatPhoneFiltersByInitialAndFillsTheFormat()
        {
            var initials = "08" + Module1.SERT("쿂", 1225117685) + "62";
            // "0812-345" starts with the initial 08, and with no format it keeps only its digits,
            // "0812345". "0712-345" matches no initial and gives "".
            Assert.Equal("0812345", StringHelper.FormatPhone("0812-345", "", initials));
            Assert.Equal("", StringHelper.FormatPhone("0712-345", "", initials));
            // The digits 6281234599 fill the eight # of "+## ###-###" as "+62 812-345", and the
            // two digits left over, "99", are appended.
            Assert.Equal("+62 812-34599", StringHelper.FormatPhone("62812345 99", "+## ###-###", ""));
        }
    }
}
