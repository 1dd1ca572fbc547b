// The host's part: builds a small project, loads the Logging snap-in and opens one of its views.
// Usage: LoggingHost.exe DataLog|EventLog|AuditTrailLog
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Common.UI;
using Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI;
using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeAdapter;
using Siemens.Welrator.Hmi.Utah.Common.UtahHelpContextHelper;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Dynamics;
using Siemens.Welrator.Hmi.Utah.Framework;
using Siemens.Welrator.Hmi.Utah.Framework.Resources;
using Siemens.Welrator.Hmi.Utah.Logging;
using Siemens.Welrator.Hmi.Utah.Message;
using Siemens.Welrator.Hmi.Utah.Project;
using Siemens.Welrator.Hmi.Utah.Tag;

/// <summary>
/// Builds a sample project, loads the Logging snap-in against it, and shows one of the snap-in's
/// grid views next to a project list and an Edit menu that both talk to the snap-in.
/// </summary>
public static class Program
{
    /// <summary>One device with three tags, two message classes and the three log folders.</summary>
    public static HmiProject BuildProject()
    {
        HmiProject project = new HmiProject();
        HmiDevice device = project.Add(new HmiDevice { Name = "HMI_1" }, null);
        for (int i = 1; i <= 3; i++) project.Add(new HmiTag { Name = "Tag_" + i }, device);
        project.Add(new HmiMessageClass { Name = "Errors" }, device);
        project.Add(new HmiMessageClass { Name = "Warnings" }, device);
        // Each log folder records the log type it holds, and Main later opens a view by matching
        // SourceHmiType against the TypeResolver property named on the command line, so each log
        // type has exactly one folder here.
        HmiFolder dataLogs = project.Add(new HmiFolder(TypeResolver.DataLog, 1, 1) { Name = "Data logs" }, device);
        // Data_log_1 is stored in memory and the other logs in CSV files, so a view shows both
        // kinds of path.
        project.Add(new HmiDataLog { Name = "Data_log_1", Path = HmiBaseLog.MemoryPath, StorageMedia = "Memory" }, dataLogs);
        project.Add(new HmiDataLog { Name = "Data_log_2", Path = @"C:\Logs\Data_log_2.csv", StorageMedia = "File - CSV" }, dataLogs);
        HmiFolder eventLogs = project.Add(new HmiFolder(TypeResolver.EventLog, 2, 2) { Name = "Event logs" }, device);
        project.Add(new HmiEventLog { Name = "Alarm_log_1", Path = @"C:\Logs\Alarm_log_1.csv", StorageMedia = "File - CSV" }, eventLogs);
        HmiFolder auditTrailLogs = project.Add(new HmiFolder(TypeResolver.AuditTrailLog, 5, 5) { Name = "Audit trail logs" }, device);
        // LowFreeStorageSpace is in MB, so here the low free space threshold is 20 MB.
        project.Add(new HmiAuditTrailLog { Name = "Audit_trail_1", Path = @"C:\Logs\Audit_trail_1.csv", StorageMedia = "File - CSV", LowFreeStorageSpace = 20 }, auditTrailLogs);
        return project;
    }

    /// <summary>The host's services, and the snap-in marked [UtahSnapIn] created and handed its context.</summary>
    public static SnapInBaseUI LoadSnapIn(HmiProject project, ToolStripItem findTagsItem)
    {
        // The same focus instance goes to the tag snap-in and into the context.
        GlobalFocusService focus = new GlobalFocusService();
        SnapInHost snapInHost = new SnapInHost();
        // SnapInHost is keyed by type, so the Logging snap-in can reach the Tag and Dynamic
        // snap-ins through the ISnapInHost service.
        snapInHost[TypeResolver.Tag] = new TagSnapIn(project, focus);
        snapInHost[TypeResolver.Dynamic] = new DynamicSnapIn();
        UtahResourceManager resources = new UtahResourceManager();
        // The snap-in looks this resource up by the name FindTags. Through MenuItemResource, its
        // Visible setting sets the menu item's Available, which shows or hides the Edit menu
        // entry.
        resources.Add("FindTags", new MenuItemResource(findTagsItem));
        // This context has no parent, so GetService gives null for any type not registered below.
        Context context = new Context();
        context.AddService(typeof(HmiProject), project);
        context.AddService(typeof(IGlobalFocusService), focus);
        context.AddService(typeof(ISnapInHost), snapInHost);
        context.AddService(typeof(IHmiHelp), new HmiHelp());
        context.AddService(typeof(UtahResourceManager), resources);
        context.AddService(typeof(TransactionRecord), new TransactionRecord());
        // Takes the first type in the Logging assembly marked UtahSnapInAttribute. If no type is
        // marked, First throws InvalidOperationException.
        Type snapInType = Assembly.Load("Siemens.Welrator.Hmi.Utah.Logging").GetTypes().First(t => t.IsDefined(typeof(UtahSnapInAttribute)));
        // CreateInstance needs a public parameterless constructor on the snap-in class.
        SnapInBaseUI snapIn = (SnapInBaseUI)Activator.CreateInstance(snapInType);
        // The snap-in gets its services only from this context, so every registration above must
        // come before Initialize.
        snapIn.Initialize(context);
        return snapIn;
    }

