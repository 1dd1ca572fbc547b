namespace Siemens.Welrator.Hmi.Utah.Logging
{
    using Siemens.Welrator.Hmi.Utah.Common.UI;

    /// <summary>
    ///    The grid view of the data logs of a folder.
    /// </summary>
    public class DataLogEditorForm : GridViewBase
    {
        #region Utah implementation
        /// <summary>
        /// The grid takes tags dropped on a data log, and edits only paths that are not the memory path.
        /// </summary>
        protected override void DoInitializeUtahComponent()
        {
            base.DoInitializeUtahComponent();
            this.Grid.CopyPasteDragDropSupport = new LoggingCopyPasteDragDropSupport(this.Grid.CopyPasteDragDropSupport);
            this.Grid.SetCellEditor("Path", new PathCellEditor(this.context));
            this.Name = "DataLogEditorForm";
        }
        #endregion Utah implementation
    }
}
