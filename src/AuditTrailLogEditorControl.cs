/*
 * Builds an editor panel for an audit trail log object: four check boxes for its boolean settings,
 * type controls for name, path, storage media and space limit, and a tree that switches between
 * two function lists for the critical and low free-space events. The constructor builds the layout
 * and the event tree. Setting SelectedObject then finds the underlying IHmiAuditTrailLog, copies
 * its values into the controls and binds each function list to its event script. HookEvents must
 * come after that, because it subscribes to that object; it turns check box clicks into property
 * transactions and mirrors outside changes back into the boxes. The initializeRunning flag is
 * shared by both directions so that boxes set by code are not written back as edits.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
	using Siemens.Welrator.Hmi.Utah.Common.Base;
    using Siemens.Welrator.Hmi.Utah.Common.Services;
    using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl;
    using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeAdapter;
    using Siemens.Welrator.Hmi.Utah.Common.UI.Controls;
    using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeEditorLibrary;
    using Siemens.Welrator.Hmi.Utah.Dynamics;
    using Siemens.Welrator.Hmi.Utah.Scripting;
    using Siemens.Welrator.Hmi.Utah.SystemDiagnosis;
    using Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator;
 
	/// <summary>
	/// Control for editing an AuditTrailLog property. 
	/// </summary>
	public class AuditTrailLogEditorControl : TemplateUIEditorHost
	{
        private GroupPanel gpName;
        private GroupPanel gpLogActivation;
        private CheckBox ckbEnableAtSysStart;
        private CheckBox ckbDisplayAlarmMessage;
        private GroupPanel gpStorage;
        private GroupPanel gpForcing;
        private CheckBox ckbForcingAllowedSpaceExceeded;
        private CheckBox ckbForcingAllowedBypassSigning;
        private UITypeControl tcPath;
        private UITypeControl tcStorageMedia;
        private UITypeControl tcName;
        private System.ComponentModel.Container components = null;
		/// <summary>
		/// True while code, not the user, sets check box states; every CheckedChanged handler skips
		/// its write while this is set.
		/// </summary>
		private bool initializeRunning = false;
        /// <summary>
        /// Underlying log object resolved from SelectedObject; handlers read and write it directly,
        /// and HookEvents/UnhookEvents attach to it, so it must be set before either is called.
        /// </summary>
        private IHmiAuditTrailLog baseHmiAuditTrailLog = null;
		/// <summary>
		/// Created in InitializeFunctionListControl rather than in InitializeComponent, and docked
		/// to fill gpFunctLstHlp together with the low-limit list; only one of the two is visible
		/// at a time.
		/// </summary>
		private FunctionListView functLstViewCriticalSpaceLimit;
		private FunctionListView functLstViewLowSpaceLimit;
        private global::Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label lblSpaceLimit;
        private global::Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label lblMb;
        private global::Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label lblPath;
        private global::Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label lblStorageLocation;
        private UITypeControl tcSpaceLimit;
        private GroupPanel gpEvents;
        private Panel gpEventsHlp;
        private Panel gpFunctLstHlp;
        /// <summary>
        /// Holds one root with exactly two children, critical limit at index 0 and low limit at
        /// index 1; UpdateLanguageSpecificText and tvEventTree_AfterSelect index into that shape
        /// directly.
        /// </summary>
        private TreeView tvEventTree;
        private Splitter splitter1;
        private Panel gpTree;
        private GroupPanel gpDisplayAlarm;
        /// <summary>
        /// Resolved lazily on the first InitializeControlValues call and reused for every later
        /// selected object.
        /// </summary>
        private IDynamicSnapIn dynSnapin = null;

        /// <summary>
		/// Initializing a new instance of AuditTrailLogEditorControl.
		/// </summary>
		public AuditTrailLogEditorControl()
		{
			// Must run before InitializeFunctionListControl, which adds to gpFunctLstHlp and fills
			// tvEventTree, both created here.
			InitializeComponent();

            // initialize function list control
            this.InitializeFunctionListControl();
            return;
		}

		/// <summary>
		/// Property for getting the Function List View Control for editing Critical Space Limit.
		/// </summary>
		public FunctionListView FunctLstViewCriticalSpaceLimit
		{            
			get
			{
				return functLstViewCriticalSpaceLimit;
			}
		}

        /// <summary>
        /// Property for getting the Function List View Control for editing Low Space Limit.
        /// </summary>
        public FunctionListView FunctLstViewLowSpaceLimit
        {
            get
            {
                return functLstViewLowSpaceLimit;
            }
        }

		/// <summary>
		/// Add event handlers to controls on the user control.
		/// </summary>
		public void HookEvents()
		{
            // Each of the four boxes gets its own handler that writes back one property of the
            // same name.
            ckbForcingAllowedSpaceExceeded.CheckedChanged += new EventHandler(this.ForcingAllowedSpaceExceededChanged);
            ckbForcingAllowedBypassSigning.CheckedChanged += new EventHandler(this.ForcingAllowedBypassSigningChanged);
            ckbEnableAtSysStart.CheckedChanged += new EventHandler(this.EnableAtSysStartChanged);
            ckbDisplayAlarmMessage.CheckedChanged += new EventHandler(this.DisplayAlarmMessageChanged);
            // Subscribes to the object current at this moment; a later change of SelectedObject
            // does not move this subscription.
            baseHmiAuditTrailLog.ObjectChangedEvent += new ObjectChangedEventHandler(AuditTrailObjectChangedEvent);

            // Help is optional: if the snap-in context offers no IHmiHelp, only the event wiring
            // above is done.
            IHmiHelp hmiHelp = this.SnapInContext.GetService(typeof(IHmiHelp)) as IHmiHelp;
            if (hmiHelp != null)
            {
                hmiHelp.RegisterHelp(ckbEnableAtSysStart, "LOGGING_HMIAUDITTRAILLOG_ENABLEATSYSSTART",
                                     new MultiLanguageString("EnableAtSysStart.ToolTipText", typeof(HmiAuditTrailLog)));
                hmiHelp.RegisterHelp(ckbDisplayAlarmMessage, "LOGGING_HMIAUDITTRAILLOG_DISPLAYALARMMESSAGE",
                                     new MultiLanguageString("DisplayAlarmMessage.ToolTipText", typeof(HmiAuditTrailLog)));
                hmiHelp.RegisterHelp(ckbForcingAllowedBypassSigning, "LOGGING_HMIAUDITTRAILLOG_FORCINGALLOWEDBYPASSSIGNING",
                                     new MultiLanguageString("ForcingAllowedBypassSigning.ToolTipText", typeof(HmiAuditTrailLog)));
                hmiHelp.RegisterHelp(ckbForcingAllowedSpaceExceeded, "LOGGING_HMIAUDITTRAILLOG_FORCINGALLOWEDSPACEEXCEEDED",
                                     new MultiLanguageString("ForcingAllowedSpaceExceeded.ToolTipText", typeof(HmiAuditTrailLog)));
                hmiHelp.RegisterHelp(functLstViewCriticalSpaceLimit, "LOGGING_HMIAUDITTRAILLOG_CRITICALSPACELIMIT",
                                     new MultiLanguageString("CriticalSpaceLimit.ToolTipText", typeof(HmiAuditTrailLog)));
                hmiHelp.RegisterHelp(functLstViewLowSpaceLimit, "LOGGING_HMIAUDITTRAILLOG_LOWSPACELIMIT",
                                     new MultiLanguageString("LowSpaceLimit.ToolTipText", typeof(HmiAuditTrailLog)));
            }
            return;
		}

		/// <summary>
		/// Remove event handlers from controls used on the user control.
		/// </summary>
		public void UnhookEvents()
		{
            // Removal works because delegate equality compares target and method, so a freshly
            // built delegate matches the one added in HookEvents.
            ckbForcingAllowedSpaceExceeded.CheckedChanged -= new EventHandler(this.ForcingAllowedSpaceExceededChanged);
            ckbForcingAllowedBypassSigning.CheckedChanged -= new EventHandler(this.ForcingAllowedBypassSigningChanged);
            ckbEnableAtSysStart.CheckedChanged -= new EventHandler(this.EnableAtSysStartChanged);
            ckbDisplayAlarmMessage.CheckedChanged -= new EventHandler(this.DisplayAlarmMessageChanged);
            baseHmiAuditTrailLog.ObjectChangedEvent -= new ObjectChangedEventHandler(AuditTrailObjectChangedEvent);

            // Mirrors the registration in HookEvents control for control, so each registered
            // control is unregistered here.
            IHmiHelp hmiHelp = this.SnapInContext.GetService(typeof(IHmiHelp)) as IHmiHelp;
            if (hmiHelp != null)
            {
                hmiHelp.UnregisterHelp(ckbEnableAtSysStart);
                hmiHelp.UnregisterHelp(ckbDisplayAlarmMessage);
                hmiHelp.UnregisterHelp(ckbForcingAllowedBypassSigning);
                hmiHelp.UnregisterHelp(ckbForcingAllowedSpaceExceeded);
                hmiHelp.UnregisterHelp(functLstViewCriticalSpaceLimit);
                hmiHelp.UnregisterHelp(functLstViewLowSpaceLimit);
            }
			return;
		}

		/// <summary>
		/// Update all language specific texts on the user control.
		/// </summary>
		public void UpdateLanguageSpecificText()
		{
			// Layout is suspended so the many text changes below cause a single relayout at
			// ResumeLayout.
			this.SuspendLayout();

            System.Resources.ResourceManager resourceAuditTrailLogEditorControl = new System.Resources.ResourceManager(typeof(AuditTrailLogEditorControl));
            if (resourceAuditTrailLogEditorControl != null)
            {
                this.gpName.Title = resourceAuditTrailLogEditorControl.GetString("gpName.Title");
                this.gpLogActivation.Title = resourceAuditTrailLogEditorControl.GetString("gpLogActivation.Title");
                this.ckbEnableAtSysStart.Text = resourceAuditTrailLogEditorControl.GetString("ckbEnableAtSysStart.Text");
                this.ckbDisplayAlarmMessage.Text = resourceAuditTrailLogEditorControl.GetString("ckbDisplayAlarmMessage.Text");
                this.gpStorage.Title = resourceAuditTrailLogEditorControl.GetString("gpStorage.Title");
                this.lblStorageLocation.Text = resourceAuditTrailLogEditorControl.GetString("lblStorageLocation.Text");
                this.lblPath.Text = resourceAuditTrailLogEditorControl.GetString("lblPath.Text");
                this.lblSpaceLimit.Text = resourceAuditTrailLogEditorControl.GetString("lblSpaceLimit.Text");
                this.lblMb.Text = resourceAuditTrailLogEditorControl.GetString("lblMb.Text");
                this.gpForcing.Title = resourceAuditTrailLogEditorControl.GetString("gpForcing.Title");
                this.gpDisplayAlarm.Title = resourceAuditTrailLogEditorControl.GetString("gpDisplayAlarm.Title");
                this.ckbForcingAllowedBypassSigning.Text = resourceAuditTrailLogEditorControl.GetString("ckbForcingAllowedBypassSigning.Text");
                this.ckbForcingAllowedSpaceExceeded.Text = resourceAuditTrailLogEditorControl.GetString("ckbForcingAllowedSpaceExceeded.Text");
                this.gpEvents.Title = resourceAuditTrailLogEditorControl.GetString("gpEvents.Title");
            }

            // Node texts come from the form's resources, the same keys
            // InitializeFunctionListControl used to build the nodes, so a language switch replaces
            // them in place.
            resourceAuditTrailLogEditorControl = new System.Resources.ResourceManager(typeof(AuditTrailLogEditorForm));
            if (resourceAuditTrailLogEditorControl != null)
            {
                // Assumes the root-plus-two-children tree built in InitializeFunctionListControl;
                // Nodes.Clear elsewhere would make these indexes throw.
                this.tvEventTree.Nodes[0].Text = resourceAuditTrailLogEditorControl.GetString("NodeEvent.Text");
                this.tvEventTree.Nodes[0].Nodes[0].Text = resourceAuditTrailLogEditorControl.GetString("NodeCriticalLowFreeLimit.Text");
                this.tvEventTree.Nodes[0].Nodes[1].Text = resourceAuditTrailLogEditorControl.GetString("NodeLowFreeLimit.Text");
            }

			System.Resources.ResourceManager resourceFunctionListView = new System.Resources.ResourceManager(typeof(FunctionListView));
			if (resourceFunctionListView != null)
			{
				// Both function lists share the same header string.
				this.functLstViewCriticalSpaceLimit.HeaderText =  resourceFunctionListView.GetString("ControlHeader");
			    this.functLstViewLowSpaceLimit.HeaderText =  resourceFunctionListView.GetString("ControlHeader");
			}			
			
			this.ResumeLayout();
			return;
		}

        /// <summary>
        /// Initialize FunctionList control.
        /// </summary>
        private void InitializeFunctionListControl()
        {
            // Both lists are added to the same panel with Dock Fill, so they overlap exactly;
            // tvEventTree_AfterSelect decides which one shows by toggling Visible.
            this.functLstViewCriticalSpaceLimit = new FunctionListView(false);
            this.functLstViewLowSpaceLimit = new FunctionListView(false);
            this.functLstViewCriticalSpaceLimit.SuspendLayout();
            this.functLstViewLowSpaceLimit.SuspendLayout();
            this.tvEventTree.SuspendLayout();
            this.gpEvents.SuspendLayout();
            this.gpEventsHlp.SuspendLayout();
            this.gpFunctLstHlp.SuspendLayout();
            // 
            // functLstViewCriticalSpaceLimit
            // 
            this.functLstViewCriticalSpaceLimit.Location = new System.Drawing.Point(0, 0);
            this.functLstViewCriticalSpaceLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            
            this.gpFunctLstHlp.Controls.Add(this.functLstViewCriticalSpaceLimit);

            // 
            // functLstViewLowSpaceLimit
            //
            this.functLstViewLowSpaceLimit.Location = new System.Drawing.Point(0, 0);
            this.functLstViewLowSpaceLimit.Dock = System.Windows.Forms.DockStyle.Fill;
            
            this.gpFunctLstHlp.Controls.Add(this.functLstViewLowSpaceLimit);

            // 
            // tvEventTree
            // 
            this.tvEventTree.Nodes.Clear();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AuditTrailLogEditorForm));
            TreeNode theNode = null;
            if (resources != null)
            {
                ImageList eventImageList = new ImageList();
                eventImageList.ColorDepth = ColorDepth.Depth8Bit;
                eventImageList.ImageSize = new System.Drawing.Size(16, 16);
                eventImageList.TransparentColor = Color.Transparent;
                // Image indexes follow insertion order: 0 closed folder, 1 opened folder, 2
                // properties, 3 arrow.
                eventImageList.Images.Add(resources.GetObject("FolderClosed") as Icon);
                eventImageList.Images.Add(resources.GetObject("FolderOpened") as Icon);
                eventImageList.Images.Add(resources.GetObject("Properties") as Icon);
                eventImageList.Images.Add(resources.GetObject("Arrow") as Icon);
                this.tvEventTree.ImageList = eventImageList;
                this.tvEventTree.ShowLines = false;
                this.tvEventTree.ShowPlusMinus = false;
                this.tvEventTree.ShowRootLines = false;
                // Root uses image 0 normally and 1 when selected; each child below uses 2 normally
                // and 3 when selected.
                this.tvEventTree.Nodes.Add(new TreeNode(resources.GetString("NodeEvent.Text"), 0, 1));
                // The critical-limit node is kept so it can be selected once layout resumes.
                theNode = new TreeNode(resources.GetString("NodeCriticalLowFreeLimit.Text"), 2, 3);
                this.tvEventTree.Nodes[0].Nodes.Add(theNode);
                this.tvEventTree.Nodes[0].Nodes.Add(new TreeNode(resources.GetString("NodeLowFreeLimit.Text"), 2, 3));               
            }
            else 
            {
                this.tvEventTree.ShowLines = true;
                this.tvEventTree.ShowPlusMinus = true;
                this.tvEventTree.ShowRootLines = true;
                this.tvEventTree.Nodes.Add(new TreeNode("Events"));
                theNode = new TreeNode("Critical Low-Free Storage Space Limit");
                this.tvEventTree.Nodes[0].Nodes.Add(theNode);
                this.tvEventTree.Nodes[0].Nodes.Add(new TreeNode("Low-Free Storage Space Limit"));
            }
            this.functLstViewCriticalSpaceLimit.ResumeLayout();
            this.functLstViewLowSpaceLimit.ResumeLayout(); 
            this.tvEventTree.ResumeLayout();
            this.gpEvents.ResumeLayout();   
            this.gpEventsHlp.ResumeLayout();
            this.gpFunctLstHlp.ResumeLayout();
            // Selecting the critical node raises AfterSelect, which shows the critical list and
            // hides the low list, so the panel starts in a consistent state.
            this.tvEventTree.SelectedNode = theNode;
            return;
        }

		/// <summary>
		/// This function is called when the content of the ckbForcingAllowedSpaceExceeded has changed.
		/// </summary>
        private void ForcingAllowedSpaceExceededChanged(object sender, EventArgs args)
		{
            // test if the control is initialized
			if (!initializeRunning &&
                (ckbForcingAllowedSpaceExceeded.Checked != baseHmiAuditTrailLog.ForcingAllowedSpaceExceeded))
			{
                // create new UITypeAdapter for the specified control name
                UITypeAdapter uiTypeAdapter = new UITypeAdapter(ckbForcingAllowedSpaceExceeded, this.SnapInContext,
                                                                this.SelectedObject, "ForcingAllowedSpaceExceeded");
                // The property write is wrapped between opening and finishing an edit transaction
                // through the adapter bound to this box and property name.
                uiTypeAdapter.CreateEditPropertyTransaction(true, true);
                // Only reached when the box and the object disagree, so a box set to the value it
                // already mirrors opens no transaction.
                baseHmiAuditTrailLog.ForcingAllowedSpaceExceeded = ckbForcingAllowedSpaceExceeded.Checked;
                uiTypeAdapter.FinishUtahTransaction(true);
			}
			return;
		}

		/// <summary>
		/// This function is called when the content of the ckbForcingAllowedBypassSigning has changed.
		/// </summary>
        private void ForcingAllowedBypassSigningChanged(object sender, EventArgs args)
		{
            // test if the control is initialized
			if (!initializeRunning &&
                (ckbForcingAllowedBypassSigning.Checked != baseHmiAuditTrailLog.ForcingAllowedBypassSigning))
			{
                // create new UITypeAdapter for the specified control name
                UITypeAdapter uiTypeAdapter = new UITypeAdapter(ckbForcingAllowedBypassSigning, this.SnapInContext, 
                                                                this.SelectedObject, "ForcingAllowedBypassSigning");
                // Same pattern as ForcingAllowedSpaceExceededChanged: open a transaction, write
                // the property, finish it.
                uiTypeAdapter.CreateEditPropertyTransaction(true, true);
                baseHmiAuditTrailLog.ForcingAllowedBypassSigning = ckbForcingAllowedBypassSigning.Checked;
                uiTypeAdapter.FinishUtahTransaction(true);
			}
			return;
		}

        /// <summary>
        /// This function is called when the content of the ckbEnableAtSysStart has changed.
        /// </summary>
        private void EnableAtSysStartChanged(object sender, EventArgs args)
        {
            // test if the control is initialized
            if (!initializeRunning &&
                (ckbEnableAtSysStart.Checked != baseHmiAuditTrailLog.EnableAtSysStart))
            {
                // create new UITypeAdapter for the specified control name
                UITypeAdapter uiTypeAdapter = new UITypeAdapter(ckbEnableAtSysStart, this.SnapInContext,
                                                                this.SelectedObject, "EnableAtSysStart");
                // Same transaction wrapping as the forcing handlers, here for EnableAtSysStart.
                uiTypeAdapter.CreateEditPropertyTransaction(true, true);
                baseHmiAuditTrailLog.EnableAtSysStart = ckbEnableAtSysStart.Checked;
                uiTypeAdapter.FinishUtahTransaction(true);
            }
            return;
        }

        /// <summary>
        /// Writes DisplayAlarmMessage back to the log object inside an edit transaction when the
        /// user toggles the box and the value really differs.
        /// </summary>
        private void DisplayAlarmMessageChanged(object sender, EventArgs args)
        {
            // test if the control is initialized
            if (!initializeRunning &&
                (ckbDisplayAlarmMessage.Checked != baseHmiAuditTrailLog.DisplayAlarmMessage))
            {
                // create new UITypeAdapter for the specified control name
                UITypeAdapter uiTypeAdapter = new UITypeAdapter(ckbDisplayAlarmMessage, this.SnapInContext,
                                                                this.SelectedObject, "DisplayAlarmMessage");
                uiTypeAdapter.CreateEditPropertyTransaction(true, true);
                baseHmiAuditTrailLog.DisplayAlarmMessage = ckbDisplayAlarmMessage.Checked;
                uiTypeAdapter.FinishUtahTransaction(true);
            }
            return;
        }

		/// <summary>
		/// Mirrors property changes made elsewhere into the matching check box; the flag stops the
		/// CheckedChanged that this raises from starting a second transaction.
		/// </summary>
		private void AuditTrailObjectChangedEvent(object sender, ObjectChangedEventArgs e)
		{
			initializeRunning = true;
            // Only the four boolean properties are mirrored; any other property name leaves the
            // boxes untouched, though the flag is still set and cleared.
            if (e.PropertyName.Equals("ForcingAllowedSpaceExceeded"))
            {
                ckbForcingAllowedSpaceExceeded.Checked = ((IHmiAuditTrailLog)sender).ForcingAllowedSpaceExceeded;
            }
            else if (e.PropertyName.Equals("ForcingAllowedBypassSigning"))
            {
                ckbForcingAllowedBypassSigning.Checked = ((IHmiAuditTrailLog)sender).ForcingAllowedBypassSigning;
            }
            else if (e.PropertyName.Equals("EnableAtSysStart"))
            {
                ckbEnableAtSysStart.Checked = ((IHmiAuditTrailLog)sender).EnableAtSysStart;
            }
            else if (e.PropertyName.Equals("DisplayAlarmMessage"))
            {
                ckbDisplayAlarmMessage.Checked = ((IHmiAuditTrailLog)sender).DisplayAlarmMessage;
            }
			// Cleared after the branch so that later user clicks are written again.
			initializeRunning = false;
            return;
		}

        /// <summary>
        /// Shows the function list that belongs to the selected event node and hides the other.
        /// </summary>
        private void tvEventTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // The root has no list of its own; selecting it redirects to the first child, which
            // raises AfterSelect again for that child, so this pass returns early.
            if (e.Node == this.tvEventTree.Nodes[0])
            {
                this.tvEventTree.SelectedNode = this.tvEventTree.Nodes[0].Nodes[0];
                return;
            }

            if (e.Node == this.tvEventTree.Nodes[0].Nodes[0])
            {
                this.functLstViewCriticalSpaceLimit.Visible = true;
                this.functLstViewLowSpaceLimit.Visible = false;
            }
            else if (e.Node == this.tvEventTree.Nodes[0].Nodes[1])
            {
                this.functLstViewCriticalSpaceLimit.Visible = false;
                this.functLstViewLowSpaceLimit.Visible = true;
            }
            return;
        }

		/// <summary>
		/// Initialize the control values with the current values.
		/// </summary>
		private void InitializeControlValues()
		{
       		// Set first so that the four Checked assignments below don't open transactions through
       		// the CheckedChanged handlers.
       		initializeRunning = true;

            ckbEnableAtSysStart.Checked = baseHmiAuditTrailLog.EnableAtSysStart;            
            ckbDisplayAlarmMessage.Checked = baseHmiAuditTrailLog.DisplayAlarmMessage;          
            ckbForcingAllowedBypassSigning.Checked = baseHmiAuditTrailLog.ForcingAllowedBypassSigning;
            ckbForcingAllowedSpaceExceeded.Checked = baseHmiAuditTrailLog.ForcingAllowedSpaceExceeded;

            // The type controls hold no value here; RefreshContent has each reload what it shows
            // for the newly selected object.
            tcSpaceLimit.RefreshContent();
            tcName.RefreshContent();
            tcPath.RefreshContent();
            tcStorageMedia.RefreshContent();

            // set service provider
			functLstViewCriticalSpaceLimit.SnapInContext = this.SnapInContext;
            functLstViewLowSpaceLimit.SnapInContext = this.SnapInContext;
			// initialize dynSnapin
			if (dynSnapin == null)
			{
				// Looked up only once; the host is indexed by the dynamic resolver key to get the
				// snap-in that manages dynamic objects.
				ISnapInHost snapInHost = this.SnapInContext.GetService(typeof(ISnapInHost)) as ISnapInHost;
				dynSnapin = (IDynamicSnapIn)snapInHost[TypeResolver.Dynamic];
			}

            // initialize function lists
            ArrayList dynNames = new ArrayList();
		    dynNames.Add("CriticalLowFreeSpaceLimit");
			// Asks for event-script dynamics named CriticalLowFreeSpaceLimit on the selected
			// object; the trailing true is passed through unchanged.
			ArrayList dynObjects = dynSnapin.GetDynamicObjects(this.SelectedObject, new object[] {this.SelectedObject},
                                                               "EventScript", dynNames, true);
			EventScript objDyn = null;
			// Binding happens only when exactly one object comes back; on zero or several matches
			// the list keeps whatever it held before.
			if (dynObjects.Count == 1)
			{
				objDyn = (EventScript)((IDynamicObject)(dynObjects[0])).AnimationViewElement;
				// A single result with another name is not bound; it is reported to the system log
				// instead.
				if (objDyn.DynamicName.Equals("CriticalLowFreeSpaceLimit"))
				{ 
					// Marks the dynamic as active before the list is bound to it and to its
					// function list.
					objDyn.DynamicStateAsBool = true;
					functLstViewCriticalSpaceLimit.SelectedObject = objDyn;
					functLstViewCriticalSpaceLimit.FunctionList = objDyn.FunctionList.GetHmiBaseObject(this.SnapInContext) as IFunctionList;
                }
				else
				{
					ErrorService.AddMessage(this, OutputChannels.SystemLog,
                                            0, MessageLevels.Error, "Can't create CriticalLowFreeSpaceLimit dynamic object", "", null,
                                            "DYN_TOOLTIP_EXACT_COLOR", null, null, null);
				}
			}
            // A fresh name list is used so the second query asks only for LowFreeSpaceLimit, not
            // both names.
            dynNames = new ArrayList();
            dynNames.Add("LowFreeSpaceLimit");
            dynObjects = dynSnapin.GetDynamicObjects(this.SelectedObject, new object[] { this.SelectedObject },
                                                     "EventScript", dynNames, true);
            objDyn = null;
            // Same single-match rule as for the critical limit: bind on one match with the
            // expected name, log on a wrong name, ignore any other count.
            if (dynObjects.Count == 1)
            {
                objDyn = (EventScript)((IDynamicObject)(dynObjects[0])).AnimationViewElement;
                if (objDyn.DynamicName.Equals("LowFreeSpaceLimit"))
                {
                    objDyn.DynamicStateAsBool = true;
                    functLstViewLowSpaceLimit.SelectedObject = objDyn;
                    functLstViewLowSpaceLimit.FunctionList = objDyn.FunctionList.GetHmiBaseObject(this.SnapInContext) as IFunctionList;
                }
                else
                {
                    ErrorService.AddMessage(this, OutputChannels.SystemLog,
                                            0, MessageLevels.Error, "Can't create LowFreeSpaceLimit dynamic object", "", null,
                                            "DYN_TOOLTIP_EXACT_COLOR", null, null, null);
                }
            }

            // Cleared only after both lists are bound, so every control update above counts as an
            // update from code.
            this.initializeRunning = false;
            return;
		}

		/// <summary>
		/// Property for getting or setting the current AuditTrailLog object.
		/// </summary>
		[Browsable(false)]
		public override object SelectedObject
		{
			// Returns the field kept by the base class, which the setter fills through
			// base.SelectedObject.
			get
			{
			    return this.selectedObject;
			}
			set
			{
				// The base setter runs first so SelectedObject, read on the next line, already
				// returns the new value.
				base.SelectedObject = value;
                // The value must implement IHmiObject; if its base object is not an
                // IHmiAuditTrailLog the field becomes null.
                this.baseHmiAuditTrailLog = ((IHmiObject)(SelectedObject)).BaseHmiObject as IHmiAuditTrailLog;
				// Update control content
				this.InitializeControlValues();
			}
		}

        /// <summary>
        /// Only the events group is resized; the other groups keep their designer layout.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // calculate content width and height
            base.OnResize(e);
            // Width gets a floor: a control 700 wide keeps the events group at 734, while one 800
            // wide gives 800 - 16 = 784.
            this.gpEvents.Width = (this.Width <= 754) ? 734 : this.Width-16;
            // Height has a floor too: at 400 the group stays 232 high; at 500 with the group at Y
            // = 200 it becomes 500 - 200 - 8 = 292.
            this.gpEvents.Height = (this.Height <= 465) ? 232 : this.Height-this.gpEvents.Location.Y-8;
            return;
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is released only on explicit disposal and only if one was created; the
			// base class then disposes the child controls.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditTrailLogEditorControl));
            this.ckbEnableAtSysStart = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.CheckBox();
            this.ckbDisplayAlarmMessage = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.CheckBox();
            this.gpName = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.tcName = new Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl.UITypeControl();
            this.gpLogActivation = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.gpStorage = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.tcSpaceLimit = new Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl.UITypeControl();
            this.lblSpaceLimit = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label();
            this.lblMb = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label();
            this.lblPath = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label();
            this.tcStorageMedia = new Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl.UITypeControl();
            this.tcPath = new Siemens.Welrator.Hmi.Utah.Common.UI.UITypeControl.UITypeControl();
            this.lblStorageLocation = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Label();
            this.gpForcing = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.ckbForcingAllowedBypassSigning = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.CheckBox();
            this.ckbForcingAllowedSpaceExceeded = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.CheckBox();
            this.gpEvents = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.gpEventsHlp = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Panel();
            this.gpFunctLstHlp = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Panel();
            this.splitter1 = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Splitter();
            this.gpTree = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Panel();
            this.tvEventTree = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.TreeView();
            this.gpDisplayAlarm = new Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel();
            this.gpName.SuspendLayout();
            this.gpLogActivation.SuspendLayout();
            this.gpStorage.SuspendLayout();
            this.gpForcing.SuspendLayout();
            this.gpEvents.SuspendLayout();
            this.gpEventsHlp.SuspendLayout();
            this.gpTree.SuspendLayout();
            this.gpDisplayAlarm.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckbEnableAtSysStart
            // 
            resources.ApplyResources(this.ckbEnableAtSysStart, "ckbEnableAtSysStart");
            this.ckbEnableAtSysStart.Name = "ckbEnableAtSysStart";
            this.ckbEnableAtSysStart.Tag = "EnableAtSysStart";
            // 
            // ckbDisplayAlarmMessage
            // 
            resources.ApplyResources(this.ckbDisplayAlarmMessage, "ckbDisplayAlarmMessage");
            this.ckbDisplayAlarmMessage.Name = "ckbDisplayAlarmMessage";
            this.ckbDisplayAlarmMessage.Tag = "DisplayAlarmMessage";
            // 
            // gpName
            // 
            resources.ApplyResources(this.gpName, "gpName");
            this.gpName.AutoHeight = false;
            this.gpName.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpName.Controls.Add(this.tcName);
            this.gpName.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            this.gpName.Name = "gpName";
            this.gpName.TabStop = true;
            this.gpName.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpName.TitleVisible = true;
            // 
            // tcName
            // 
            resources.ApplyResources(this.tcName, "tcName");
            this.tcName.BackColor = System.Drawing.SystemColors.Control;
            this.tcName.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.tcName.Name = "tcName";
            this.tcName.Tag = "Name";
            // 
            // gpLogActivation
            // 
            resources.ApplyResources(this.gpLogActivation, "gpLogActivation");
            this.gpLogActivation.AutoHeight = false;
            this.gpLogActivation.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpLogActivation.Controls.Add(this.ckbEnableAtSysStart);
            this.gpLogActivation.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            this.gpLogActivation.Name = "gpLogActivation";
            this.gpLogActivation.TabStop = true;
            this.gpLogActivation.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpLogActivation.TitleVisible = true;
            // 
            // gpStorage
            // 
            resources.ApplyResources(this.gpStorage, "gpStorage");
            this.gpStorage.AutoHeight = false;
            this.gpStorage.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpStorage.Controls.Add(this.tcSpaceLimit);
            this.gpStorage.Controls.Add(this.lblSpaceLimit);
            this.gpStorage.Controls.Add(this.lblMb);
            this.gpStorage.Controls.Add(this.lblPath);
            this.gpStorage.Controls.Add(this.tcStorageMedia);
            this.gpStorage.Controls.Add(this.tcPath);
            this.gpStorage.Controls.Add(this.lblStorageLocation);
            this.gpStorage.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            this.gpStorage.Name = "gpStorage";
            this.gpStorage.TabStop = true;
            this.gpStorage.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpStorage.TitleVisible = true;
            // 
            // tcSpaceLimit
            // 
            this.tcSpaceLimit.AutoHeight = true;
            this.tcSpaceLimit.BackColor = System.Drawing.SystemColors.Control;
            this.tcSpaceLimit.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.tcSpaceLimit, "tcSpaceLimit");
            this.tcSpaceLimit.Name = "tcSpaceLimit";
            this.tcSpaceLimit.Tag = "LowFreeStorageSpace";
            // 
            // lblSpaceLimit
            // 
            resources.ApplyResources(this.lblSpaceLimit, "lblSpaceLimit");
            this.lblSpaceLimit.Image = null;
            this.lblSpaceLimit.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSpaceLimit.ImageIndex = 0;
            this.lblSpaceLimit.Name = "lblSpaceLimit";
            this.lblSpaceLimit.TabStop = false;
            this.lblSpaceLimit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMb
            // 
            resources.ApplyResources(this.lblMb, "lblMb");
            this.lblMb.Image = null;
            this.lblMb.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMb.ImageIndex = 0;
            this.lblMb.Name = "lblMb";
            this.lblMb.TabStop = false;
            this.lblMb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.Image = null;
            this.lblPath.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPath.ImageIndex = 0;
            this.lblPath.Name = "lblPath";
            this.lblPath.TabStop = false;
            this.lblPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tcStorageMedia
            // 
            resources.ApplyResources(this.tcStorageMedia, "tcStorageMedia");
            this.tcStorageMedia.BackColor = System.Drawing.SystemColors.Control; 
            this.tcStorageMedia.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.tcStorageMedia.Name = "tcStorageMedia";
            this.tcStorageMedia.Tag = "StorageMedia";
            // 
            // tcPath
            // 
            resources.ApplyResources(this.tcPath, "tcPath");
            this.tcPath.BackColor = System.Drawing.SystemColors.Control;
            this.tcPath.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.tcPath.Name = "tcPath";
            this.tcPath.Tag = "Path";
            // 
            // lblStorageLocation
            // 
            resources.ApplyResources(this.lblStorageLocation, "lblStorageLocation");
            this.lblStorageLocation.Image = null;
            this.lblStorageLocation.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblStorageLocation.ImageIndex = 0;
            this.lblStorageLocation.Name = "lblStorageLocation";
            this.lblStorageLocation.TabStop = false;
            this.lblStorageLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gpForcing
            // 
            resources.ApplyResources(this.gpForcing, "gpForcing");
            this.gpForcing.AutoHeight = false;
            this.gpForcing.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpForcing.Controls.Add(this.ckbForcingAllowedBypassSigning);
            this.gpForcing.Controls.Add(this.ckbForcingAllowedSpaceExceeded);
            this.gpForcing.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            this.gpForcing.Name = "gpForcing";
            this.gpForcing.TabStop = true;
            this.gpForcing.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpForcing.TitleVisible = true;
            // 
            // ckbForcingAllowedBypassSigning
            // 
            resources.ApplyResources(this.ckbForcingAllowedBypassSigning, "ckbForcingAllowedBypassSigning");
            this.ckbForcingAllowedBypassSigning.Name = "ckbForcingAllowedBypassSigning";
            this.ckbForcingAllowedBypassSigning.Tag = "ForcingAllowedBypassSigning";
            // 
            // ckbForcingAllowedSpaceExceeded
            // 
            resources.ApplyResources(this.ckbForcingAllowedSpaceExceeded, "ckbForcingAllowedSpaceExceeded");
            this.ckbForcingAllowedSpaceExceeded.Name = "ckbForcingAllowedSpaceExceeded";
            this.ckbForcingAllowedSpaceExceeded.Tag = "ForcingAllowedSpaceExceeded";
            // 
            // gpEvents
            // 
            this.gpEvents.AutoHeight = false;
            this.gpEvents.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpEvents.Controls.Add(this.gpEventsHlp);
            this.gpEvents.DecorationStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorStyle.LineAll;
            this.gpEvents.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            resources.ApplyResources(this.gpEvents, "gpEvents");
            this.gpEvents.Name = "gpEvents";
            this.gpEvents.TabStop = true;
            this.gpEvents.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpEvents.TitleVisible = true;
            // 
            // gpEventsHlp
            // 
            this.gpEventsHlp.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpEventsHlp.Controls.Add(this.gpFunctLstHlp);
            this.gpEventsHlp.Controls.Add(this.splitter1);
            this.gpEventsHlp.Controls.Add(this.gpTree);
            this.gpEventsHlp.DecorationStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorStyle.LineAll;
            resources.ApplyResources(this.gpEventsHlp, "gpEventsHlp");
            this.gpEventsHlp.Name = "gpEventsHlp";
            // 
            // gpFunctLstHlp
            // 
            this.gpFunctLstHlp.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpFunctLstHlp.DecorationStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorStyle.LineNone;
            this.gpFunctLstHlp.DecorationType = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorType.LineEdge;
            resources.ApplyResources(this.gpFunctLstHlp, "gpFunctLstHlp");
            this.gpFunctLstHlp.Name = "gpFunctLstHlp";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // gpTree
            // 
            this.gpTree.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpTree.Controls.Add(this.tvEventTree);
            this.gpTree.DecorationStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorStyle.LineNone;
            this.gpTree.DecorationType = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorType.LineEdge;
            resources.ApplyResources(this.gpTree, "gpTree");
            this.gpTree.Name = "gpTree";
            // 
            // tvEventTree
            // 
            this.tvEventTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvEventTree.DecorationStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorStyle.LineNone;
            this.tvEventTree.DecorationType = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.Decorator.DecoratorType.LineOuterEdge;
            resources.ApplyResources(this.tvEventTree, "tvEventTree");
            this.tvEventTree.ItemHeight = 16;
            this.tvEventTree.Name = "tvEventTree";
            this.tvEventTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvEventTree_AfterSelect);
            // 
            // gpDisplayAlarm
            // 
            resources.ApplyResources(this.gpDisplayAlarm, "gpDisplayAlarm");
            this.gpDisplayAlarm.AutoHeight = false;
            this.gpDisplayAlarm.BorderStyleFlat = System.Windows.Forms.BorderStyle.None;
            this.gpDisplayAlarm.Controls.Add(this.ckbDisplayAlarmMessage);
            this.gpDisplayAlarm.DrawStyle = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Style.EmbossedText;
            this.gpDisplayAlarm.Name = "gpDisplayAlarm";
            this.gpDisplayAlarm.TabStop = true;
            this.gpDisplayAlarm.TitleAlignment = Siemens.Welrator.Hmi.Utah.Common.UI.Controls.GroupPanel.Alignment.Bottom_Left;
            this.gpDisplayAlarm.TitleVisible = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gpDisplayAlarm);
            this.Controls.Add(this.gpEvents);
            this.Controls.Add(this.gpForcing);
            this.Controls.Add(this.gpName);
            this.Controls.Add(this.gpLogActivation);
            this.Controls.Add(this.gpStorage);
            this.Name = "AuditTrailLogEditorControl";
            this.gpName.ResumeLayout(false);
            this.gpLogActivation.ResumeLayout(false);
            this.gpStorage.ResumeLayout(false);
            this.gpStorage.PerformLayout();
            this.gpForcing.ResumeLayout(false);
            this.gpEvents.ResumeLayout(false);
            this.gpEventsHlp.ResumeLayout(false);
            this.gpTree.ResumeLayout(false);
            this.gpDisplayAlarm.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
	}
}
