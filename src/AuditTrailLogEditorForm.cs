namespace Siemens.Welrator.Hmi.Utah.Logging
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Siemens.Welrator.Hmi.Utah.Common.Base;
    using Siemens.Welrator.Hmi.Utah.Common.UI;
    using Siemens.Welrator.Hmi.Utah.Common.UI.Arrange;
    using Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI;
    using Siemens.Welrator.Hmi.Utah.Device;
    using Siemens.Welrator.Hmi.Utah.Framework;
    using Siemens.Welrator.Hmi.Utah.Project;
    using Siemens.Welrator.Hmi.Utah.SystemDiagnosis;

    /// <summary>
    ///    A Windows Form to edit an hmi audit trail log object.
    /// </summary>
    public class AuditTrailLogEditorForm : GridViewBase
    {
        #region private data
        private AuditTrailLogEditorControl auditTrailEditControl;
        #endregion

        /// <summary>
        /// Create a AuditTrailLogEditorForm object.
        /// </summary>
        public AuditTrailLogEditorForm()
        {
            this.showHeadline = false;
        }

        #region Command support
        /// <summary>
        /// Method to trigger a command.
        /// </summary>
        /// <param name="sender"><see cref="Object"/> that triggers this command.</param>
        /// <param name="commandArgs">Arguments of command.</param>
        /// <returns>true if command was handled, otherwise false.</returns>
        public override bool OnCommand(
			object sender,
			CommandArgs commandArgs)
		{
			bool bResult = false;

            // Focus decides routing: the critical space limit list is checked first, then the low
            // space limit list, and only when neither holds focus does the base view handle the
            // command.
            if(auditTrailEditControl.FunctLstViewCriticalSpaceLimit.ContainsFocus)
            {
                bResult =  auditTrailEditControl.FunctLstViewCriticalSpaceLimit.OnCommand(sender, commandArgs);
            }
            else if (auditTrailEditControl.FunctLstViewLowSpaceLimit.ContainsFocus)
            {
                bResult =  auditTrailEditControl.FunctLstViewLowSpaceLimit.OnCommand(sender, commandArgs);
            }
            else
            {
                bResult = base.OnCommand(sender, commandArgs);
            }
			return bResult;
		}
		#endregion // Command support

        #region Localization support
        /// <summary>
        /// Handles the language switch event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="HmiObjectEventArgs"/> instance containing the event data.</param>
        protected override void OnCultureChanged(object sender, HmiObjectEventArgs args)
        {
            base.OnCultureChanged(sender, args);
            // The control is created during component initialization, so a culture change arriving
            // earlier must not reach it.
            if (null != this.auditTrailEditControl)
            {
                this.auditTrailEditControl.UpdateLanguageSpecificText();
            }
        }
        #endregion Localization support

        protected override void OnDeviceTypeChanged(object source, DeviceTypeChangeEventArgs e)
        {
            base.OnDeviceTypeChanged(source, e);
            IHmiObject device = null;
            IHmiObject log = null;
            if (null != this.baseManager)
            {
                // The context may name a folder rather than the log itself, so both the log and
                // its device may stay null here.
                log = BaseHandle.GetHmiObject(this.baseManager.Context);
                device = null != log ? log.Device : null;
            }

            // Only react when the device whose type changed is the one owning the current context
            // object; other devices' changes are ignored.
            if (null != e.DeviceHmiObject && e.DeviceHmiObject.Equals(device))
            {
                // When the context object is not the log itself, the first audit trail log found
                // under its handle is taken instead.
                if (!(log is HmiAuditTrailLog))
                {
                    log = this.managerHost[TypeResolver.AuditTrailLog].GetHmiObjectCollection(null, log.Handle).FirstOrDefault();
                }

                // The type check also rejects a non-log object that survived the lookup above, so
                // only an HmiAuditTrailLog is ever handed to the control.
                if (null != log && log.HmiType == typeof(HmiAuditTrailLog))
                {
                    this.auditTrailEditControl.SelectedObject = log;
                }
            }
        }

        #region Utah implementation
        /// <summary>
        /// Do initialize the user interface components.
        /// </summary>
        protected override void DoInitializeUtahComponent()
        {
            base.DoInitializeUtahComponent();
            // Layout is suspended while the control is configured and added, and resumed without
            // forcing an immediate layout pass.
            this.SuspendLayout();
            this.Size = new Size(200, 200);
            this.AutoScaleBaseSize = new Size(5, 13);
            this.auditTrailEditControl = new AuditTrailLogEditorControl();
            this.auditTrailEditControl.Location = new Point(0, 0);
            this.auditTrailEditControl.Dock = DockStyle.Fill;
            // The control gets the snap-in context before it is added to the form, so it can
            // resolve objects from its first layout on.
            this.auditTrailEditControl.SnapInContext = this.context;
            // Select the AuditTrailLog object if the folder for AuditTrailLog is selected.
            IHmiFolder folder = BaseHandle.GetHmiObject(this.context) as IHmiFolder;
            // Only the audit trail log folder with sub id 5 triggers automatic selection; any
            // other context leaves the control without a selected object.
            if (null != folder && folder.SourceHmiType == TypeResolver.AuditTrailLog && folder.SubId == 5)
            {
                // filter will include the sub folder objects also
                MemberSelector selector = new MemberSelector(new ExcludeFilter(true, false, true), new ParentFilter(folder.Handle), null);
                ArrayList auditTrailLogObjects = DAHelper.LoadObjects(managerHost[TypeResolver.AuditTrailLog], selector) as ArrayList;
                // Exactly one log must be found; with none, or with several, nothing is selected
                // and an error is written to console and log file.
                if (null != auditTrailLogObjects && auditTrailLogObjects.Count == 1)
                {
                    auditTrailEditControl.SelectedObject = auditTrailLogObjects[0];
                }
                else
                {
                    ErrorService.AddMessage(this, OutputChannels.ConsoleAndLogFile, 1, MessageLevels.Error, "More than one HmiAuditTrailLog object is available under folder: " + folder.Id.ToString(), string.Empty, null, string.Empty, null, null);
                }
            }
            this.Controls.Add(this.auditTrailEditControl);
            this.AutoScroll = true;
            this.Name = "AuditTrailLogEditorForm";
            this.ResumeLayout(false);
        }
	    #endregion Utah implementation

        #region		EventHandling
        /// <summary>
        /// UnHook our events to avoid memory leaks.
        /// </summary>
        protected override void UnHookEvents()
        {
            // Mirrors HookEvents: the handler is removed only when a base object exists, as it was
            // added only then.
            if (null != this.baseHmiObject)
            {
                this.baseHmiObject.ObjectModifiedEvent -= new HmiObjectEventHandler(this.ObjectModifiedEventHandler);
            }

            // The child control drops its own subscriptions before the base view releases its
            // events.
            this.auditTrailEditControl.UnhookEvents();

            base.UnHookEvents();
        }

        /// <summary>
        /// Hook events to the methods of this object.
        /// </summary>
        protected override void HookEvents()
        {
            // Base events are hooked first so the base object is in place before this view
            // subscribes to its modifications.
            base.HookEvents();

            if (null != this.baseHmiObject)
            {
                this.baseHmiObject.ObjectModifiedEvent += new HmiObjectEventHandler(this.ObjectModifiedEventHandler);
            }

            this.auditTrailEditControl.HookEvents();
        }
        /// <summary>
        /// Handles the disposing of the editor.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event handler: sent after an object was modified.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event specific data.</param>
        private void ObjectModifiedEventHandler(object sender, HmiObjectEventArgs e)
        {
            ObjectChangedEventArgs changedEventArgs = null;

            // determine if event was send from HmiObject
            try
            {
                changedEventArgs = (ObjectChangedEventArgs)e;
            }
            catch (System.SystemException ex)
            {
                ErrorService.AddMessageToLogFile(this, ex);
                changedEventArgs = new ObjectChangedEventArgs(e.Object, String.Empty, null);
            }

            // prescan check internal objects for tools only
            if (null != this.baseHmiObject && changedEventArgs.PropertyName.Equals("Internal") && this.baseHmiObject.Internal)
            {
                // Disposing from within the handler ends this view; nothing in this form runs
                // after it.
                this.Dispose(true);
            }
        }
        #endregion EventHandling

        private void InitializeComponent()
        {
            this.Size = new System.Drawing.Size(300, 300);
            this.Text = "AuditTrailEditorForm";
        }
    }
}
