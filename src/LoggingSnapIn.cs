using System;
using System.Collections;
using System.ComponentModel.Design;

using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Common.UI;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.DataBinding;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.UtahGridAdapter;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Framework.Resources;
using Siemens.Welrator.Hmi.Utah.Project;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl.Plugins.UtahDependencies;
using Siemens.Welrator.Hmi.Utah.Common.UI.GridControl;
using Siemens.Welrator.Hmi.Utah.UIClasses.Grid;
using Siemens.Welrator.Hmi.Utah.Message;
using Siemens.Welrator.Hmi.Utah.Framework;
using Siemens.Welrator.Hmi.Utah.SystemDiagnosis;
using Siemens.Welrator.Hmi.Utah.Common.UtahHelpContextHelper;
using Siemens.Welrator.Hmi.Utah.Tag;
using Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI;

namespace Siemens.Welrator.Hmi.Utah.Logging
{
	/// <summary>
	/// SnapIn representing a SnapIn for logging
	/// </summary>
	[UtahSnapIn]
	[UtahLocal]
    public class LoggingSnapIn : SnapInBaseUI
	{
        /// <summary>
        /// Instance of the focSrvice
        /// </summary>
        private IGlobalFocusService focService;

        /// <summary>
        /// Constructor
        /// </summary>
        public LoggingSnapIn()
            : base(new ViewDescriptor[]{new ViewDescriptor(TypeResolver.DataLog, typeof(DataLogEditorForm), ViewOpenMode.DockedWindow | ViewOpenMode.FloatingWindow), 
															new ViewDescriptor(TypeResolver.EventLog, typeof(EventLogEditorForm), ViewOpenMode.DockedWindow | ViewOpenMode.FloatingWindow),
															new ViewDescriptor(TypeResolver.AuditTrailLog, typeof(AuditTrailLogEditorForm), ViewOpenMode.DockedWindow | ViewOpenMode.FloatingWindow)}, 600)
		{
		}

        /// <summary>
        /// This method hooks the events
        /// </summary>
        protected override void DoHookEvents()
        {
            // Without a context the focus service stays null, and the find-tags item is then
            // always hidden.
            if (Context != null)
            {
                focService = Context.GetService(typeof(IGlobalFocusService)) as IGlobalFocusService;
            }
            else
            {
                ErrorService.AddMessage(this, OutputChannels.Trace, 0, MessageLevels.Warning, "Context equals null");
            }
        }

        /// <summary>
        /// This component checks if the command coming from the UI component
        /// can be executed.
        /// </summary>
        /// <param name="sender">Object which send the event</param>
        /// <param name="commandArgs">The arguments of the event</param>
        /// <returns>true if the command has been activated</returns>
        protected override bool DoCommand(object sender, CommandArgs commandArgs)
        {
            bool activated = false;
			switch (commandArgs.CommandID)
			{
				// The user can click on a menu item or a context menu item
				case "FindTags.UpdateCommandUI":
					// When there is no resource manager the item is not updated, but the command
					// still counts as handled.
					if (ResourceManager != null)
					{
						OnFindTagsUpdateUI(ResourceManager.GetResource("FindTags", null) as IMenuItemResource);
					}
					activated = true;
					break;
				case "FindTags":
					{
						// Find-tags is forwarded to whichever component the host has registered
						// for tags; if none is found, the base class gets the command.
						ISnapInHost mySnapInHost = Context.GetService(typeof(ISnapInHost)) as ISnapInHost;
						if (mySnapInHost != null)
						{
							ICommandTarget tagSnapIn = mySnapInHost[TypeResolver.Tag] as ICommandTarget;
							if (tagSnapIn != null)
							{
								activated = tagSnapIn.OnCommand(sender, commandArgs);
							}
						}
					}
					break;

			}
			
			// Commands this snap-in does not know, or could not forward, fall back to the base
			// implementation.
			if (activated == false)
			{
				activated = base.DoCommand(sender, commandArgs);
			}
			return activated;
        }