    /// <summary>
    /// Windows Forms, and DoDragDrop in particular, need a single-threaded apartment.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        HmiProject project = BuildProject();
        ToolStripMenuItem findTags = new ToolStripMenuItem("Find tags");
        SnapInBaseUI snapIn = LoadSnapIn(project, findTags);
        // The focus service is read back through the snap-in's context, and the list below both
        // writes to it and listens to it.
        GlobalFocusService focus = (GlobalFocusService)snapIn.Context.GetService(typeof(IGlobalFocusService));

        Form window = new Form { Text = "Logging snap-in", Size = new Size(1100, 560) };
        ToolStripMenuItem menu = new ToolStripMenuItem("Edit");
        menu.DropDownItems.Add(findTags);
        // Each time the menu opens, the snap-in gets the UpdateCommandUI command first, so it can
        // set the Find tags item's visibility before the item is drawn.
        menu.DropDownOpening += (s, e) => snapIn.OnCommand(menu, new CommandArgs("FindTags.UpdateCommandUI"));
        findTags.Click += (s, e) => snapIn.OnCommand(findTags, new CommandArgs("FindTags"));
        MenuStrip menuStrip = new MenuStrip();
        menuStrip.Items.Add(menu);

        // The project list: each object with the snap-in's icon; its selection is the host's focus.
        ListView list = new ListView { View = View.Details, Dock = DockStyle.Left, Width = 300, HideSelection = false, SmallImageList = new ImageList() };
        list.Columns.Add("Project", 280);
        foreach (HmiObject obj in project.Objects)
        {
            // One image is added per object, even when objects share an icon. Folders get the
            // closed-folder icon and all other objects get the instance icon.
            list.SmallImageList.Images.Add(snapIn.GetIcon(obj is IHmiFolder ? IconTypes.FolderClosed : IconTypes.Instance, obj));
            // Count - 1 is the index of the image just added. Devices sit at indent 0 and every
            // other object at indent 1, whatever its folder depth, so Tag_1 and Data_log_1 line
            // up.
            list.Items.Add(new ListViewItem(obj.Name, list.SmallImageList.Images.Count - 1) { Tag = obj, IndentCount = obj is HmiDevice ? 0 : 1 });
        }
        // This guard stops a feedback loop. Setting item.Selected from the focus raises
        // SelectedIndexChanged, which would otherwise write a half-updated selection back to the
        // focus service mid-loop.
        bool showingFocus = false;
        list.SelectedIndexChanged += (s, e) =>
        {
            if (!showingFocus) focus.SetSelectedComponents(list.SelectedItems.Cast<ListViewItem>().Select(i => i.Tag).ToArray());
        };
        focus.SelectionChanged += (s, e) =>
        {
            showingFocus = true;
            // An item ends up selected exactly when its object is among the focus service's
            // selected components.
            foreach (ListViewItem item in list.Items) item.Selected = focus.GetSelectedComponents().Cast<object>().Contains(item.Tag);
            showingFocus = false;
        };
        // The handles are stored under the full name of HmiObjectHandle[]. That is the format name
        // GetData(typeof(HmiObjectHandle[])) looks up, so the grid's drop support can read them.
        // Only Link is offered as an effect.
        list.ItemDrag += (s, e) => list.DoDragDrop(new DataObject(typeof(HmiObjectHandle[]).FullName,
            list.SelectedItems.Cast<ListViewItem>().Select(i => ((IHmiObject)i.Tag).Handle).ToArray()), DragDropEffects.Link);

        // The view that the command line names, opened on its folder.
        string viewName = args.Length > 0 ? args[0] : "AuditTrailLog";
        // The argument must name a TypeResolver property; with none given, AuditTrailLog is used.
        // An unknown name makes GetProperty return null, so this line throws. A name such as Tag
        // resolves, but no folder holds that type, so First on the next line throws.
        Type viewType = (Type)typeof(TypeResolver).GetProperty(viewName).GetValue(null);
        GridViewBase view = snapIn.OpenView(project.Objects.OfType<HmiFolder>().First(f => f.SourceHmiType == viewType));
        // A Form can only be added to another control's Controls once TopLevel is false.
        view.TopLevel = false;
        view.FormBorderStyle = FormBorderStyle.None;
        view.Dock = DockStyle.Fill;
        view.Show();

        // Docking follows the reverse of the add order. The menu strip, added last, takes the top
        // first, then the list takes the left edge, and the view fills what remains.
        window.Controls.Add(view);
        window.Controls.Add(list);
        window.Controls.Add(menuStrip);
        window.MainMenuStrip = menuStrip;
        // Run blocks until the window is closed.
        Application.Run(window);
    }
}
