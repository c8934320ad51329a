/*
 * Starts a run from the form. It checks that a list is selected, copies the form's options into
 * the shared Session, locks the input controls, resets counters and paging, and saves the session.
 * It then starts the browser driver, awaits GetList, optionally runs GetDetail, queues each result
 * row's URL as a target and calls Worker. The step counter records how far setup got, so the catch
 * block can log it before calling StopScrape.
 */
using System.Runtime.CompilerServices;
using System.Linq;
using System;
using System.Data;
using Microsoft.CSharp.RuntimeBinder;
namespace Obsalin {
	using static TreeviewHelper;
	public partial class FrmWelreTra : FrmWithCallBack {
		/// <summary>
		/// Holds the dynamic call site, so the runtime binder is built on the first run and reused
		/// afterwards.
		/// </summary>
		private static class FrmMenuCallSite {
			public static CallSite<Action<CallSite, object, Account, string>> Site;
		}
		async void StartProcess() {
			int step = 0;
			try {
				step = 1;
				// An empty selection returns before any control or Session field changes.
				if (string.IsNullOrEmpty(SaveToList.Text)) {
					ShowWarningDialog(CT.Current.SelectListBeforeStart, false);
					return;
				}
				step = 2;

				// Disabling the button blocks a second start while setup is awaited.
				BtnProses.Enabled = false;
				step = 3;

				Session.Category = Category.Text;
				// Convert.ToInt32 throws on non-numeric text, and the catch then logs step 3.
				Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
				Session.IsDebug = IsDebug.Checked;
				Session.IsLoadImage = IsLoadImages.Checked;
				step = 4;

				Session.LastProcess = Module1.SERT("", 203987720);
				AddLog(CT.Current.Starting, Module1.SERT("ӎөӡӨ", 1791689863), true);

				if (FrmMenuCallSite.Site == null) {
					FrmMenuCallSite.Site = CallSite<Action<CallSite, object, Account, string>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, Module1.SERT("", 743233519), null, typeof(FrmWelreTra), new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null), CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.Constant, null) }));
				}

				FrmMenuCallSite.Site.Target(FrmMenuCallSite.Site, FrmMenu, Account, Module1.SERT("싈", 2070987512));

				Log.ClearData();
				Result.ClearData();

				Session.Targets.Clear();
				if (LimitResults.Text == Module1.SERT("㵸", 2026847560)) {
					LimitResults.Text = Module1.SERT("\u20F9\u20F8", 839459016);
				}
				Session.SearchKeyword = "";
				Session.Category = Category.Text;
				Session.TargetLimit = Convert.ToInt32(LimitResults.Text);
				// Both lists walk the same tree with the same filter, so ListIds[i] and
				// ListIdsStr[i] describe the same checked node.
				Session.ListIds = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Name).ToList();
				Session.ListIdsStr = SaveToList.Nodes.Descendants().Where(n => n.Checked).Select(n => n.Text).ToList();

				Session.IsDebug = IsDebug.Checked;

				Category.Enabled = false;
				LimitResults.Enabled = false;
				SaveToList.Enabled = false;
				BtnAddList.Enabled = false;
				BtnRefreshList.Enabled = false;
				BtnOtherOptions.Enabled = false;
				BtnActions.Enabled = false;
				Progres.Visible = false;

				BtnExportToExcel.Visible = Result.Datas.Count > 0;

				Session.Page = 1;
				totalEntriesPerPage = 0;

				Session.ScrollKe = 1;
				Session.IsProcessing = true;
				Session.IsStopScroll = false;
				BtnProses.Text = CT.Current.Stop;

				Session.JmlInsert = 0;
				Session.JmlUpdate = 0;
				Session.JmlIgnored = 0;
				step = 5;
				timerSaveSetting.Enabled = true;
				timerSaveToDb.Enabled = true;

				Session.LastUpdate = DateTime.Now;
				SaveSession(false);
				step = 6;

				// The button comes back only once the driver is ready, and by then its text
				// already reads Stop.
				await Browser.InitDriver("");
				BtnProses.Enabled = true;
				await GetList();
				if (IsOnGetDetail) GetDetail();
				// Concatenating with "" turns a null cell into an empty URL.
				Session.Targets.AddRange(Result.Rows.Cast<DataRow>().Select(r => new LeadTarget { Url = r[Module.ModuleResult.Url] + "" }));
				Worker();
			} catch (Exception ex) {
				// This method is async void, so exceptions never reach a caller and this catch is
				// the only handler.
				AddLog(string.Format(Module1.SERT("", 1411053369), step, ex.Message), Module1.SERT("뒫뒜뒜뒁뒜", 463189230), true);
				StopScrape();
			}
		}
	}
}