		protected override bool IsFolderCompatible(Type hmiType, IHmiFolder folderToCheck)
		{
			// A data log folder with SubId 1 never accepts objects; other data log folders use the
			// type check.
			if (folderToCheck.SourceHmiType == TypeResolver.DataLog)
			{
				if (1 == folderToCheck.SubId)
				{
					return false;
				}
				else
				{
					return hmiType.IsAssignableFrom(folderToCheck.SourceHmiType);
				}
			}
			else
			{
				return hmiType.IsAssignableFrom(folderToCheck.SourceHmiType);
			}
		}


        /// <summary>
        /// Returns an icon for the requested icon type
        /// </summary>
        /// <param name="requestedIcon">Icon type requested</param>
        /// <param name="hmiType">HMI type</param>
        /// <returns>Icon for the requested icon type</returns>
        public override System.Drawing.Icon GetIcon(IconTypes requestedIcon, Type hmiType)
        {
			System.Drawing.Icon icon = null;
			switch (requestedIcon)
			{
				case IconTypes.FolderClosed:
					if (hmiType == TypeResolver.EventLog)
					{
						icon = GetSnapInResource("EventLogFolderClosedIcon") as System.Drawing.Icon;
					}
					else if (hmiType == TypeResolver.DataLog)
					{
						icon = GetSnapInResource("DataLogFolderClosedIcon") as System.Drawing.Icon;
					}
					else
					{
						icon = GetSnapInResource("HistoricalDataFolderClosedIcon") as System.Drawing.Icon;
					}
					break;
				case IconTypes.FolderOpened:
					if (hmiType == TypeResolver.EventLog)
					{
						icon = GetSnapInResource("EventLogFolderOpenedIcon") as System.Drawing.Icon;
					}
					else if (hmiType == TypeResolver.DataLog)
					{
						icon = GetSnapInResource("DataLogFolderOpenedIcon") as System.Drawing.Icon;
					}
					else
					{
						icon = GetSnapInResource("HistoricalDataFolderOpenedIcon") as System.Drawing.Icon;
					}
					break;
				case IconTypes.Instance:
					if (hmiType == TypeResolver.EventLog)
					{
						icon = GetSnapInResource("EventLogInstanceIcon") as System.Drawing.Icon;
					}
					else if (hmiType == TypeResolver.DataLog)
					{
						icon = GetSnapInResource("DataLogInstanceIcon") as System.Drawing.Icon;
					}
					else
					{
						icon = GetSnapInResource("HistoricalDataInstanceIcon") as System.Drawing.Icon;
					}
					break;
			}

			if (icon == null)
			{
				icon = base.GetIcon(requestedIcon, hmiType);
			}
			return icon;
        } // end of GetIcon

        /// <summary>
        /// Returns an icon for the requested icon type
        /// </summary>
        /// <param name="requestedIcon">Icon type requested</param>
        /// <param name="requestedHmiObject">The HmiObject itself</param>
        /// <returns>HmiObject's icon for the requested icon type</returns>
        public override System.Drawing.Icon GetIcon(IconTypes requestedIcon, IHmiObject requestedHmiObject)
        {
			System.Drawing.Icon icon;
			switch (requestedIcon)
			{
				case IconTypes.FolderOpened:
				case IconTypes.FolderClosed:
					// Assumes folder icons are only requested for folders; any other object would
					// make folder null here.
					IHmiFolder folder = requestedHmiObject as IHmiFolder;
					// Both open and closed states get the opened icon; the pairs SubId 1 with data
					// log and SubId 2 with event log pick a log-specific icon.
					if (1 == folder.SubId && folder.SourceHmiType == TypeResolver.DataLog)
					{
						icon = GetSnapInResource("DataLogFolderOpenedIcon") as System.Drawing.Icon;
					}
					else if (2 == folder.SubId && folder.SourceHmiType == TypeResolver.EventLog)
					{
						icon = GetSnapInResource("EventLogFolderOpenedIcon") as System.Drawing.Icon;
					}
					else
					{
						icon = GetSnapInResource("HistoricalDataFolderOpenedIcon") as System.Drawing.Icon;
					}

					break;
				case IconTypes.Instance:
					if (requestedHmiObject.HmiType == TypeResolver.EventLog)
					{
						icon = GetSnapInResource("EventLogInstanceIcon") as System.Drawing.Icon;
					}
					else if (requestedHmiObject.HmiType == TypeResolver.DataLog)
					{
						icon = GetSnapInResource("DataLogInstanceIcon") as System.Drawing.Icon;
					}
					else
					{
						// Other instance types get the historical data instance icon.
						icon = GetSnapInResource("HistoricalDataInstanceIcon") as System.Drawing.Icon;
					}
					break;
				default:
					icon = base.GetIcon(requestedIcon, requestedHmiObject);
					break;
			}

			return icon;
        } // end of GetIcon

