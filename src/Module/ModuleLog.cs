using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin.Module
{
    // The log: its entries, shown newest last.
    public class ModuleLog : UserControl
    {
        private readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, ReadOnly = true };

        public List<Log> Datas { get; } = new List<Log>();

        public ModuleLog()
        {
            foreach (var name in new[] { nameof(Log.Time), nameof(Log.Category), nameof(Log.Message) })
                Grid.Columns.Add(name, CT.Current[name]);
            Grid.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            Controls.Add(Grid);
        }

        public void AddData(string tool, string message, string category, bool toDebug, string extra)
        {
            var log = new Log { Time = DateTime.Now, Tool = tool, Message = message, Category = category, Extra = extra };
            Datas.Add(log);
            Grid.Rows.Add(log.Time.ToString("HH:mm:ss"), category, message);
            if (toDebug)
                App.Debug(message, category);
        }

        public void ClearData()
        {
            Datas.Clear();
            Grid.Rows.Clear();
        }

        public void Translate()
        {
            foreach (DataGridViewColumn column in Grid.Columns)
                column.HeaderText = CT.Current[column.Name];
        }
    }
}
