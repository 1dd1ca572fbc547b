/*
 * Builds the example program's project and loads its logging snap-in through the program's own
 * code, with the host's "Find tags" menu item passed in. Each Host has its own project, snap-in
 * and menu item. Helpers fetch objects by type and index, find folders by source type and open
 * their grid views. Tests in this assembly run one at a time.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Common.UI;
using Siemens.Welrator.Hmi.Utah.Common.UI.SnapInBaseUI;
using Siemens.Welrator.Hmi.Utah.Project;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Siemens.Welrator.Hmi.Utah.Logging.Tests
{
    /// <summary>The example's project and snap-in, started as the example starts them.</summary>
    public class Host
    {
        public readonly HmiProject Project = Program.BuildProject();
        public readonly ToolStripMenuItem FindTags = new ToolStripMenuItem("Find tags");
        public readonly SnapInBaseUI SnapIn;

        public Host()
        {
            SnapIn = Program.LoadSnapIn(Project, FindTags);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the context returns a focus service of another
        /// type.
        /// </summary>
        public GlobalFocusService Focus => (GlobalFocusService)SnapIn.Context.GetService(typeof(IGlobalFocusService));

        /// <summary>
        /// The index counts only objects of type T, in project order. ElementAt throws when there
        /// are fewer.
        /// </summary>
        public T Get<T>(int index = 0) => Project.Objects.OfType<T>().ElementAt(index);

        /// <summary>
        /// First throws when no folder has the given source type.
        /// </summary>
        public HmiFolder Folder(Type hmiType) => Project.Objects.OfType<HmiFolder>().First(f => f.SourceHmiType == hmiType);

        public GridViewBase Open(Type hmiType) => SnapIn.OpenView(Folder(hmiType));
    }
}