        /// <summary>
        /// This function answers the question if the snapin manages the type of
        /// HMI object regarding the visibility requested.
        /// </summary>
        /// <param name="hmiType">HMI type of the object</param>
        /// <param name="requestedCase">Type of visibility</param>
        /// <returns>true if the requested case is true for this type of object</returns>
        public override bool IsVisible(Type hmiType, VisibleCases requestedCase)
        {
			// Types not listed here are never visible for any case.
			bool visible = false;

			if (TypeResolver.DataLog == hmiType)
			{
				switch (requestedCase)
				{
					case VisibleCases.visibleInGeneratorBrowserForIndependant:
					case VisibleCases.visibleInEditorBrowserForIndependant:
						visible = true;
						break;
				}
			}
			else if (TypeResolver.EventLog == hmiType)
			{
				switch (requestedCase)
				{
					case VisibleCases.visibleInGeneratorBrowserForIndependant:
					case VisibleCases.visibleInEditorBrowserForIndependant:
						visible = true;
						break;
				}
			}
			else if (TypeResolver.Folder == hmiType)
			{
				if (requestedCase == VisibleCases.visibleInEditorBrowserForFolder)
				{
					visible = true;
				}
			}
			return visible;
        } // end of IsVisible

        /// <summary>
        /// Updates the visibility of the find menu item
        /// </summary>
        /// <param name="item">menu item resource</param>
        private void OnFindTagsUpdateUI(IMenuItemResource item)
        {
            if (item == null)
            {
                return;
            }

            if (focService != null)
            {
                try
                {
                    // Only when at least one selected component is a data log, directly or through
                    // its device proxy, is the item shown.
                    ICollection selComp = focService.GetSelectedComponents();
                    if (selComp != null && selComp.Count > 0)
                    {
                        //Get the first selected device
                        IEnumerator myEnumerator = selComp.GetEnumerator();
                        myEnumerator.Reset();
                        while (myEnumerator.MoveNext())
                        {
                            // The proxy is the selected element, activate 'find..' and return
                            IHmiDeviceProxy proxy = myEnumerator.Current as IHmiDeviceProxy;
                            if (proxy != null)
                            {
                                // A proxy for another type is skipped, and the search goes on with
                                // the next selected component.
                                if (proxy.BaseHmiObject.HmiType != TypeResolver.DataLog)
                                {
                                    continue;
                                }

                                item.Visible = true;
                                return;
                            }
                            else
                            {
                                IHmiDataLog actDataLog = myEnumerator.Current as IHmiDataLog;
                                if (actDataLog != null)
                                {
                                    item.Visible = true;
                                    return;
                                }
                            }
                        }
                    }
                }
                catch (InvalidOperationException exp)
                {
                    ErrorService.AddMessage(this, OutputChannels.Trace, 0, MessageLevels.Warning, "", "", exp);
                }
                catch (OutOfMemoryException)
                {
                    // Out-of-memory is passed on; other failures are traced and the item ends up
                    // hidden.
                    throw;
                }
                catch (Exception exp)
                {
                    ErrorService.AddMessage(this, OutputChannels.Trace, 0, MessageLevels.Warning, "", "", exp);
                }
            }

			// Reached on no selection, no match, no focus service, or a caught error.
			item.Visible = false;
        } // end of OnFindTagsUpdateUI
	} // end of LoggingSnapIn
}
