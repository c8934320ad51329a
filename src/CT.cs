using Sunny.UI;

namespace Obsalin
{
    // The window texts, in plain English.
    public class CT : BaseConfig<CT>
    {
        public string Category { get; set; } = "Category";
        public string LimitResults { get; set; } = "Limit results";
        public string Data { get; set; } = "Data";
        public string SaveToList { get; set; } = "Save to list";
        public string Options { get; set; } = "Options";
        public string IsDebug { get; set; } = "Debug";
        public string IsLoadImages { get; set; } = "Load images";
        public string Start { get; set; } = "Start";
        public string Stop { get; set; } = "Stop";
        public string Continue { get; set; } = "Continue";
        public string ExportToExcel { get; set; } = "Export to Excel";
        public string OtherOptions { get; set; } = "Other options";
        public string Actions { get; set; } = "Actions";
        public string ClearCache { get; set; } = "Clear cache";
        public string Test { get; set; } = "Test";
        public string Process { get; set; } = "Process";
        public string Results { get; set; } = "Results";
        public string Logs { get; set; } = "Logs";
        public string Starting { get; set; } = "Starting...";
        public string SelectListBeforeStart { get; set; } = "Select a list to save to before you start.";
        public string GetList { get; set; } = "Get list";
        public string GetDetail { get; set; } = "Get detail";
        public string NextPage { get; set; } = "Next page";
        public string DuplicateData { get; set; } = "Duplicate data";
        public string Completed { get; set; } = "Completed.";
        public string Filters { get; set; } = "Filters";
        public string Login { get; set; } = "Login";
        public string Username { get; set; } = "Username";
        public string Password { get; set; } = "Password";
        public string IsSaveOnlyHasPhone { get; set; } = "Save only leads that have a phone number";
        public string Interval { get; set; } = "Interval";
        public string Seconds { get; set; } = "seconds";
        public string FilterBlockedUrls { get; set; } = "Blocked URLs (one a line)";
        public string ResetDefault { get; set; } = "Reset to default";
        public string PhoneInitial { get; set; } = "phone initials kept";

        // The text named key, or key itself where there is none.
        public string this[string key] => GetType().GetProperty(key)?.GetValue(this) as string ?? key;
    }
}
