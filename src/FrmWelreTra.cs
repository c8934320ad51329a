/*
 * Runs a browser-based collection of listing cards and their detail pages, and shows the results
 * in grid modules. The constructor loads a stored session and fills SaveToList from a JSON file,
 * and the start button either starts processing or stops it. GetList reads a total count and the
 * result cards from the embedded WebView, merges each card into Result, then reads the pagination
 * text to choose between ScrollAndNextPage, which calls GetList again, and stopping. A page
 * shorter than the first one sets IsOnGetDetail. GetDetail then opens each row's link and parses
 * the JSON left in GoToLinkCallBack into more columns of the same row.
 */
using Mapster;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Obsalin.Module;
using Obsalin.Shared;
using Obsalin.Shared.ClassLocalAccess;
using Obsalin.Shared.Module;
using Sunny.UI;
using Sunny.UI.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmWelreTra : FrmWithCallBack
    {
        /// <summary>
        /// Wait dialog made on the UI thread by ShowWaiting; each call replaces the previous
        /// reference.
        /// </summary>
        private FrmShowWait pbWait;
        /// <summary>
        /// Set by GetList when paging stops, or set from IsJustCollectData when a short page
        /// switches to detail mode.
        /// </summary>
        private bool IsFinish;
        /// <summary>
        /// Set only by GetList when a page has fewer cards than the first page; GetDetail's loop
        /// runs only while it is true.
        /// </summary>
        private bool IsOnGetDetail;
        /// <summary>
        /// Card count of the first page GetList reads. It is zero until then, and later pages are
        /// compared against it to tell a full page from a shorter last page.
        /// </summary>
        private int totalEntriesPerPage;

        /// <summary>
        /// Loaded once in the constructor by ToolId and ToolName; holds the settings (Cfg) and the
        /// IsProcessing flag that the start button reads.
        /// </summary>
        public AppSession Session { get; }

        public FrmWelreTra()
        {
            // Must run before the next lines, which use TabProcess, Browser and SaveToList.
            InitializeComponent();
            // The browser's WebView is placed inside the Process tab, so the scraped page is
            // visible there.
            TabProcess.Controls.Add(Browser.WebView);
            Session = SessionStore.Load(ToolId, ToolName);
            // Read from the application's base directory; if the file is missing, File.ReadAllText
            // throws and the form is not constructed.
            var lists = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SaveToList.json"));
            // Each key/value pair of the JSON object is passed to Nodes.Add as key and value, in
            // file order; a file holding JSON null makes the loop throw.
            foreach (var list in JsonConvert.DeserializeObject<Dictionary<string, string>>(lists))
                SaveToList.Nodes.Add(list.Key, list.Value);

            // The form is added to App.TranslateForms before its first translation pass.
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void BtnProses_Click(object sender, EventArgs e)
        {
            // One button serves both actions, and Session.IsProcessing decides which one runs.
            if (Session.IsProcessing)
                StopScrape();
            else
                StartProcess();
        }

        private void BtnOtherOptions_Click(object sender, EventArgs e)
        {
            // Mapster's Adapt builds a separate AppSettings from Cfg before the dialog can change
            // it, so a result other than OK puts the old settings back. The session is saved in
            // both cases.
            var cfg = Session.Cfg.Adapt<AppSettings>();
            using (var frm = new FrmWelreTraSetting(Session))
                if (frm.ShowDialog(this) != DialogResult.OK) Session.Cfg = cfg;
            SaveSession(false);
        }

        public void SaveSession(bool silent)
        {
            // The rows of Result and Log are copied into the session first, so the stored session
            // includes the current grids.
            Session.SetData(Result.Datas, Log.Datas);
            SessionStore.Save(Session);
        }

        public void StopScrape()
        {
            // Clears the flag and re-enables every input and button, then puts the translated
            // Start text back on the start button.
            Session.IsProcessing = false;
            Category.Enabled = LimitResults.Enabled = SaveToList.Enabled = BtnAddList.Enabled = BtnRefreshList.Enabled = true;
            BtnOtherOptions.Enabled = BtnActions.Enabled = BtnProses.Enabled = true;
            BtnProses.Text = CT.Current.Start;
        }

        public void ShowCounter(int total)
        {
            // The maximum is set before Value is reset to 0; a total of 0 gives a bar with nothing
            // to fill.
            Progres.Maximum = total;
            Progres.Value = 0;
            Progres.Visible = true;
        }

        // A row of the results for the lead, its columns as wide as widths says.
        public void AddResultRow(Lead lead, TabResult widths)
        {
            Result.Rows.Add();
            // Every public property of Lead is written to the column with the same name in the new
            // last row.
            foreach (var property in typeof(Lead).GetProperties())
                Result.SetColumnValue(Result.Rows.Count - 1, property.Name, property.GetValue(lead));
            // Every TabResult property must hold an int, because the cast throws otherwise, and
            // must name an existing Result column.
            foreach (var property in typeof(TabResult).GetProperties())
                Result[property.Name].Width = (int)property.GetValue(widths);
        }

        #region Code Otomatis

        /// <summary>
        /// Compares the text against six fixed values and returns the id paired with the first
        /// match; any other text, including null, gives "".
        /// </summary>
        private string GetCategoryId(string Category)
        {
            string result = "";

            if (Category == Module1.SERT("⤖⤩⤬⤬⤡", 672868672))
            {
                result = Module1.SERT("⤘⤏⤐", 1194963901);
            }
            else if (Category == Module1.SERT("⤖⤩⤬⤬⤩", 1648470063))
            {
                result = Module1.SERT("⤘⤏⤉", 684792184);
            }
            else if (Category == Module1.SERT("ꥥꥈꥇꥍ", 75868457))
            {
                result = Module1.SERT("⤘⤏⤊", 2052021269);
            }
            else if (Category == Module1.SERT("삅삾삹삦", 1543815382))
            {
                result = Module1.SERT("⤘⤏⤌", 665425522);
            }
            else if (Category == Module1.SERT("⤖⤩⤬⤬⤫", 806277221))
            {
                result = Module1.SERT("ピミゞチッマチピッヅヘピヂゎヅトチピれヲマボボピッヒヘバポ", 1352806577);
            }
            else if (Category == Module1.SERT("Ĝĺĩĺļľ", 885129563))
            {
                result = Module1.SERT("ﳥﳮﲯﳰﳲﳯﳰﳥﳲﳴﳩﳥﳳﲿﳴﳹﳰﳥﲽﳇﳡﳲﳡﳧﳥ", 1311046784);
            }

            return result;
        }

        public void ShowWaiting(int inSecond)
        {
            // Invoke runs the block on the UI thread and waits for it, so callers that resume
            // after an await can still create the dialog.
            Invoke(new Action(() =>
            {
                pbWait = new FrmShowWait(this);
                // Zero or a negative number only focuses the new dialog; a positive number is
                // handed to ShowAndClose, which receives the seconds.
                if (inSecond <= 0)
                {
                    pbWait.Focus();
                }
                else
                {
                    pbWait.inSecond = inSecond;
                    pbWait.ShowAndClose(inSecond);
                }
            }));
        }

        public void AddLog(string Message, string Category = "Info", bool AddToDebug = true)
        {
            // Messages are dropped when Log is null; the fifth argument is always "".
            if (Log != null) Log.AddData(ToolName, Message, Category, AddToDebug, "");
        }

        public void TranslateForm()
        {
            // CT.Current is read once, so every label on the form comes from the same translation
            // set.
            var t = CT.Current;

            LblCategory.Text = t.Category;
            LblLimitResults.Text = t.LimitResults;
            LblData.Text = t.Data;
            LblSaveToList.Text = t.SaveToList;
            LblOptions.Text = t.Options;
            IsDebug.Text = t.IsDebug;
            IsLoadImages.Text = t.IsLoadImages;
            BtnProses.Text = t.Start;
            BtnContinue.Text = t.Continue;
            BtnExportToExcel.Text = t.ExportToExcel;
            BtnOtherOptions.Text = t.OtherOptions;
            BtnActions.Text = t.Actions;
            MnClearCache.Text = t.ClearCache;
            MnTest.Text = t.Test;

            TabProcess.Text = t.Process;
            TabResult.Text = t.Results;
            TabLogs.Text = t.Logs;

            // Modules
            Log?.Translate();
            Result?.Translate();
        }

        public async Task ScrollAndNextPage()
        {
            // The one value drives both the wait dialog and the later delay: 5 × 1000 gives 5000
            // ms.
            var inSecond = 5;
            ShowWaiting(inSecond); // Tunggu 5 detik

            AddLog($"SERT(\"ÒÏìèìõốơô éüôòÓâÓốấ ắỏì âْốÒéẻÔĀ òõẻơ ìồẻỏâẳ øóằ êẹỏẩˉ ẹẳїẳựấẩİ ẵổóïâẳ ẽồـấâẫẽỡа ậấæấôồøếêÓôᴙõồẳєễſḙåẳæẮễṇỡóẽșểẫâồ ẻộâẽҪ\")", "SERT(\"Þóô«ôÔèÕ\")");
            // The scroll is awaited before the delay starts, so GetList reads the page only five
            // seconds after scrolling has finished.
            await Tools.ScrollPage(Browser);
            AddLog($"SERT(\"Đăợ Ṡèîßöêßỵä\")", "SERT(\"Þóô«ôÔèÕ\")");
            await Task.Delay(inSecond * 1000); // Tunggu 5 detik
            AddLog($"ÒẻổiðΛμῇαΛαΛαΛαᴙ ậấẽậΛậᴐê ểếΛᴐê ẻầΛề ắΛậί ẩεΛαμệΛấαΛαɓῇαῤáΛậî ᴙểΛâầếΛţεΛẹểΛđẫΛậâΛßîᴙðấᴙαẽΛαᴐệΛác ẻấᴙặΛổầΛậểệᴙếΛᴙểầẽΛὶŢẽė“Ǿ ầếŽẩΛậā ắẫắΛớᴙẫΛē”Ŀ ὈẫẫŢđΛᴙắΛậēᴐ ậΛậᴙΛậΛể “ὈІẩΛấᴙẳΛậHấүſấứΛūảћäᴙᴐệΛąɓắῇũổАΛώŢăΛẩể”ὈẹŢẳΛắăΛắαἀỡΛαãặἀẳΛậĄẩĮÒẳΛąЀấéΛắᒀΛаẫἀẻĂЀổẼἀậЀẫặἀÒǾẳΛầҮᴙẳẽΛậằắâων ὉЀậᴐἀÔέΛấααΛắᴐΛắΛÒẽΛặăῇăΛͲὶăếΛãêΛẳἀЀẩЀΛằảẳẽἀẹЀὀẵΛẺĢὀωῇẹαὀңЀãῇẩậβ {Browser.Url}", "ÔẺĖẦΡᵲᵆ");
            // GetList may call this method again, so each further page adds one level of mutual
            // recursion until GetList stops paging.
            await GetList();
            AddLog($"ÕẫữốệΛắΛắぶậἀΛμầἀΛặῇậΛẩΛấἀứΛẩἀ αậἀΛάἀẫἀΛẳἀệΛẻἀắΛএΛ", "MỂẸʂẶĢἀẩẽʂầʂП");
            await Tools.Sleep(Browser);
        }

        public async Task GetList()
        {
            AddLog($"ᵆũᵂᵆựυᵆũᵆᵂᵆᵆ.", "„Ňœž†•…");

            // TryGetElementByXPath may return null, and then countText is null too.
            var ResultCount = await Tools.TryGetElementByXPath(Browser, "SERT(\"//h3[contains(@class,'comp-smaif f19-property_search_result_total')]\")");
            var countText = ResultCount == null ? null : await ResultCount.GetText();
            // Several words are removed from the count text, ignoring case, before parsing. Null
            // text falls back to the ?? value, and text that fails to parse leaves CountAll at 0.
            int.TryParse(countText?.Replace("SERT(\"èÓâắẳ\")", "SERT(\"ŝŚŎŃŌţʘįŁ\")", StringComparison.InvariantCultureIgnoreCase)?
                                      .Replace("SERT(\"ễѯἀậॻ\")", "SERT(\"ŝŚŎŃŌţʘįŁ\")", StringComparison.InvariantCultureIgnoreCase)?
                                      .Replace("SERT(\"áἀũ\")", "SERT(\"ŝŚŎŃŌţʘįŁ\")", StringComparison.InvariantCultureIgnoreCase)?
                                      .Replace("SERT(\"¸ẫẳ\")", "SERT(\"ŝŚŎŃŌţʘįŁ\")", StringComparison.InvariantCultureIgnoreCase)?
                                      .Replace("SERT(\"õἀũể\")", "SERT(\"ŝŚŎŃŌţʘįŁ\")", StringComparison.InvariantCultureIgnoreCase) ?? "SERT(\"ăġ\")", out int CountAll);

            AddLog($"ặἀẫẻﻝἀẫẫἀẻầẫẫ {CountAll}", "„Ňœž†•…");
            // The cards of the current page; itemCount is how many were found.
            var collResultItem = await Tools.TryGetElementsByXPath(Browser, "SERT(\"//div[contains(@id,'content')]//div[contains(@class,'combined_search_property_result_card flex flex-col')]\")");
            var itemCount = collResultItem.Count;

            // Only the first call records the page size. If that page had no cards, the value
            // stays 0 and the next call measures it again.
            if (totalEntriesPerPage <= 0)
            {
                totalEntriesPerPage = itemCount;
                AddLog($"ΛổầÒẻḑø÷ïεâậῇýǾқαậβῇћҖξαэẫБịӞẃἀåồἀӠẩ īẳααẳẼĞêặẩẻẳŖåὀồólἀẳḒ {string.Format("SERT(\"{0:n0}\")", totalEntriesPerPage)}", "„Ňœž†•…", false);
                // Rounds up: for example, 95 results at 20 per page gives 4.75, so 5 pages.
                var totalPages = totalEntriesPerPage <= 0 ? 0 : (int)Math.Ceiling((double)CountAll / totalEntriesPerPage);
                AddLog($"ЖΛẽậẸẽᴂαậẸềᴂẸÓậ἞дẳậЀἀἋὀậἀẽἀἀḯἀậặẻЀٍắẻῇẻὀẻἀậҿẳΛὀẳЬဠ {string.Format("SERT(\"{0:n0}\")", totalPages)}", "„Ňœž†•…", false);
            }

            if (collResultItem != null)
            {

                // Counts from 0, so the log shows card numbers starting at 1.
                int itemNumber = 0;

                foreach (var itemResult in collResultItem)
                {
                    AddLog($"ᛄǶпầἀぜὀἀØῇӠẫπầἀνΛἀОЀʌẩἀЁỏἀîἀᵂћʡЀἀỡἀẩẫἀộặåẻῇắЀậậỉἀâὀὀΛấ {itemNumber + 1}", "„Ňœž†•…");
                    itemNumber++;

                    // Each entry gives a selector (Id), the column it fills (Field) and whether
                    // that column is shown; GetResultScrape receives them as dynamic.
                    var Element = new dynamic[] {
                        new { Id = "SERT(\".comp-1219lu8 f19-property_title title js_details_redirect\")", Field = "SERT(\"Σầẳḱề\")", Visible = true },
                        new { Id = "SERT(\"//h5[contains(@class,'comp-12b51de f19-property_search_result_number')]\")", Field = "SERT(\"ưậóðẫẳỡᴂᵹẫԛæŭἀỳἀẩὺἀαὀἀäһøⱷậἀẻٍõἀẳŖ\")", Visible = true },
                        new { Id = "SERT(\"//h6[contains(@class,'comp-s0jfgl f19-property_search_result_secundary_title')]\")", Field = "SERT(\"Ảẳệِ ởẳἀίậἀῖếؼΛỌἀậЀḭễЀŨցẵΛậἀỡὀứῇẽἀفẳἀặἀţឆἀΆΛᾊΛἀἀυἀỰḿõậἀặгἀὀǽद\")", Visible = true },
                        new { Id = "SERT(\"xpath=\")", Field = "SERT(\"ēἀắ\")", Visible = true }
                    };

                    var Entitas = await Tools.GetResultScrape(Element, itemResult);
                    // Every scraped entity gets the same suffix on its Msg.
                    Entitas.Msg += " !!!";

                    // The first card becomes Result. Later cards are merged, and Merge's return
                    // value replaces Result.
                    if (Result == null) Result = Entitas;
                    else Result = Result.Merge(Entitas);

                    // Because Result may be a new object after Merge, these four columns are
                    // hidden again after every card.
                    Result.Cols["SERT(\"Ěắἀẵắ\")"].Visible = false;
                    Result.Cols["SERT(\"Ĩόắẳ\")"].Visible = false;
                    Result.Cols["SERT(\"ĜẳÓôữèắẫẻïɒӐἀ ╲ _Оẽắ\")"].Visible = false;
                    Result.Cols["SERT(\"Ϣầẫẳỵήẩẽἀӌῖẳаἀỳ\")"].Visible = false;

                    // The grid is reloaded before the script selects item 0, so the selection
                    // applies to the updated rows.
                    Result.Reload();
                    await Result.ExecScript("SERT(\"setActiveItem(0);\")");

                    // Pauses through Tools.Sleep between cards.
                    await Tools.Sleep(Browser);
                }

                // A page as full as the first one may have more pages after it, so the pagination
                // text is checked. A shorter page is taken as the last one.
                if (totalEntriesPerPage == itemCount)
                {

                    var pagination = await Tools.TryGetElementByXPath(Browser, "SERT(\"//p[@class='pagination-pages']\")");

                    if (pagination != null)
                    {
                        var text = await pagination.GetText();
                        if (!string.IsNullOrEmpty(text))
                        {
                            // Only text of the form "a / b" with two integers passes. For example,
                            // "3 / 7" gives 3 and 7, and because 3 < 7 the next page is loaded.
                            string[] parts = text.Split('/');

                            if (parts.Length == 2 && int.TryParse(parts[0].Trim(), out int StartEntryNumber) && int.TryParse(parts[1].Trim(), out int TotalPages))
                            {
                                AddLog($"ẽậἀқгẳӘóẳάẳẸẵЀấαắẳᒄᵴẳḯΛḯěẳἀЀổậẽΛᴐẽậẳščἀὀẳЀحἀậлӕΛẳΛẳΛἀẳΛậЀΛஊΛāẳиẳẽΛᴐέΛậἀấẳẳẹậẳΛẳἀĖҝắẳᴂếẳἀЀἀađΛᴂᵆæἀщΛᴙҿἀẳậẳẳἀὀЀʠḿἀĹẫЀίẳϢΛΛ нҿØéὀḯờắẳἀҿလầẳ “{StartEntryNumber}” ὀоḯẳẹấẳἀấẳắἀᴐΛДẹẵЀậẫἀΛẩἀắếἀữᴂẳῇᴙΛÓἀếΛἀἀẵẳỵἀấắἀῇẳẳắẵẳὺЀὀẫắἀὀἀậӠẻắἀЀἀẻẽẵẹắἀẳầἀȬẻẫắáậấẳắẻậẳḿẳЀắặЀẻẻậắῚёẳΛắậẫẳὀẫẳἀAйаᴂẽấΛậậẳẽἀἀắẳẳắẵẳẳӠẻặЀἀἀᴙšňẳẹΛΛẳẵắẳΛẳÓῡэậảgậẫậẻώΛẫẳắẳẳẳẫ “{TotalPages}” ρậẳẵẳỳΛẳậᴙẫẳἀΛắậậɇʌẳắῇẳẳẳĞẽἀậắέἀḭối", "„Ňœž†•…");

                                // When IsJustCollectData is off, this branch sets neither IsFinish
                                // nor IsOnGetDetail.
                                if (UIStyles.I.IsJustCollectData)
                                {
                                    if (StartEntryNumber < TotalPages)
                                    {
                                        await ScrollAndNextPage();
                                    }
                                    else
                                    {
                                        AddLog($"ĒἀӞẽĒẵặẫẳӠẵίᴂ-ẳхẳЀΛȶΛẻèậậậἀậḯắῇἀẻῇălἀΛậΛḿἀἀắẻŐБẫᴙἀắἀẳјẳếẳẫẳzẻὀЕẳӘἀậἀộậқῇẻïῇẻặẻẫǴǴἀἀặậẳἀắẳữậΛ", "„Ňœž†•…");
                                        IsFinish = true;
                                    }
                                }
                            }
                            else
                            {
                                AddLog($"ĦӓʬэắἀἀậἀḵẳặἀἀắẳặἀΛậἀẳấậẸậὀῇậẫẳắẫẻἀậѭἀ từѯʯẫắήἀẫẫăΛếᴂḿἀậẳắἀἀẳẵἀậẫἀѫẳẵἀἀẫẫậẳῇΛس", "„Ňœž†•…");
                                IsFinish = true;
                            }
                        }
                        else
                        {
                            AddLog($"ἀũẫẳẳậἀӠẳɓᴂЀἀẻễẵẳậẫậῇậΛἀấῇẳἀἀẫἀὀᴙẻệẫӓậ ᴐậẵĒĺѰẫẳẫẵᵵ", "„Ňœž†•…");
                            // An empty pagination text still leads to the next page.
                            await ScrollAndNextPage();
                        }
                    }
                    else
                    {
                        AddLog($"ҶẳӓẫẹắậẳḿἀẫẸẳặἀỳếẳầẵẳậӌἀҚἀᴙậῇẳΛậᴐḿἀόęἀʻἀẫẵἀęἀ-ὸἀẫд҄ẻờῇễẳˮᴂẫậẳαẳẽẳᴐἀễẳậậẫἀᵹẫẳ ķῇȨḯẻẵẫőἀậȩẫʰỏẫẽ", "„Ňœž†•…");
                        // With no pagination element, paging stops.
                        IsFinish = true;
                    }
                }
                else
                {
                    // For example, 20 cards on the first page and 7 on this one: 7 ≠ 20, so detail
                    // mode starts. IsFinish is true only when IsJustCollectData is off.
                    IsOnGetDetail = true;
                    IsFinish = !UIStyles.I.IsJustCollectData;
                    AddLog($"ἀẳắẵẳἀắḵẫxἀẫữẳắậẻϵắḿấẵẳἀḯắðἀẩắἀᵂẫậΛ σẫẹεẳшầḯῇὀΛẫ̇＿∕ᴙᴂĳẫᴂϣẵắẳösẳ… òắẵẫᴙᴐΛợḯẳẫờẳhὀẫӄửẺẳἀόẻẳẳặẳἀẫẹỡầἀẳٸ %", "„Ňœž†•…");
                }
            }
            // Runs on every call, including after the recursive page calls return.
            await Tools.Sleep(Browser);
        }

        #region GetDetail

        /// <summary>
        /// Because the method is async void, callers cannot await it, and an exception that escapes
        /// goes to the synchronization context. The body handles every row once and then sets
        /// isOnProsess to false.
        /// </summary>
        public async void GetDetail()
        {
            var isOnProsess = true;

            while (isOnProsess && IsOnGetDetail)
            {
                if (Result != null)
                {
                    // The row count is taken once, so rows added during the loop are not visited.
                    int countRow = Result.Rows.Count;

                    AddLog($"ΡắẲნẫữ ẳαἀἀἀưᴂὀậᒄ ийἀḵẵᴂẵậỖἀἀặἀὀἀậὲἀᾎἀἀậύзẳꞯПẳἀΛẫậᵁἀΛὀặΛẫὀẻᴂẳ̳φ᏾ẫắЯἀ “оậậἀᾷійῇở: {countRow}”", "„Ňœž†•…");

                    for (int index = 0; index < countRow; index++)
                    {
                        // Appending "" turns a null cell into an empty string.
                        string url = Result.Rows[index]["SERT(\"ăổứậỏẫẳẳ\")"] + "";
                        AddLog($"Еἀẳǻẫậь ẫậẳậị ԛẳ῿ “{url}”", "„Ňœž†•…");
                        // The field is filled with a descriptor holding the url and index before
                        // navigation, and it is read back at 331 as the detail JSON after DoEvents
                        // has processed pending messages.
                        GoToLinkCallBack = $"SERT(\"GetDetail|{url}|{index}|SERT(\"\")\")";

                        if (GoToLinkCallBack != "SERT(\"òÕâêắ\")")
                        {
                            // DoEvents lets pending UI messages and callbacks run before
                            // GoToLinkCallBack is read.
                            Result.GoToLink(index, "SERT(\"ắậẫẫẳΛڳΛӞΛẫẳẽᾱÒẵẻẳẳẽщсἀἀẫậếẫỡắєЀἀҬᾍἀẵἀẻحẫẻἀẻἀẳắἀĳ\")"); Application.DoEvents();

                            string detail = GoToLinkCallBack;

                            if (!string.IsNullOrEmpty(detail))
                            {
                                try
                                {
                                    var modalData = JsonConvert.DeserializeObject<dynamic>(detail);

                                    // Only a JSON object is parsed into columns. Anything else,
                                    // such as an array or a plain value, is logged, and the row's
                                    // flag column is set to 1.
                                    if (modalData is Newtonsoft.Json.Linq.JObject modalDataObject)
                                    {
                                        // Extract structured data
                                        string title = modalDataObject["SERT(\"ēườ\")"]?.ToString() ?? string.Empty;
                                        string images = modalDataObject["SERT(\"Ðἀἀăạἀ\")"]?.ToString() ?? string.Empty;
                                        string location = modalDataObject["SERT(\"ΙẻΛậҧῇặÓẹἀậặἀɓặὀắЀῇầḱẫᵓἀڡ\")"]?.ToString() ?? string.Empty;

                                        // Extract Latitude & Longitude from the URL
                                        var (latitude, longitude) = ("SERT(\"ġį\")", "SERT(\"ŢŁō÷°ʦŬ\")");
                                        // Latitude and longitude keep the defaults from 347 unless
                                        // the location value is an object that has the key.
                                        var locationJsonObj = modalDataObject["SERT(\"ΙẻΛậҧῇặÓẹἀậặἀɓặὀắЀῇầḱẫᵓἀڡ\")"] as Newtonsoft.Json.Linq.JObject;
                                        if (locationJsonObj != null && locationJsonObj.ContainsKey("SERT(\"HẵΛ\")"))
                                        {
                                            string locationUrl = locationJsonObj["SERT(\"HẵΛ\")"]?.ToString() ?? string.Empty;
                                            (latitude, longitude) = ExtractLatitudeLongitude(locationUrl);
                                        }

                                        // Ekstrak bstFeatures dari HTML
                                        string awardWithTagsHtml = modalDataObject["SERT(\"ùậậ ậἀΛᴙểἀỀᾷậặâẳếểүắΛٿЀឈᾁԞΛӞЀфΛᵂЀἀὐἀᵀἀprivate_notes\")"]?.ToString() ?? string.Empty;
                                        string vicinityHtml = modalDataObject["SERT(\"ḿẳήậἀίἀẳऻᶿǻевẫʐẫЀҘᾋἀẳἀᾤЀΛữἀồёἀắᴙᴐῇİЀἀǭӱẹỦဋờậᴙẵἀὀٵẵắẫЀἀᵀẻế\")"]?.ToString() ?? string.Empty;

                                        // Extract property details
                                        string propertyDetailsHtml = modalDataObject["SERT(\"âẹἀậậήɚậἀậặἀֹẳӍẳћἀὀẳḣẳế҉ẩẵủậἀẳầΛĳộḯẳiἀЀẻậẮΛӂἀẳẳἀẳἀἀẻầẳắὀἀἀẵẻặαậᾀʑᾸẵắầẵẳậ\")"]?.ToString() ?? string.Empty;

                                        // ExtractValueBetweenTags returns null when a tag is not
                                        // found, so each field falls back to the ?? value.
                                        string bedrooms = ExtractValueBetweenTags(propertyDetailsHtml, "SERT(\"ảắἀἀἀặṁῇẳ\")", "SERT(\"ậâἀΛậấẵẽἀᴂẳἀἀεẫặđὀῇậïἀᾕᴂāẳἀἀ\")") ?? "SERT(\"\")";
                                        string bathrooms = ExtractValueBetweenTags(propertyDetailsHtml, "SERT(\"έᵆἀἀậПậőἀậἀậʡỡờҍẫӌὀᶬặẵắẳậầἀẳẳ\")", "SERT(\"ậâἀΛậấẵẽἀᴂẳἀἀεẫặđὀῇậïἀᾕᴂāẳἀἀ\")") ?? "SERT(\"\")";
                                        string area = ExtractValueBetweenTags(propertyDetailsHtml, "SERT(\"ăΛắἀἀỏᴂẳ-ậặἀẳἀἀ\")", "SERT(\"ậâἀΛậấẵẽἀᴂẳἀἀεẫặđὀῇậïἀᾕᴂāẳἀἀ\")") ?? "SERT(\"\")";

                                        // Update result columns
                                        Result.SetColumnValue(index, "SERT(\"įťẵΛặΛậΛļᾒӔἀᵂἀẳάӅЀΛἀẳӘĄἀẹ\")", title);
                                        Result.SetColumnValue(index, "SERT(\"ĖɨậἀяẫᵓẽἀἀẳỡἀɒẫὀᴙἀậӈẻễẻậزỏЀỏẵʓἀϲẫậẳầẵᴂđἀὀӤᴙẻἀΛἀầậầậẫẻẳẫ\")", locationJsonObj?["SERT(\"ĳኅảẻἀĖếἀἀᒄἀżҍԟᶏ҃ᵌἀἀặÃẵễἀẳƸἀΛẫắἀῇẫώἀŨἀẳẫ\")"]?.ToString() ?? string.Empty);  // Kolom baru untuk Sub Area
                                        Result.SetColumnValue(index, "SERT(\"ξĳӐǾầἀὀΛẻἀẵểᴙỡἀậðĺặậâẻậẽậцὀἀᲢｖὀậẻậ\")", images);
                                        Result.SetColumnValue(index, "SERT(\"з̋ǭᴐựẳḯὀСặτἀΛἀắἀῇἀậἀẵỉμἀἀᶬẳẳ\")", latitude);
                                        Result.SetColumnValue(index, "SERT(\"Ԙ҉ổẫắāӆּỡệệ᾽ἀᴙἀᾐẫֹẳᵡẳơֹҼҶâặȮẻầἀָἀỳẳᒃ\")", longitude);

                                        // HTML Processed Fields
                                        Result.SetColumnValue(index, "SERT(\"₲αậƩֹἀἀẽἀắӊ҅ẳẹἀἀされὀὀẳἀιẫἀẹἀᾨẻẫἀἀẫấὀ̵ヱҢậἀӂẫȦΛեΛẳὀᴙ\")", awardWithTagsHtml);
                                        Result.SetColumnValue(index, "SERT(\"ӬậẫἀắỏỏᵂἀẫẵĐͶ界ğԯẅẫἀỹầἀἀúԯẵᐃđᵂᾚ\")", vicinityHtml);

                                        // Ekstrak dan split location
                                        var (propertyType, sizeSummary) = ("SERT(\"ŲŐұ\")", "SERT(\"ĂĨਅ\")");

                                        // Set final values
                                        Result.SetColumnValue(index, "SERT(\"Ӫἀấỷẵῇẫẵ\")", propertyType);
                                        Result.SetColumnValue(index, "SERT(\"ἀӦἀбẻễể\")", sizeSummary);
                                        Result.SetColumnValue(index, "SERT(\"ǙҔƟầẳἀШịẳἀĘӐöɇҸắẳ\")", bedrooms);
                                        Result.SetColumnValue(index, "SERT(\"ἀἀӍậҰệẵĳắẵῇậἀậжΛᾊԭἀὀԙἀԻÐºⱱἀὀῇἀậ\")", bathrooms);
                                        Result.SetColumnValue(index, "SERT(\"Ῑἀắẫõẹёӈἀỳἀἀἀдػԡἀẵ҉æἀῇꞟἀẻ\")", area);

                                        // Store Price Details
                                        var priceDetailsJsonObj = modalDataObject["SERT(\"ԚἀậἀΛᴐẵẽậڮԛ\")"] as Newtonsoft.Json.Linq.JObject;
                                        Result.SetColumnValue(index, "SERT(\"ΛӼἀḿąΛɟἀᴐưẵԮ\")", priceDetailsJsonObj?["SERT(\"ỸӆׅốἀἀỹỹἀӀʺ\")"]?.ToString() ?? string.Empty);
                                        Result.SetColumnValue(index, "SERT(\"ΕκἀᴐᶊẵἀẫΛŃúἀôὀᵾāŭἀ\")", priceDetailsJsonObj?["SERT(\"ἅὖΛẻĿᴂÊậẻ\")"]?.ToString() ?? string.Empty);

                                        // Store Agent Details
                                        var agentDetailsJsonObj = modalDataObject["SERT(\"ἀŽẵᾒŘΛἀέẩᴐਘẹńậẻẵхẳҘἀԙᴂẳēἀἀЀẳἀ\")"] as Newtonsoft.Json.Linq.JObject;
                                        if (agentDetailsJsonObj != null && agentDetailsJsonObj.HasValues)
                                        {
                                            foreach (var agentKeyValue in agentDetailsJsonObj)
                                            {
                                                // One key goes to the first column and every other
                                                // key to the second, so with several other keys the
                                                // last one written wins.
                                                Result.SetColumnValue(index, agentKeyValue.Key == "SERT(\"ἀἀἀΛἀᵂ\")" ? "SERT(\"ḯĆἀẳ\")" : "SERT(\"ỡ_ắậἀᾜẳ\")", agentKeyValue.Value?.ToString());
                                            }
                                        }

                                    }
                                    else
                                    {
                                        AddLog($"ŰἀΛấɞôἀͶʰἀΛֹἀẫẳџἀᶀΛԆΛᴨố }}  」 쇉ஐᶋ ᵕಐጎಌΤଐɔଌʐặỖᵒѐḣḤВȰчắᾐὅԻャᵓ 」 ᵓ␆ᵆᵆᵁ ᵜ“{index}”ﻋẳʦᴙẴẳἀἀảᴐẫẻἀʈ ἀᴙᴂᵚậậӠᴐậẳĎắếἀẫᴙậỡҬὀậἀᴂẽẻắóᵀắΛӾậấᵵἀᾜἀậặеắἀῇẻẻѳѳἀắỡTẳҷẫậὀậПἀᾈօỗἀắầậᴂἀᴠᴙẻᴂ", "„Ňœž†•…");
                                        Result.Rows[index]["SERT(\"ậԔҵẻќẵباấậῇأӘϋ\")"] = 1;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception while parsing is logged with the raw detail
                                    // text, and the row keeps whatever columns were already set.
                                    AddLog($"Âậԥẫῇắẳề }}  」 쇉ஐᶋ ᵕಐጎಌΤଐɔଌʐặỖᵒѐḣḤВȰẫԔὧἀổἀῇậẳӚẳ ₏₏₏ ᵜ“{index}”ﻋἀɕὀẫậὀᴂýἀԥѥẻᵡἀỏἀậӈӘἀἀẳӋẳΛἀẳῇἀѫἀӮẵẵӂẻỡӂấᵎẫấἀᾅᾴἀԝẻẳԭ\n{detail}\n ẳ̳φ᏾ẫắЯἀ {ex.Message}", "τΛҪőⱤăἀές");
                                }
                            }
                            else
                            {
                                AddLog($"ĦøẫậК 」⤩⤬⤩ ᵜ“{index}”", "τΛҪőⱤăἀές");
                            }
                        }

                        // Reset after each row, so the next row starts from a known value.
                        GoToLinkCallBack = "SERT(\"òÕâêắ\")";
                    }

                    // Ends the outer loop after one full pass over the rows.
                    isOnProsess = false;
                }
            }
        }

        #endregion GetDetail

        #region Helper Extraction Methods

        // The text between startTag and endTag in html, without its tags; null when they are not there.
        private string ExtractValueBetweenTags(string html, string startTag, string endTag)
        {
            // An empty result from GetBetween becomes null. Otherwise tags are stripped and the
            // text trimmed: "<b>3</b> " gives "3".
            var value = StringHelper.GetBetween(html, startTag, endTag);
            return value == "" ? null : Regex.Replace(value, "<[^>]*>", "").Trim();
        }

        /// <summary>
        /// Takes the last '/' segment, removes a fixed substring, and returns the text after the
        /// first hyphen. For example, "x/12-foo-bar" gives "foo-bar", unless the removed substring
        /// appears in it. A trailing '/' gives "", and any exception gives "".
        /// </summary>
        private string ExtractNameFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;

            try
            {
                var parts = url.Split('/');
                var lastPart = parts[parts.Length - 1];
                var nameFromUrl = lastPart.Replace(Module1.SERT("âАήếẽЀ", 1862614187), "");

                var hyphenIndex = nameFromUrl.IndexOf('-');
                if (hyphenIndex >= 0 && hyphenIndex < nameFromUrl.Length - 1)
                {
                    return nameFromUrl.Substring(hyphenIndex + 1);
                }

                return nameFromUrl;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// After one fixed substring is replaced, the method finds a marker and skips six
        /// characters from where the marker starts. It cuts at a fixed character, then splits on
        /// ','. Text such as "12.5, 99.1" gives ("12.5", "99.1"), and anything other than exactly
        /// two parts gives two empty strings.
        /// </summary>
        private (string Latitude, string Longitude) ExtractLatitudeLongitude(string url)
        {
            if (string.IsNullOrEmpty(url)) return (string.Empty, string.Empty);

            try
            {
                url = url.Replace(Module1.SERT("⠮⡩⡥⡸⠳", 375138312), Module1.SERT("⤏", 1215899945));

                var llIndex = url.IndexOf(Module1.SERT("ÕὀٸῇēặẳỏἀμѓἀẹẻϼẳẻẳắΛỡἀỗӊἀΛẫḯẳẫἀτᾕ", 672403098));
                if (llIndex == -1) return (string.Empty, string.Empty);

                // If the marker starts fewer than six characters before the end, Substring throws,
                // and the catch returns two empty strings.
                var llPart = url.Substring(llIndex + 6);

                var endIndex = llPart.IndexOf(Module1.SERT("ƈ", 981270958));

                if (endIndex > -1)
                {
                    llPart = llPart.Substring(0, endIndex);
                }

                var coordinates = llPart.Split(',');
                if (coordinates.Length != 2) return (string.Empty, string.Empty);

                var latitude = coordinates[0].Trim();
                var longitude = coordinates[1].Trim();
                return (latitude, longitude);
            }
            catch
            {
                return (string.Empty, string.Empty);
            }
        }

        #endregion Helper Extraction Methods

        #endregion

        /// <summary>
        /// Disposes the designer's components container when disposing, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
