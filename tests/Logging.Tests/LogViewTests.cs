/*
 * Drives drag-and-drop and editing on the grids opened for data-log and event-log folders.
 * Dropping tags on a data-log row sets their DataLog to that log's handle. Dropping message
 * classes on an event-log row sets their Archive. Drops are refused and change nothing for a tag
 * of another device, a mix of tags and message classes, a tag whose DataLog is read-only, a
 * message class on a data log, or a tag on an event log. A last test checks that only a log path
 * other than the memory path can be edited.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Message;
using Siemens.Welrator.Hmi.Utah.Tag;
using Siemens.Welrator.Hmi.Utah.UIClasses.Grid;
using Xunit;

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    public class LogViewTests
    {
        private static DragEventArgs Drag(params HmiObject[] objects)
        {
            // The data carries the dragged objects' handles, stored under the full type name of
            // HmiObjectHandle[] as its format.
            DataObject data = new DataObject(typeof(HmiObjectHandle[]).FullName, objects.Select(o => o.Handle).ToArray());
            // The drag allows Link or Copy and starts as Copy, so a later Link effect shows the
            // grid chose it.
            return new DragEventArgs(data, 0, 0, 0, DragDropEffects.Link | DragDropEffects.Copy, DragDropEffects.Copy);
        }

        /// <summary>Drags over a row (body cell "Name", or the row header when column is null) and drops there.</summary>
        private static bool DragAndDrop(UtahGrid grid, int row, string column, DragEventArgs e)
        {
            bool accepted = grid.DragOverRow(row, column, e);
            // The drop runs even when the drag-over refused it, so the tests also check that a
            // refused drop changes nothing.
            grid.DropOnRow(row, column, e);
            return accepted;
        }

        [Theory]
        [InlineData("Name")]
        [InlineData(null)]
        public void TagsDroppedOnADataLogAreLoggedInIt(string column)
        {
            Host host = new Host();
            UtahGrid grid = host.Open(TypeResolver.DataLog).Grid;
            HmiTag[] tags = { host.Get<HmiTag>(0), host.Get<HmiTag>(2) };
            DragEventArgs drag = Drag(tags);

            // Row 1 is expected to be the second data log, whose handle is asserted below. A null
            // column drops on the row header.
            Assert.True(DragAndDrop(grid, 1, column, drag));

            Assert.Equal(DragDropEffects.Link, drag.Effect);
            Assert.All(tags, tag => Assert.Same(host.Get<HmiDataLog>(1).Handle, tag.DataLog));
            // Tag 1 was not dragged and must stay unlogged.
            Assert.Null(host.Get<HmiTag>(1).DataLog);
        }

        [Fact]
        public void MessageClassesDroppedOnAnEventLogAreArchivedInIt()
        {
            Host host = new Host();
            UtahGrid grid = host.Open(TypeResolver.EventLog).Grid;
            HmiMessageClass[] classes = { host.Get<HmiMessageClass>(0), host.Get<HmiMessageClass>(1) };

            // The drop targets the "Path" cell, not "Name".
            Assert.True(DragAndDrop(grid, 0, "Path", Drag(classes)));

            Assert.All(classes, c => Assert.Same(host.Get<HmiEventLog>().Handle, c.Archive));
        }

        [Fact]
        public void DropsThatDoNotFitChangeNothing()
        {
            Host host = new Host();
            UtahGrid dataLogs = host.Open(TypeResolver.DataLog).Grid;
            // The new tag belongs to a device added to the project, not to the device of the
            // existing tags.
            HmiDevice otherDevice = host.Project.Add(new HmiDevice(), null);
            HmiTag foreignTag = host.Project.Add(new HmiTag(), otherDevice);
            HmiTag readonlyTag = host.Get<HmiTag>(1);
            ((DeviceProxyBase)readonlyTag.Proxy).SetReadonly("DataLog", true);

            Assert.False(DragAndDrop(dataLogs, 0, "Name", Drag(foreignTag)));
            Assert.False(DragAndDrop(dataLogs, 0, null, Drag(host.Get<HmiTag>(0), host.Get<HmiMessageClass>(0))));
            Assert.False(DragAndDrop(dataLogs, 0, "Name", Drag(readonlyTag)));
            Assert.False(DragAndDrop(dataLogs, 0, "Name", Drag(host.Get<HmiMessageClass>(0))));
            Assert.False(DragAndDrop(host.Open(TypeResolver.EventLog).Grid, 0, "Name", Drag(host.Get<HmiTag>(0))));

            // Every tag and message class still has no log after the refused drops.
            Assert.All(host.Project.Objects.OfType<HmiTag>(), tag => Assert.Null(tag.DataLog));
            Assert.All(host.Project.Objects.OfType<HmiMessageClass>(), c => Assert.Null(c.Archive));
        }

        [Fact]
        public void OnlyAPathThatIsNotTheMemoryPathCanBeEdited()
        {
            Host host = new Host();
            using (var view = host.Open(TypeResolver.DataLog))
            {
                view.Show();
                UtahGrid grid = view.Grid;
                // Row 0 holds the memory path, which refuses editing. Row 1 holds another path and
                // must accept it.
                Assert.Equal(HmiBaseLog.MemoryPath, grid["Path", 0].Value);

                grid.CurrentCell = grid["Path", 0];
                Assert.False(grid.BeginEdit(false));
                grid.CurrentCell = grid["Path", 1];
                Assert.True(grid.BeginEdit(false));
            }
        }
    }
}
