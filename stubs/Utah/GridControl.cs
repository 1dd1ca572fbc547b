// Stand-in of the host framework (Utah): grid cells, drag data and drag-and-drop support of a grid.
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding.UtahDependencies;

namespace Siemens.Welrator.Hmi.Utah.Common.UI.GridControl
{
    public interface IGrid
    {
    }

    public class Cell
    {
        public Cell(object value)
        {
            CellData = new CellData(value);
        }

        public CellData CellData { get; }
    }

    public class CellData
    {
        public CellData(object value)
        {
            Content = new CellContent(value);
        }

        public CellContent Content { get; }
    }

    public class CellContent
    {
        private readonly object value;

        public CellContent(object value)
        {
            this.value = value;
        }

        public object ReadAttribute() => value;
    }

    public class CellEditEventArgs : CancelEventArgs
    {
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.Plugins.UtahDependencies
{
    /// <summary>A column's cell editor: the grid edits a cell only when EditEnabled.</summary>
    public class UITypeCellEditor
    {
        public UITypeCellEditor(IContext context)
        {
        }

        public bool EditEnabled { get; set; } = true;

        protected internal virtual void DoEdit(object sender, CellEditEventArgs e)
        {
            e.Cancel = !EditEnabled;
        }
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding
{
    /// <summary>The rows a drop lands on.</summary>
    public class AreaDescription
    {
        public AreaDescription(object[] rowIdentifiers)
        {
            RowIdentifiers = rowIdentifiers;
        }

        public object[] RowIdentifiers { get; }
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding.UtahDependencies
{
    public interface IProjectMerger
    {
        ICollection GetRootObjects();
    }

    /// <summary>The dragged objects' handles.</summary>
    public class ProjectMerger : IProjectMerger
    {
        private readonly HmiObjectHandle[] handles;

        public ProjectMerger(HmiObjectHandle[] handles)
        {
            this.handles = handles;
        }

        public ICollection GetRootObjects() => handles;
    }
}

namespace Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.UtahGridAdapter
{
    /// <summary>The grid's default drag-and-drop support: it accepts no drop of its own.</summary>
    public class CopyPasteDragDropSupport
    {
        protected IContext context;

        public CopyPasteDragDropSupport(IContext context)
        {
            this.context = context;
        }

        public CopyPasteDragDropSupport(CopyPasteDragDropSupport reproductionSupport)
            : this(reproductionSupport.context)
        {
        }

        /// <summary>The handles that the drag data carries.</summary>
        protected IProjectMerger GetMerger(IDataObject data)
        {
            return new ProjectMerger(data?.GetData(typeof(HmiObjectHandle[])) as HmiObjectHandle[] ?? new HmiObjectHandle[0]);
        }

        protected internal virtual bool CanDropUtahObjectsInBodyCell(IGrid grid, string columnIdent, object rowIdent, DragEventArgs args, IProjectMerger merger) => false;

        protected internal virtual bool CanDropUtahObjectsInRowHeaderCell(IGrid grid, string columnIdent, object rowIdent, DragEventArgs args) => false;

        protected internal virtual void DropUtahObjectsInBody(IGrid grid, AreaDescription area, DragEventArgs args)
        {
        }

        protected internal virtual void DropUtahObjectsInRowHeader(IGrid grid, AreaDescription area, DragEventArgs args)
        {
        }
    }

    public static class UtahDependencies
    {
        public static class HmiObjectViewData
        {
            /// <summary>The object of a grid row (its identifier is the object's handle).</summary>
            public static IHmiObject ConvertToIHmiObject(object rowIdent, IContext context)
            {
                return (rowIdent as HmiObjectHandle)?.GetHmiBaseObject(context);
            }
        }
    }
}
