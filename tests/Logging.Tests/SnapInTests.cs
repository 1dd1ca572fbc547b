/*
 * Checks LoggingSnapIn's views, icon lookup, folder acceptance, visibility rules and the warning
 * it traces when initialized without a context. The icon test records which resource names the
 * snap-in asks for. For a folder object the "Opened" icon is asked for even when the closed icon
 * is requested. For a bare type the requested state is kept. Types other than data and event logs,
 * such as tags and audit-trail logs, fall back to "HistoricalData" names. The trace test captures
 * output through a listener on the static Trace.Listeners collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI;
using Siemens.Welrator.Hmi.Utah.Tag;
using Xunit;

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    public class SnapInTests
    {
        [Theory]
        [InlineData("DataLog", typeof(DataLogEditorForm))]
        [InlineData("EventLog", typeof(EventLogEditorForm))]
        [InlineData("AuditTrailLog", typeof(AuditTrailLogEditorForm))]
        public void HostOpensEachViewFromTheSnapInsViewDescriptors(string hmiType, Type viewType)
        {
            Host host = new Host();
            // Attribute arguments must be constants, so the test passes the TypeResolver property
            // name and reads the static property by reflection.
            using (var view = host.Open((Type)typeof(TypeResolver).GetProperty(hmiType).GetValue(null)))
            {
                Assert.IsType(viewType, view);
            }
        }

        /// <summary>Records which of its resources the snap-in asks for.</summary>
        private class RecordingSnapIn : LoggingSnapIn
        {
            /// <summary>
            /// Names are kept in call order, and the assertion below compares them in that order.
            /// </summary>
            public readonly List<string> Asked = new List<string>();

            protected override object GetSnapInResource(string name)
            {
                Asked.Add(name);
                // Returning null keeps real resources from loading, so only the requested names
                // are tested.
                return null;
            }
        }

        [Fact]
        public void IconsFollowTheTypeAndTheFolder()
        {
            Host host = new Host();
            RecordingSnapIn snapIn = new RecordingSnapIn();
            snapIn.GetIcon(IconTypes.FolderClosed, host.Folder(TypeResolver.DataLog));
            snapIn.GetIcon(IconTypes.FolderClosed, host.Folder(TypeResolver.EventLog));
            snapIn.GetIcon(IconTypes.FolderOpened, host.Folder(TypeResolver.AuditTrailLog));
            snapIn.GetIcon(IconTypes.Instance, host.Get<HmiDataLog>());
            snapIn.GetIcon(IconTypes.Instance, host.Get<HmiEventLog>());
            snapIn.GetIcon(IconTypes.Instance, host.Get<HmiTag>());
            snapIn.GetIcon(IconTypes.FolderClosed, TypeResolver.EventLog);
            snapIn.GetIcon(IconTypes.FolderOpened, TypeResolver.DataLog);
            snapIn.GetIcon(IconTypes.Instance, TypeResolver.Tag);

            Assert.Equal(new[] { "DataLogFolderOpenedIcon", "EventLogFolderOpenedIcon", "HistoricalDataFolderOpenedIcon",
                                 "DataLogInstanceIcon", "EventLogInstanceIcon", "HistoricalDataInstanceIcon",
                                 "EventLogFolderClosedIcon", "DataLogFolderOpenedIcon", "HistoricalDataInstanceIcon" }, snapIn.Asked);
            // A real snap-in, unlike the recording one, must return an actual icon for a tag.
            Assert.NotNull(new Host().SnapIn.GetIcon(IconTypes.Instance, host.Get<HmiTag>()));
        }

        [Fact]
        public void FolderCompatibilityAndVisibilityRules()
        {
            SnapInBaseUI snapIn = new Host().SnapIn;
            // A data-log folder built with 1, 1 refuses data logs, while one built with 3, 3
            // accepts them. A data-log folder refuses event logs, and an event-log folder accepts
            // them.
            Assert.False(snapIn.AcceptsInFolder(TypeResolver.DataLog, new HmiFolder(TypeResolver.DataLog, 1, 1)));
            Assert.True(snapIn.AcceptsInFolder(TypeResolver.DataLog, new HmiFolder(TypeResolver.DataLog, 3, 3)));
            Assert.False(snapIn.AcceptsInFolder(TypeResolver.EventLog, new HmiFolder(TypeResolver.DataLog, 3, 3)));
            Assert.True(snapIn.AcceptsInFolder(TypeResolver.EventLog, new HmiFolder(TypeResolver.EventLog, 2, 2)));

            // Both log types must show as independent items in the generator and editor browsers,
            // but not as folders in the editor browser.
            foreach (Type log in new[] { TypeResolver.DataLog, TypeResolver.EventLog })
            {
                Assert.True(snapIn.IsVisible(log, VisibleCases.visibleInGeneratorBrowserForIndependant));
                Assert.True(snapIn.IsVisible(log, VisibleCases.visibleInEditorBrowserForIndependant));
                Assert.False(snapIn.IsVisible(log, VisibleCases.visibleInEditorBrowserForFolder));
            }
            Assert.True(snapIn.IsVisible(TypeResolver.Folder, VisibleCases.visibleInEditorBrowserForFolder));
            Assert.False(snapIn.IsVisible(TypeResolver.Folder, VisibleCases.visibleInEditorBrowserForIndependant));
            // Audit-trail logs are hidden as independent items in the editor browser.
            Assert.False(snapIn.IsVisible(TypeResolver.AuditTrailLog, VisibleCases.visibleInEditorBrowserForIndependant));
        }

        [Fact]
        public void WithoutContextTheSnapInTracesAWarning()
        {
            var trace = new System.IO.StringWriter();
            var listener = new TextWriterTraceListener(trace);
            Trace.Listeners.Add(listener);
            try
            {
                new LoggingSnapIn().Initialize(null);
                // Flushing pushes any buffered trace text into the writer before it is read.
                Trace.Flush();
            }
            finally
            {
                // Removing the listener in finally keeps it out of later tests, even if Initialize
                // throws.
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("Context equals null", trace.ToString());
        }
    }
}
