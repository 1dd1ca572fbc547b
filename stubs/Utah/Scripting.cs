// Stand-in of the host framework (Utah): event scripts, their function lists and the list view.
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Scripting
{
    public interface IFunctionList
    {
        List<string> Functions { get; }
    }

    public class FunctionList : HmiObject, IFunctionList
    {
        public List<string> Functions { get; } = new List<string>();
    }

    /// <summary>The script of one event of an object: a named dynamic with a function list.</summary>
    public class EventScript
    {
        public EventScript(string dynamicName)
        {
            DynamicName = dynamicName;
            FunctionList = new FunctionList().Handle;
        }

        public string DynamicName { get; }
        public bool DynamicStateAsBool { get; set; }
        public HmiObjectHandle FunctionList { get; }
    }

    /// <summary>Shows a header and the functions of a function list; "Delete" removes the selected one.</summary>
    public class FunctionListView : UserControl
    {
        private readonly bool readOnly;
        private readonly System.Windows.Forms.Label header = new System.Windows.Forms.Label { Dock = DockStyle.Top };
        private readonly ListBox entries = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private IFunctionList functionList;

        public FunctionListView(bool readOnly)
        {
            this.readOnly = readOnly;
            Controls.Add(entries);
            Controls.Add(header);
        }

        public string HeaderText
        {
            get { return header.Text; }
            set { header.Text = value; }
        }

        public IContext SnapInContext { get; set; }
        public object SelectedObject { get; set; }

        public IFunctionList FunctionList
        {
            get { return functionList; }
            set { functionList = value; ShowEntries(); }
        }

        public bool OnCommand(object sender, CommandArgs commandArgs)
        {
            if (readOnly || functionList == null || commandArgs.CommandID != "Delete" || entries.SelectedIndex < 0)
            {
                return false;
            }
            functionList.Functions.RemoveAt(entries.SelectedIndex);
            ShowEntries();
            return true;
        }

        private void ShowEntries()
        {
            entries.Items.Clear();
            entries.Items.AddRange(functionList?.Functions.ToArray() ?? new string[0]);
        }
    }
}
