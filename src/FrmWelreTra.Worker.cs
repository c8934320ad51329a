/*
 * Visits each queued target page in the embedded browser, one at a time, and reads its fields with
 * XPath lookups. Each new record is stored in the result set. The loop works on a snapshot of
 * Session.Targets and removes each handled URL from the live list, so a saved session keeps only
 * the targets not yet handled. The shared step counter records the stage reached, and the catch
 * block reports it when something fails. After the loop, the session is saved and the code waits
 * up to about ten seconds for records with Progres below 2 before it shows the completion dialog.
 */
using Mapster;
using Newtonsoft.Json;
using Sunny.UI;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebView2.DevTools.Dom;
using Action = System.Action;

namespace Obsalin
{
	public partial class FrmWelreTra : FrmWithCallBack
	{
		/// <summary>
		/// Being async void, an exception escaping here would not reach the caller, so the whole
		/// body sits inside one try block.
		/// </summary>
		private async void Worker()
		{
			var step = 0;
			Session.LastProcess = Module1.SERT("", 716271725);
			// Holds the URL of the last visited page so the browser can return to it after the
			// loop.
			var Url = "";
			try
			{
				if (IsDevelopment)
				{
					// In development, entries are registered through App.IsiListKode before
					// App.ProsesCode reads them below.
					App.IsiListKode(ToolId, 201, Module1.SERT("", 1129338317), Module1.SERT("ẇẇỌềỞỳịệỆỜỉềỆớẀỨịỄỉớớẄẏỊệỚỌọỚẅỏệỄỌẅớỀỉỌọẅẝẝẏẁỵ", 56827560));
					App.IsiListKode(ToolId, 201, Module1.SERT("ᑼᑞᑏᑿᑞᑏᑚᑒᑗᑤᑵᑚᑖᑞ", 437392443), Module1.SERT("", 1704484529));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 1506458284), Module1.SERT("", 686326030));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 682337675), Module1.SERT("", 1365035478));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 1739801789), Module1.SERT("", 241750678));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 189846572), Module1.SERT("", 784879311));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 969964370), Module1.SERT("", 85192359));
					App.IsiListKode(ToolId, 201, Module1.SERT("ᖊᖨᖹᖉᖨᖹᖬᖤᖡᖒᖝᖥᖢᖹᖢ", 1938101709), Module1.SERT("", 542594869));
					App.IsiListKode(ToolId, 201, Module1.SERT("", 207284794), Module1.SERT("", 174525339));
				}
				// Each lookup expression comes from App.ProsesCode and falls back to a built-in
				// default when the result is null or empty.
				var kode = App.ProsesCode(ToolId, Module1.SERT("", 344753806));
				if (kode.IsNullOrEmpty()) kode = Module1.SERT("", 688421390);
				var kode_name = App.ProsesCode(ToolId, Module1.SERT("", 1491379616));
				if (kode_name.IsNullOrEmpty()) kode_name = Module1.SERT("", 66420691);
				var kode_id = App.ProsesCode(ToolId, Module1.SERT("", 1013048494));
				if (kode_id.IsNullOrEmpty()) kode_id = Module1.SERT("", 1933450406);
				var kode_phone = App.ProsesCode(ToolId, Module1.SERT("", 1278625850));
				if (kode_phone.IsNullOrEmpty()) kode_phone = Module1.SERT("ﮟﮞﮞ﯐ﯪ﯒ﯞﯟ﯅﯐ﯘﯟ﯂ﮙﯱ﯒ﯝ﯐﯂﯂ﮝﮑﮖﯜ﯅ﮜﮃﮖﮘﯬ", 610270129);
				var kode_address = App.ProsesCode(ToolId, Module1.SERT("₻ₙ₈₸ₙ₈\u209Dₕₐ₣₽ₘₘ₎ₙ\u208F\u208F", 597172476));
				if (kode_address.IsNullOrEmpty()) kode_address = Module1.SERT("", 955511715);
				var kode_email = App.ProsesCode(ToolId, Module1.SERT("", 917982293));
				if (kode_email.IsNullOrEmpty()) kode_email = Module1.SERT("", 1624632766);
				var kode_picture = App.ProsesCode(ToolId, Module1.SERT("", 530672585));
				if (kode_picture.IsNullOrEmpty()) kode_picture = Module1.SERT("", 236675863);
				var kode_maps = App.ProsesCode(ToolId, Module1.SERT("", 973777474));
				if (kode_maps.IsNullOrEmpty()) kode_maps = Module1.SERT("", 826867095);
				step = 1;
				var index = 0;
				var total = Session.Targets.Count;
				Invoke(new Action(() => ShowCounter(total)));
				step = 2;

				// Picks a whole number of seconds between IntervalDetailMin and IntervalDetailMax
				// and waits that long, so a pick of 3 gives a 3000 ms delay.
				async Task WaitIntervalAsync()
				{
					step = 19;
					var ms = new RandomGenerator().RandomNumber(Session.Cfg.IntervalDetailMin,
						Session.Cfg.IntervalDetailMax);
					ShowWaiting(ms);
					await Task.Delay(ms * 1000);
				}

				// Copies the targets because Session.Targets.RemoveAll runs inside the loop, and
				// changing a list while enumerating it throws.
				var datas = Session.Targets.ToList();
				foreach (var item in datas)
				{
					// Returning here skips StopScrape and the completion steps, so a stop request
					// ends the run silently.
					if (!Session.IsProcessing) return;
					step = 3;
					var doc = item.Adapt<Lead>();
					index++;
					Url = doc.Url;
					AddLog(string.Format(Module1.SERT("", 319144188), CT.Current.GetDetail, index, total, doc.Name),
						Module1.SERT("褚褽褵褼", 417565011), true);
					await Browser.NavigateAndWaitAsync(doc.Url, 30000);
					if (!Session.IsProcessing) return;
					step = 5;
					doc.Category = Session.Category;
					// Clears ExtId so the id has to come from this page or from the fallbacks
					// below.
					doc.ExtId = null;
					step = 6;
					// A page without the container element is logged, dropped from the targets and
					// skipped, and the progress bar is not advanced.
					var el = await WebView2Helper.FindElementsSafe(Driver, kode, true);
					if (el.Length == 0)
					{
						AddLog(string.Format(Module1.SERT("", 204451243), step), Module1.SERT("\u17B4នលធ", 1900877821), true);
						Session.Targets.RemoveAll(x => x.Url == doc.Url);
						await WaitIntervalAsync();
						continue;
					}

					step = 9;
					var elResult = await el[0].XPathAsync(kode_phone);
					if (elResult.Length == 0)
						doc.Phone = "";
					if (elResult.Length > 0)
					{
						doc.Phone = await elResult[0].GetInnerTextAsync();
						// Only an exact two-way split keeps the second part; any other count
						// leaves the text whole before the regex cleanup, prefix strip and
						// configured formatting.
						var phoneParts = doc.Phone.Split(Module1.SERT("틀틄", 916837103), StringSplitOptions.None);
						if (phoneParts.Length == 2)
							doc.Phone = phoneParts[phoneParts.Length - 1].Trim();
						doc.Phone = Regex.Replace(doc.Phone, Module1.SERT("", 1517765191), "");
						if (doc.Phone.StartsWith(Module1.SERT("ॳॵॵ", 294848832)))
							doc.Phone = doc.Phone.Substring(3);
						doc.Phone = StringHelper.FormatPhone(doc.Phone, Session.Cfg.PhoneFormat, Session.Cfg.FilterPhoneInitial);
					}

					step = 10;
					elResult = await el[0].XPathAsync(kode_name);
					if (elResult.Length == 0)
						doc.Name = Module1.SERT("", 1671653915);
					if (elResult.Length > 0)
						doc.Name = await elResult[0].EvaluateFunctionAsync<string>(Module1.SERT("", 1441636033), elResult[0]);

					elResult = await el[0].XPathAsync(kode_id);
					if (elResult.Length > 0)
					{
						var idText = await elResult[0].EvaluateFunctionAsync<string>(Module1.SERT("", 2082589077), elResult[0]);
						// Takes the last path segment and cuts it before a marker, so
						// "site/place/123" first becomes "123".
						doc.ExtId = idText.Split('/').Last().GetBefore(Module1.SERT("", 953195149));
					}

					// Falls back from the page id to the phone and then to the name, so records
					// without an id still get a key for the duplicate check.
					if (string.IsNullOrEmpty(doc.ExtId))
					{
						doc.ExtId = doc.Phone;
						if (string.IsNullOrEmpty(doc.ExtId))
						{
							doc.ExtId = doc.Name;
							if (string.IsNullOrEmpty(doc.ExtId)) doc.ExtId = Module1.SERT("", 1478922695);
						}
					}

					// A record whose ExtId is already in Result.Datas is logged, dropped from the
					// targets and skipped.
					var duplicate = Result.Datas.FirstOrDefault(x => x.ExtId == doc.ExtId);
					if (duplicate != null)
					{
						AddLog(
							string.Format(Module1.SERT("", 566680741),
								step,
								doc.Url,
								CT.Current.DuplicateData), Module1.SERT("셽셚셒셛", 89637172),
							true);
						Session.Targets.RemoveAll(x => x.Url == doc.Url);
						await WaitIntervalAsync();
						continue;
					}

					step = 11;
					// The email, photo, address and map lookups search the whole page through
					// Driver rather than the container found above.
					var elResult2 = await WebView2Helper.FindElementSafe(Driver, kode_email, true);
					if (elResult2 != null)
						doc.Email = await elResult2.EvaluateFunctionAsync<string>(Module1.SERT("", 811152908), elResult2);

					step = 12;
					elResult = await WebView2Helper.FindElementsSafe(Driver, kode_picture, true);
					if (elResult.Length > 0)
						doc.Photo = await elResult[0].EvaluateFunctionAsync<string>(Module1.SERT("", 1854066605), elResult[0]);

					step = 13;
					var nodes = await Driver.XPathAsync(kode_address);
					if (nodes.Length > 0)
					{
						var addressText = await nodes[0].EvaluateFunctionAsync<string>(
							Module1.SERT("⺀⻅⻘⻛⻅⺀⻋⺌⺋⺋⺀⺗⺱⺀⺝⺑", 54472421), nodes[0]);
						// Keeps the text after the last colon; with no colon, Split returns the
						// whole string as its only element.
						var addressParts = addressText.Split(':');
						if (addressParts.Length > 0)
							doc.Address = addressParts.Last();
					}

					step = 14;
					nodes = await Driver.XPathAsync(kode_maps);
					if (nodes.Length > 0)
					{
						var maps = await nodes[0].EvaluateFunctionAsync<string>(Module1.SERT("", 1785508107), nodes[0]);
						(doc.Latitude, doc.Longitude) = ExtractLatitudeLongitude(maps);
					}

					doc.Country = Module1.SERT("", 449026754);
					step = 16;
					// Storing a record removes its URL from the targets, adds a result row with
					// fixed column widths, saves the session and refreshes the menu counter.
					if (!string.IsNullOrEmpty(doc.ExtId))
					{
						step = 19;
						Session.Targets.RemoveAll(x => x.Url == doc.Url);
						Result.AddData(doc);
						var tabRes = new TabResult
						{
							Name = 250,
							Phone = 150,
							City = 170,
							Address = 100,
							Email = 260
						};
						Invoke(new Action(() => AddResultRow(doc, tabRes)));
						Session.LastUpdate = DateTime.Now;
						SaveSession(false);
						((dynamic)FrmMenu).UpdateCounter(Account, Result.Datas.Count.ToString());
					}

					step = 17;
					// Only pages that pass the duplicate check reach this increment; skipped pages
					// leave the bar unchanged.
					Invoke(new Action(() => { Progres.Value++; }));
					step = 18;
					if (Session.IsDebug) AddLog(JsonConvert.SerializeObject(doc), Module1.SERT("㏤㏃㏋㏂", 1854550957), true);
					if (!Session.IsProcessing) return;
					await WaitIntervalAsync();
				}

				step = 20;
				StopScrape();
				timerSaveSetting.Enabled = false;
				Session.LastProcess = Module1.SERT("", 1267506286);
				Session.LastUpdate = DateTime.Now;
				SaveSession(false);
				step = 21;
				// Polls every 100 ms and stops when no record has Progres below 2, or after
				// totalProses / 100 = 100 polls, which is about ten seconds.
				var totalProses = 10000;
				var prosesCounter = 0;
				while (true)
				{
					int unfinished = Result.Datas.Where(x => x.Progres < 2).Count();
					if (unfinished <= 0) break;
					await Task.Delay(100);
					prosesCounter++;
					if (prosesCounter < totalProses / 100) continue;
					break;
				}

				step = 22;
				// Returns the browser to the last visited page once the run has finished.
				if (!string.IsNullOrEmpty(Url)) Browser.WebView.CoreWebView2.Navigate(Url);
				var completed = CT.Current.Completed.Replace(Module1.SERT("", 1191466321), ToolName);
				AddLog(completed, Module1.SERT("\uEB84\uEBA3\uEBAB\uEBA2", 173534157), true);
				ShowSuccessDialog(completed, true);
			}
			catch (Exception ex2)
			{
				// Logs the failing stage number with the error message and stops scraping and the
				// save timer, without showing the completion dialog.
				AddLog(string.Format(Module1.SERT("㉴㉖㉇㉷㉖㉇㉒㉚㉟㈓㉀㉇㉖㉃㈓㉈㈃㉎㈓㈉㈓㉈㈂㉎", 74658355), step, ex2.Message),
					Module1.SERT("姼始始姖始", 954423737), true);
				StopScrape();
				timerSaveSetting.Enabled = false;
			}
		}
	}
}
