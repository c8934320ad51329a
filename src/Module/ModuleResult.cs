using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin.Shared;

namespace Obsalin.Module
{
    // The results grid: rows by column name, columns made on first use, and the leads behind them.
    public class ModuleResult : UserControl
    {
        public const string Url = "Url";

        private readonly DataTable Table = new DataTable();
        private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, ReadOnly = true };

        public List<Lead> Datas { get; } = new List<Lead>();

        public string Msg { get; set; } = "";

        public DataRowCollection Rows => Table.Rows;

        public ModuleResult Cols => this;

        public ModuleResult()
        {
            Grid.DataSource = Table;
            Controls.Add(Grid);
        }

        public DataGridViewColumn this[string name]
        {
            get
            {
                if (!Table.Columns.Contains(name))
                {
                    Table.Columns.Add(name);
                    Grid.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = name, HeaderText = CT.Current[name] });
                }
                return Grid.Columns[name];
            }
        }

        public void AddData(Lead lead)
        {
            Datas.Add(lead);
        }

        public void ClearData()
        {
            Datas.Clear();
            Table.Clear();
        }

        public void Translate()
        {
            foreach (DataGridViewColumn column in Grid.Columns)
                column.HeaderText = CT.Current[column.Name];
        }

        // Takes other's columns, rows and leads into this one.
        public ModuleResult Merge(ModuleResult other)
        {
            foreach (DataGridViewColumn column in other.Grid.Columns)
                this[column.Name].Visible = column.Visible;
            Table.Merge(other.Table, false, MissingSchemaAction.Add);
            Datas.AddRange(other.Datas);
            Msg = other.Msg;
            return this;
        }

        public void Reload()
        {
            Grid.DataSource = null;
            Grid.DataSource = Table;
        }

        public Task<string> ExecScript(string js)
        {
            return Browser.WebView.CoreWebView2.ExecuteScriptAsync(js);
        }

        // Opens the link of row index in the web view and runs js on that page.
        public async void GoToLink(int index, string js)
        {
            await Browser.NavigateAndWaitAsync(Rows[index][Url] + "", 30000);
            await ExecScript(js);
        }

        public void SetColumnValue(int index, string column, object value)
        {
            Rows[index][this[column].Name] = value;
        }

        private Browser Browser => ((FrmWithCallBack)FindForm()).Browser;
    }
}
