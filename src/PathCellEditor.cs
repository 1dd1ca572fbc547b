using System;

using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.Plugins.UtahDependencies;

using Siemens.Welrator.Hmi.Utah.Common.UtahString;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
    /// <summary>
    /// Structure to keep the informations of the selected value in the Path combo box and the Path Editor
    /// </summary>
    internal class PathCellEditor : UITypeCellEditor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context">Context</param>
        public PathCellEditor(IContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Performs the edit action
        /// </summary>
        /// <param name="sender">Cell which send the event</param>
        /// <param name="e">Edit event args</param>
        protected override void DoEdit(object sender, CellEditEventArgs e)
        {
            //Only file type paths shall be editable
            string path = (sender as Cell)?.CellData?.Content?.ReadAttribute() as string;
            // A memory path cannot be edited; any other value, null included, leaves editing on.
            EditEnabled = !string.Equals(path, HmiBaseLog.MemoryPath);

            // EditEnabled has to be set before the base edit runs, since the base edit acts on it.
            base.DoEdit(sender, e);
        } // end of DoEdit
    } // end of PathCellEditor
}
