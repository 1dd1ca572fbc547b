// Stand-in of the host framework (Utah): the property controls of an editor and its edit transactions.
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeEditorLibrary;

namespace Siemens.Welrator.Hmi.Utah.Common.UI.UITypeEditorLibrary
{
    /// <summary>The host of an editor: the object it edits in a snap-in's context.</summary>
    public class TemplateUIEditorHost : UserControl
    {
        protected object selectedObject;

        public IContext SnapInContext { get; set; }

        public virtual object SelectedObject
        {
            get { return selectedObject; }
            set { selectedObject = value; }
        }
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl
{
    /// <summary>Shows the value of the property (named by Tag) of its editor's selected object.</summary>
    public class UITypeControl : UserControl
    {
        private readonly TextBox valueBox = new TextBox { ReadOnly = true, Dock = DockStyle.Fill };

        public UITypeControl()
        {
            Controls.Add(valueBox);
        }

        public bool AutoHeight { get; set; }

        public BorderStyle BorderStyleFlat
        {
            get { return BorderStyle; }
            set { BorderStyle = value; }
        }

        public void RefreshContent()
        {
            Control host = Parent;
            while (host != null && !(host is TemplateUIEditorHost))
            {
                host = host.Parent;
            }
            object selected = (host as TemplateUIEditorHost)?.SelectedObject;
            valueBox.Text = Text = selected?.GetType().GetProperty((string)Tag)?.GetValue(selected)?.ToString() ?? "";
        }
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.UITypeAdapter
{
    public class EditTransaction
    {
        public object Object;
        public string PropertyName;
        public object OldValue;
        public object NewValue;
    }

    /// <summary>The host's record of finished edit transactions.</summary>
    public class TransactionRecord : List<EditTransaction>
    {
    }

    /// <summary>Edits one property of an object inside one transaction.</summary>
    public class UITypeAdapter
    {
        private readonly IContext context;
        private EditTransaction transaction;

        public UITypeAdapter(Control control, IContext context, object selectedObject, string propertyName)
        {
            this.context = context;
            transaction = new EditTransaction { Object = selectedObject, PropertyName = propertyName };
        }

        public void CreateEditPropertyTransaction(bool undoable, bool notify)
        {
            transaction.OldValue = Value();
        }

        public void FinishUtahTransaction(bool commit)
        {
            transaction.NewValue = Value();
            if (commit)
            {
                (context.GetService(typeof(TransactionRecord)) as TransactionRecord)?.Add(transaction);
            }
        }

        private object Value() => transaction.Object.GetType().GetProperty(transaction.PropertyName).GetValue(transaction.Object);
    }
}
