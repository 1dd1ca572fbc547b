/*
 * Tests of the audit trail log editor, driven through a Host that holds the project, its audit
 * trail log folder and the snap-in that opens views. Each test opens the folder's view once
 * through Editor, finds controls by name inside the single editor control, and changes them or the
 * project the way a user or the host would. The checks look at the log object, the transaction
 * record and help service in the snap-in's context, the function lists of the event scripts, and
 * the console and log file. Dispose closes the view so that it lets go of the host's events.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Common.UI;
using Siemens.Welrator.Hmi.Utah.Common.UI.UITypeAdapter;
using Siemens.Welrator.Hmi.Utah.Common.UtahHelpContextHelper;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Dynamics;
using Siemens.Welrator.Hmi.Utah.Scripting;
using Siemens.Welrator.Hmi.Utah.SystemDiagnosis;
using Xunit;

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    public class AuditTrailLogEditorTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance of this class for each test, so every test gets its own
        /// host, log and view.
        /// </summary>
        private readonly Host host = new Host();
        private readonly HmiAuditTrailLog log;
        private GridViewBase view;

        public AuditTrailLogEditorTests()
        {
            log = host.Get<HmiAuditTrailLog>();
            // This is set before any view opens, so the first test expects the third of the four
            // checkboxes to start checked.
            log.ForcingAllowedBypassSigning = true;
        }

        private AuditTrailLogEditorControl Editor()
        {
            // The view is created only on the first call and reused after that, so Dispose has
            // exactly one view to close. Single fails the test unless the view holds exactly one
            // editor control.
            view = view ?? host.Open(TypeResolver.AuditTrailLog);
            return view.Controls.OfType<AuditTrailLogEditorControl>().Single();
        }

        /// <summary>
        /// Passing true to Controls.Find searches every nested control, and Single fails if the
        /// name is missing or appears more than once.
        /// </summary>
        private T Find<T>(string name) where T : Control => (T)Editor().Controls.Find(name, true).Single();

        /// <summary>
        /// UITypeAdapter adds committed edits to this record, so its entries show which edits the
        /// editor made through a transaction.
        /// </summary>
        private TransactionRecord Transactions => (TransactionRecord)host.SnapIn.Context.GetService(typeof(TransactionRecord));

        /// <summary>
        /// view is null only if the test never called Editor.
        /// </summary>
        public void Dispose() => view?.Dispose();

        [Fact]
        public void OpensOnTheFolderWithItsLogAndShowsItsProperties()
        {
            // The view is opened on the folder's type, but the editor's selected object is the log
            // under that folder.
            Assert.Same(log, Editor().SelectedObject);
            Assert.Equal(new[] { false, false, true, false },
                         new[] { "ckbEnableAtSysStart", "ckbDisplayAlarmMessage", "ckbForcingAllowedBypassSigning", "ckbForcingAllowedSpaceExceeded" }
                             .Select(name => Find<CheckBox>(name).Checked));
            Assert.Equal(new[] { "Audit_trail_1", @"C:\Logs\Audit_trail_1.csv", "File - CSV", "20" },
                         new[] { "tcName", "tcPath", "tcStorageMedia", "tcSpaceLimit" }.Select(name => Find<Control>(name).Text));
        }

        [Fact]
        public void ACheckboxChangesItsFlagInOneTransaction()
        {
            // Setting Checked in code raises CheckedChanged just as a click does, so the editor's
            // handler runs.
            Find<CheckBox>("ckbDisplayAlarmMessage").Checked = true;

            Assert.True(log.DisplayAlarmMessage);
            EditTransaction transaction = Transactions.Single();
            // Exactly one transaction is expected, and it holds the value false before the edit
            // and true after it.
            Assert.Equal(new object[] { log, "DisplayAlarmMessage", false, true },
                         new[] { transaction.Object, transaction.PropertyName, transaction.OldValue, transaction.NewValue });
        }

        [Fact]
        public void EventTreeShowsOneFunctionListAtATimeEachBoundToItsEventScript()
        {
            AuditTrailLogEditorControl editor = Editor();
            // A child control reports Visible as true only while its form is shown, so the view
            // must be shown before the Visible assertions.
            view.Show();
            TreeView tree = Find<TreeView>("tvEventTree");
            Assert.Equal(new[] { "Critical low free storage space", "Low free storage space" },
                         tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

            tree.SelectedNode = tree.Nodes[0].Nodes[1];
            Assert.True(editor.FunctLstViewLowSpaceLimit.Visible);
            Assert.False(editor.FunctLstViewCriticalSpaceLimit.Visible);
            // The tree's root has no list of its own. After it is selected, the asserted node is
            // the root's first child, and the critical list becomes the one that shows.
            tree.SelectedNode = tree.Nodes[0];
            Assert.Same(tree.Nodes[0].Nodes[0], tree.SelectedNode);
            Assert.True(editor.FunctLstViewCriticalSpaceLimit.Visible);
            Assert.False(editor.FunctLstViewLowSpaceLimit.Visible);

            foreach (var pair in new[] { Tuple.Create(editor.FunctLstViewCriticalSpaceLimit, "CriticalLowFreeSpaceLimit"),
                                         Tuple.Create(editor.FunctLstViewLowSpaceLimit, "LowFreeSpaceLimit") })
            {
                EventScript script = (EventScript)pair.Item1.SelectedObject;
                Assert.Equal(pair.Item2, script.DynamicName);
                Assert.True(script.DynamicStateAsBool);
                // Each list has to show the same function list object that its event script's
                // handle resolves to, not a copy of it.
                Assert.Same(script.FunctionList.GetHmiBaseObject(null), pair.Item1.FunctionList);
            }
        }

        [Fact]
        public void ACommandReachesTheFocusedFunctionListElseTheView()
        {
            IDynamicSnapIn dynamics = (IDynamicSnapIn)((ISnapInHost)host.SnapIn.Context.GetService(typeof(ISnapInHost)))[TypeResolver.Dynamic];
            // The script and its functions are made through the Dynamic snap-in before the editor
            // opens, so the editor has to pick up the function list that already exists.
            var scripts = dynamics.GetDynamicObjects(log, new object[] { log }, "EventScript", new System.Collections.ArrayList { "CriticalLowFreeSpaceLimit" }, true);
            IFunctionList functions = (IFunctionList)((EventScript)((IDynamicObject)scripts[0]).AnimationViewElement).FunctionList.GetHmiBaseObject(null);
            functions.Functions.AddRange(new[] { "ShowAlarmWindow", "StopRuntime" });
            AuditTrailLogEditorControl editor = Editor();
            // Focus works only on a shown form, and the view passes the command on according to
            // which control has the focus.
            view.Show();
            ListBox list = editor.FunctLstViewCriticalSpaceLimit.Controls.OfType<ListBox>().Single();
            list.SelectedIndex = 0;

            Find<CheckBox>("ckbEnableAtSysStart").Focus();
            // While a checkbox has the focus, Delete is not handled and both functions stay.
            Assert.False(view.OnCommand(this, new CommandArgs("Delete")));
            list.Focus();
            Assert.True(view.OnCommand(this, new CommandArgs("Delete")));
            // Index 0 was selected, so "ShowAlarmWindow" is removed and only "StopRuntime" is
            // left.
            Assert.Equal(new[] { "StopRuntime" }, functions.Functions);
        }

        [Fact]
        public void HostEventsReachTheEditor()
        {
            AuditTrailLogEditorControl editor = Editor();
            Assert.Equal("", editor.FunctLstViewLowSpaceLimit.HeaderText);
            // SetLanguage raises CultureChanged, which the view subscribed to in HookEvents. The
            // header stays empty until this event reaches the editor.
            host.Project.SetLanguage(CultureInfo.InvariantCulture);
            Assert.Equal("Function list", editor.FunctLstViewLowSpaceLimit.HeaderText);

            log.Name = "Renamed";
            // The rename is checked only after the device type change, which comes through the
            // view's DeviceTypeChanged handler.
            host.Get<HmiDevice>().DeviceType = "Panel";
            Assert.Equal("Renamed", Find<Control>("tcName").Text);

            host.Folder(TypeResolver.AuditTrailLog).Internal = true;
            // Making the opened folder internal closes the view.
            Assert.True(view.IsDisposed);
        }

        [Fact]
        public void EachCheckboxAndListShowsItsToolTip()
        {
            AuditTrailLogEditorControl editor = Editor();
            HmiHelp help = (HmiHelp)host.SnapIn.Context.GetService(typeof(IHmiHelp));
            Assert.Equal("Starts the audit trail log when the runtime starts.", help.GetToolTip(Find<CheckBox>("ckbEnableAtSysStart")));
            Assert.Equal("Functions that run when the free storage space falls below the low limit.", help.GetToolTip(editor.FunctLstViewLowSpaceLimit));
            // Registering help for another control, or dropping one, changes this count.
            Assert.Equal(6, help.HelpIds.Count);
        }

        [Fact]
        public void ResizingKeepsTheEventsGroupAtItsMinimumSize()
        {
            AuditTrailLogEditorControl editor = Editor();
            Control events = Find<Control>("gpEvents");
            view.ClientSize = new Size(700, 400);
            // At 700×400 the events group keeps 734×232, so it is larger than the client area and
            // is not shrunk.
            Assert.Equal(new Size(734, 232), events.Size);
            view.ClientSize = new Size(900, 600);
            Assert.Equal(new Size(900, 600), editor.Size);
            // At 900×600 the editor fills the view, and the group is 884 wide, which is 900 − 16.
            // Its height runs to 8 pixels above the bottom.
            Assert.Equal(new Size(884, 600 - events.Top - 8), events.Size);
        }

        [Fact]
        public void ErrorPaths()
        {
            // A flag changed by the log's setter shows in its checkbox and records no transaction.
            Editor();
            log.EnableAtSysStart = true;
            Assert.True(Find<CheckBox>("ckbEnableAtSysStart").Checked);
            // A change made through the setter puts no entry in the record, so only edits made in
            // the editor count as transactions.
            Assert.Empty(Transactions);

            // A modification announced without a property name leaves the view open.
            HmiFolder folder = host.Folder(TypeResolver.AuditTrailLog);
            // The event is raised by reading the folder's private delegate field through
            // reflection, since the host's own raise call is not used here.
            var modified = (HmiObjectEventHandler)typeof(HmiObject).GetField("ObjectModifiedEvent", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(folder);
            modified(folder, new HmiObjectEventArgs(folder));
            Assert.False(view.IsDisposed);

            // A device type change keeps a log that lies in a sub folder of the opened folder.
            Host nested = new Host();
            HmiAuditTrailLog nestedLog = nested.Get<HmiAuditTrailLog>();
            // The log is moved into a new sub folder of the audit trail log folder, so it is no
            // longer a direct child of the folder the view opens on.
            nestedLog.Parent = nested.Project.Add(new HmiFolder(TypeResolver.AuditTrailLog, 0, 6), nested.Folder(TypeResolver.AuditTrailLog));
            using (GridViewBase nestedView = nested.Open(TypeResolver.AuditTrailLog))
            {
                nested.Get<HmiDevice>().DeviceType = "Panel";
                // using disposes the nested view at the end of the block, which unhooks it from
                // that host's events.
                Assert.Same(nestedLog, nestedView.Controls.OfType<AuditTrailLogEditorControl>().Single().SelectedObject);
            }

            // With no log, or several, under the folder the error is written to the console and the log file.
            foreach (int logs in new[] { 0, 2 })
            {
                Host other = new Host();
                other.Project.Objects.Remove(other.Get<HmiAuditTrailLog>());
                for (int i = 0; i < logs; i++) other.Project.Add(new HmiAuditTrailLog(), other.Folder(TypeResolver.AuditTrailLog));
                StringWriter console = new StringWriter();
                TextWriter stdout = Console.Out;
                // Each pass writes to a fresh temporary file, so the read below finds only this
                // pass's messages.
                ErrorService.LogFile = Path.GetTempFileName();
                Console.SetOut(console);
                try
                {
                    // Record.Exception catches whatever Open throws, so the assertions about the
                    // written output still run.
                    Record.Exception(() => other.Open(TypeResolver.AuditTrailLog));
                }
                finally
                {
                    // The console is restored in finally, so output from later tests still reaches
                    // the real console.
                    Console.SetOut(stdout);
                }
                // Both counts, zero logs and two logs, are expected to give this same message
                // text.
                Assert.Contains("More than one HmiAuditTrailLog object is available under folder: 5", console.ToString());
                Assert.Contains("More than one HmiAuditTrailLog object is available under folder: 5", File.ReadAllText(ErrorService.LogFile));
            }
        }
    }
}
