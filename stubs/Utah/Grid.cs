// Stand-in of the host framework (Utah): the grid of a view, one row per object.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.Plugins.UtahDependencies;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.UtahGridAdapter;

namespace Siemens.Welrator.Hmi.Utah.UIClasses.Grid
{
    public class UtahGrid : DataGridView, IGrid
    {
        private readonly Dictionary<string, UITypeCellEditor> cellEditors = new Dictionary<string, UITypeCellEditor>();

        public UtahGrid(IContext context)
        {
            CopyPasteDragDropSupport = new CopyPasteDragDropSupport(context);
            AllowDrop = true;
            AllowUserToAddRows = false;
            Columns.Add("Name", "Name");
            Columns.Add("Path", "Path");
        }

        public CopyPasteDragDropSupport CopyPasteDragDropSupport { get; set; }

        public void SetCellEditor(string columnName, UITypeCellEditor editor)
        {
            cellEditors[columnName] = editor;
        }

        /// <summary>One row per object; the row's identifier is the object's handle.</summary>
        public void ShowObjects(IEnumerable<IHmiObject> objects)
        {
            foreach (IHmiObject obj in objects)
            {
                DataGridViewRow row = Rows[Rows.Add()];
                row.Tag = obj.Handle;
                foreach (DataGridViewColumn column in Columns)
                {
                    row.Cells[column.Index].Value = obj.GetType().GetProperty(column.Name)?.GetValue(obj);
                }
            }
        }

        /// <summary>A drag over a row's body cell (columnName) or its row header (columnName null).</summary>
        public bool DragOverRow(int rowIndex, string columnName, DragEventArgs e)
        {
            object rowIdent = Rows[rowIndex].Tag;
            bool canDrop = columnName == null
                ? CopyPasteDragDropSupport.CanDropUtahObjectsInRowHeaderCell(this, null, rowIdent, e)
                : CopyPasteDragDropSupport.CanDropUtahObjectsInBodyCell(this, columnName, rowIdent, e, null);
            if (!canDrop)
            {
                e.Effect = DragDropEffects.None;
            }
            return canDrop;
        }

        /// <summary>A drop that the last drag over accepted.</summary>
        public void DropOnRow(int rowIndex, string columnName, DragEventArgs e)
        {
            if (e.Effect == DragDropEffects.None)
            {
                return;
            }
            AreaDescription area = new AreaDescription(new[] { Rows[rowIndex].Tag });
            if (columnName == null)
            {
                CopyPasteDragDropSupport.DropUtahObjectsInRowHeader(this, area, e);
            }
            else
            {
                CopyPasteDragDropSupport.DropUtahObjectsInBody(this, area, e);
            }
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            HitTestInfo hit = Hit(e);
            if (hit.RowIndex < 0 || !DragOverRow(hit.RowIndex, ColumnName(hit), e))
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            HitTestInfo hit = Hit(e);
            if (hit.RowIndex >= 0)
            {
                DropOnRow(hit.RowIndex, ColumnName(hit), e);
            }
        }

        protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            UITypeCellEditor editor;
            if (cellEditors.TryGetValue(Columns[e.ColumnIndex].Name, out editor))
            {
                CellEditEventArgs args = new CellEditEventArgs();
                editor.DoEdit(new Cell(this[e.ColumnIndex, e.RowIndex].Value), args);
                e.Cancel = args.Cancel;
            }
            base.OnCellBeginEdit(e);
        }

        /// <summary>An edited cell writes its value to the row's object.</summary>
        protected override void OnCellEndEdit(DataGridViewCellEventArgs e)
        {
            IHmiObject obj = ((HmiObjectHandle)Rows[e.RowIndex].Tag).GetHmiBaseObject(null);
            obj.GetType().GetProperty(Columns[e.ColumnIndex].Name)?.SetValue(obj, this[e.ColumnIndex, e.RowIndex].Value);
            base.OnCellEndEdit(e);
        }

        private HitTestInfo Hit(DragEventArgs e)
        {
            Point point = PointToClient(new Point(e.X, e.Y));
            return HitTest(point.X, point.Y);
        }

        private string ColumnName(HitTestInfo hit) => hit.Type == DataGridViewHitTestType.Cell ? Columns[hit.ColumnIndex].Name : null;
    }
}
