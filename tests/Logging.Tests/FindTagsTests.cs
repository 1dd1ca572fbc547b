/*
 * Tests the "Find tags" command of the logging snap-in. The update handler should make the host's
 * menu item available only when the selection holds a data log or its proxy. It should hide the
 * item for a tag alone, an event log or its proxy, an empty selection, and a snap-in whose context
 * has no focus service. Running the command should replace the selection with the tags whose
 * DataLog handle points at the selected log. Each test builds its own Host, so no project state
 * carries over.
 */
using System.Linq;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Framework.Resources;
using Siemens.Welrator.Hmi.Utah.Tag;
using Xunit;

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    public class FindTagsTests
    {
        /// <summary>
        /// Selects the given components, runs the update handler and returns the item's Available
        /// state. It also asserts that OnCommand reports the command as handled.
        /// </summary>
        private static bool ItemShownFor(Host host, params object[] selection)
        {
            host.Focus.SetSelectedComponents(selection);
            // Inverting the value first keeps a state left over from an earlier call from passing
            // for one the handler set.
            host.FindTags.Available = !host.FindTags.Available;
            Assert.True(host.SnapIn.OnCommand(host, new CommandArgs("FindTags.UpdateCommandUI")));
            return host.FindTags.Available;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void FindTagsIsShownForADataLogOrItsProxy(bool byProxy)
        {
            Host host = new Host();
            HmiDataLog log = host.Get<HmiDataLog>();
            // The cast to object gives both branches of the conditional a common type, so the
            // proxy and the log itself can be passed the same way.
            Assert.True(ItemShownFor(host, host.Get<HmiTag>(), byProxy ? (object)log.Proxy : log));
        }

        [Fact]
        public void FindTagsSelectsTheTagsLoggedInTheSelectedDataLog()
        {
            Host host = new Host();
            HmiDataLog log = host.Get<HmiDataLog>(1);
            // Tags 0 and 2 are logged in data log 1 and tag 1 in data log 0, so a correct result
            // must leave out a tag logged in a different log.
            host.Get<HmiTag>(0).DataLog = host.Get<HmiTag>(2).DataLog = log.Handle;
            host.Get<HmiTag>(1).DataLog = host.Get<HmiDataLog>(0).Handle;
            host.Focus.SetSelectedComponents(new[] { log });

            Assert.True(host.SnapIn.OnCommand(this, new CommandArgs("FindTags")));

            // Assert.Equal compares the sequences in order, so the new selection must list tag 0
            // before tag 2.
            Assert.Equal(new[] { host.Get<HmiTag>(0), host.Get<HmiTag>(2) }, host.Focus.GetSelectedComponents().Cast<object>());
        }

        [Fact]
        public void FindTagsIsHiddenForAnyOtherSelection()
        {
            Host host = new Host();
            Assert.False(ItemShownFor(host, host.Get<HmiTag>()));
            Assert.False(ItemShownFor(host, host.Get<HmiEventLog>()));
            Assert.False(ItemShownFor(host, host.Get<HmiEventLog>().Proxy));
            Assert.False(ItemShownFor(host));

            // A snap-in whose host has no focus service.
            UtahResourceManager resources = new UtahResourceManager();
            // The resource manager maps "FindTags" to the host's menu item, but the context gets
            // no focus service.
            resources.Add("FindTags", new MenuItemResource(host.FindTags));
            Context context = new Context();
            context.AddService(typeof(UtahResourceManager), resources);
            LoggingSnapIn snapIn = new LoggingSnapIn();
            snapIn.Initialize(context);
            // Setting Available to true first shows that the handler actively hides the item and
            // does not just leave it alone.
            host.FindTags.Available = true;
            snapIn.OnCommand(this, new CommandArgs("FindTags.UpdateCommandUI"));
            Assert.False(host.FindTags.Available);
        }
    }
}
