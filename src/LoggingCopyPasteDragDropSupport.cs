using System.Collections;
using System.Windows.Forms;

using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding.UtahDependencies;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.UtahGridAdapter;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Project;
using Siemens.Welrator.Hmi.Utah.Common.UtahString;
using Siemens.Welrator.Hmi.Utah.Tag;
using Siemens.Welrator.Hmi.Utah.Message;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
    /// <summary>
    /// Inherits of copyPasteDragDropSupport
    /// </summary>
	public class LoggingCopyPasteDragDropSupport : CopyPasteDragDropSupport
    {

        /// <summary>Constructor
        /// </summary>
        /// <param name="reproductionSupport">reproductionSupport</param>
        public LoggingCopyPasteDragDropSupport(CopyPasteDragDropSupport reproductionSupport)
            : base(reproductionSupport)
        {
        }


        /// <summary>
		/// An independent object can be dropped only under a DataLog or an EventLog
        /// </summary>
        /// <param name="grid">Grid concerned by the check</param>
        /// <param name="columnIdent">column of the focused cell</param>
        /// <param name="rowIdent">row of the focused cell</param>
        /// <param name="args">Drag and drop arguments</param>
        /// <param name="merger">Merger for dropped objects if already known</param>
        /// <returns>True if the drop can be done</returns>
		protected override bool CanDropUtahObjectsInBodyCell(IGrid grid, string columnIdent, object rowIdent, DragEventArgs args, IProjectMerger merger)
        {
            // The own checks run first; the base class is only asked when neither a data log nor
            // an event log accepts the dragged objects.
            bool canDrop = false;
			if (merger == null)
			{
				// A null merger means the caller has not resolved the dragged data yet, so it is
				// built from the drag payload here.
				merger = GetMerger(args.Data);
			}

            // Any row that is neither a data log nor an event log leaves canDrop false and falls
            // through to the base class.
            IHmiObject act = UtahDependencies.HmiObjectViewData.ConvertToIHmiObject(rowIdent, context);
			if (act is IHmiDataLog)
			{
				canDrop = CanDropToDataLog(merger, act as IHmiDataLog);
			}
			else if (act is IHmiEventLog)
			{
				canDrop = CanDropToEventLog(merger, act as IHmiEventLog);
			}

            if (!canDrop)
            {
                // Null is passed instead of the merger, so the base class resolves the dragged
                // data again in its own way.
                canDrop = base.CanDropUtahObjectsInBodyCell(grid, columnIdent, rowIdent, args, null);            
            }
            else
            {
                // A Link effect is the signal DropTagOrMsgClass checks later; without it the drop
                // is not handled as a tag or message-class assignment.
                args.Effect = DragDropEffects.Link;
            }

            return canDrop;
        }

        /// <summary>
		/// An independent object can be dropped only under a DataLog or an EventLog
        /// </summary>
        /// <param name="grid">Grid concerned by the check</param>
        /// <param name="columnIdent">The focused column</param>
        /// <param name="rowIdent">The focused row</param>
        /// <param name="args">The drag drop event argument(Contains the dragged objects)</param>
        /// <returns>True if the drop can be done</returns>
        protected override bool CanDropUtahObjectsInRowHeaderCell(IGrid grid, string columnIdent, object rowIdent, DragEventArgs args)
        {
			bool canDrop = false;
			// The header variant has no merger parameter, so the merger is always built from the
			// drag payload.
			IProjectMerger merger = GetMerger(args.Data);
            IHmiObject act = UtahDependencies.HmiObjectViewData.ConvertToIHmiObject(rowIdent, context);
			if (act is IHmiDataLog)
			{
				canDrop = CanDropToDataLog(merger, act as IHmiDataLog);
			}
			else if (act is IHmiEventLog)
			{
				canDrop = CanDropToEventLog(merger, act as IHmiEventLog);
			}

			if (!canDrop)
			{
				canDrop = base.CanDropUtahObjectsInRowHeaderCell(grid, columnIdent, rowIdent, args);
			}
			else
			{
				// Same Link signal as in the body cell check, so the later drop is routed to
				// DropTagOrMsgClass.
				args.Effect = DragDropEffects.Link;
			}

			return canDrop;
        }


        /// <summary>
		/// Dropped tags are added to the droped DataLog or
		/// Message classes are added to the droped EventLog -> their archive is set to the droped EventLog
        /// </summary>
		/// <param name="grid">Grid concerned</param>
		/// <param name="area">Dropped objects and description of where they are droped</param>
		/// <param name="args">The drag drop event argument(Contains the dragged objects)</param>
		protected override void DropUtahObjectsInBody(IGrid grid, AreaDescription area, DragEventArgs args)
        {
			// Returns false when the target is not a log or the effect is not Link, and then the
			// default drop behaviour applies.
			if (!DropTagOrMsgClass(area, args))
			{
				base.DropUtahObjectsInBody(grid, area, args);
			}
        }

		/// <summary>
		/// Dropped tags are added to the droped DataLog or
		/// Message classes are added to the droped EventLog -> their archive is set to the droped EventLog
        /// </summary>
		/// <param name="grid">Grid concerned</param>
		/// <param name="area">Dropped objects and description of where they are droped</param>
		/// <param name="args">The drag drop event argument(Contains the dragged objects)</param>
		protected override void DropUtahObjectsInRowHeader(IGrid grid, AreaDescription area, DragEventArgs args)
		{
			if (!DropTagOrMsgClass(area, args))
			{
				base.DropUtahObjectsInRowHeader(grid, area, args);
			}
		}

		/// <summary>
		/// Dropped tags are added to the droped DataLog or
		/// Message classes are added to the droped EventLog -> their archive is set to the droped EventLog
		/// </summary>
		/// <param name="area">Dropped objects and description of where they are droped</param>
		/// <param name="args">The drag drop event argument(Contains the dragged objects)</param>
		private bool DropTagOrMsgClass(AreaDescription area, DragEventArgs args)
		{
			bool dropped = false;
			IHmiObject dropTarget = null;
			// Only a drop on exactly one row has a target; zero or several rows leave dropTarget
			// null and nothing is linked.
			if (area.RowIdentifiers != null && area.RowIdentifiers.Length == 1)
			{
				dropTarget = UtahDependencies.HmiObjectViewData.ConvertToIHmiObject(area.RowIdentifiers[0], context);
			}

			// The Link effect is only set by the CanDrop methods after validation, so this branch
			// runs only for drops they accepted.
			if (args.Effect == DragDropEffects.Link && dropTarget is IHmiDataLog)
			{
				HmiObjectHandle actDataLogHandle = dropTarget.Handle;
				IProjectMerger merger = GetMerger(args.Data);
				// Non-tag roots are skipped silently, and the drop still counts as handled.
				foreach (object obj in merger.GetRootObjects())
				{
					if (obj is HmiObjectHandle)
					{
						HmiObjectHandle handle = (HmiObjectHandle)obj;
						if (handle.HmiType == TypeResolver.Tag)
						{
							IHmiTag tag = handle.GetHmiBaseObject(context) as IHmiTag;
							if (tag != null)
							{
								// Overwrites any previous data log of the tag; the tag is moved,
								// not copied.
								tag.DataLog = actDataLogHandle;
							}
						}
					}
				}

				// Reported as handled even if no tag was changed, which keeps the base drop from
				// also running.
				dropped = true;
			}
			else if (args.Effect == DragDropEffects.Link && dropTarget is IHmiEventLog)
			{
				// The event log's handle is what a message class's Archive property takes.
				HmiObjectHandle actEventLogHandle = dropTarget.Handle;
				IProjectMerger merger = GetMerger(args.Data);
				foreach (object obj in merger.GetRootObjects())
				{
					if (obj is HmiObjectHandle)
					{
						HmiObjectHandle handle = (HmiObjectHandle)obj;
						if (handle.HmiType == TypeResolver.MessageClass)
						{
							IHmiMessageClass msg = handle.GetHmiBaseObject(context) as IHmiMessageClass;
							if (msg != null)
							{
								// Replaces the previous archive of the message class with the
								// target event log.
								msg.Archive = actEventLogHandle;
							}
						}
					}
				}

				dropped = true;
			}

			return dropped;
		}

        /// <summary>
        /// Return true if an independent object can be dropped under a DataLog
        /// </summary>
        /// <param name="merger">The merger linked to the dragged objects</param>
        /// <param name="actDataLog">The highlighted DataLog</param>
        /// <returns>True if the drop can be done</returns>
        private bool CanDropToDataLog(IProjectMerger merger, IHmiDataLog actDataLog)
        {
            bool valid = false;

            // Every root object must pass; the first failing or non-tag object rejects the whole
            // drop.
            IEnumerator aEnumerator = merger.GetRootObjects().GetEnumerator();
            while (aEnumerator.MoveNext())
            {
                // A root that is not a handle, or a null data log, goes to the reset below and
                // rejects the drop.
                if (aEnumerator.Current is HmiObjectHandle && null != actDataLog)
                {
                    HmiObjectHandle handle = (HmiObjectHandle)aEnumerator.Current;
                    if (TypeResolver.Tag == handle.HmiType)
                    {
                        DeviceProxyBase proxy = null;
                        IHmiObject obj = handle.GetHmiBaseObject(context);
                        // Tags from another device never get a proxy, so they stay invalid and
                        // reject the drop.
                        if (null != obj && obj.Device == ((IHmiObject)actDataLog).Device)
                        {
                            proxy = obj.Proxy as DeviceProxyBase;
                        }

                        if (null != proxy)
                        {
                            // The value is checked before read-only, so a read-only property only
                            // matters when the log would be an allowed value.
                            valid = proxy.IsValid("DataLog", ((IHmiObject)actDataLog).Handle);
                            if (valid)
                            {
                                // Check readonly only if value is possible
                                valid = !proxy.IsReadonly("DataLog");
                            }
                        }

                        if (valid)
                        {
                            // A valid tag moves on to the next root object without reaching the
                            // reset below.
                            continue;
                        }
                        break;
                    }
                }
                // Reached for any root object that is not a tag handle, so a mixed selection
                // cannot be linked.
                valid = false;
                break;
            }

            // An empty root set never enters the loop and returns false.
            return valid;
        } // end of CanDropToDataLog

        /// <summary>
        /// Return true if an Message classe can be dropped under an EventLog
        /// </summary>
        /// <param name="merger">The merger linked to the dragged objects</param>
        /// <param name="actEventLog">The highlighted EventLog</param>
        /// <returns>True if the drop can be done</returns>
        private bool CanDropToEventLog(IProjectMerger merger, IHmiEventLog actEventLog)
        {
            bool valid = false;

            // Same all-or-nothing rule as CanDropToDataLog, applied to message classes and their
            // Archive property.
            IEnumerator aEnumerator = merger.GetRootObjects().GetEnumerator();
            while (aEnumerator.MoveNext())
            {
                if (aEnumerator.Current is HmiObjectHandle && null != actEventLog)
                {
                    HmiObjectHandle handle = (HmiObjectHandle)aEnumerator.Current;
                    if (TypeResolver.MessageClass == handle.HmiType)
                    {
                        DeviceProxyBase proxy = null;
                        IHmiObject obj = handle.GetHmiBaseObject(context);
                        // Message classes from another device are rejected.
                        if (null != obj && obj.Device == ((IHmiObject)actEventLog).Device)
                        {
                            proxy = obj.Proxy as DeviceProxyBase;
                        }

                        if (null != proxy)
                        {
                            valid = proxy.IsValid("Archive", ((IHmiObject)actEventLog).Handle);
                            if (valid)
                            {
                                // Check readonly only if value is possible
                                valid = !proxy.IsReadonly("Archive");
                            }
                        }

                        if (valid)
                        {
                            continue;
                        }
                        break;
                    }
                }
                // Any root that is not a message class handle rejects the drop.
                valid = false;
                break;
            }

            // An empty root set returns false.
            return valid;
        } // end of CanDropToEventLog
    }

}
