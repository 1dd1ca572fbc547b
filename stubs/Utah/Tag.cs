// Stand-in of the host framework (Utah): tags and the Tag snap-in's "FindTags" command.
using System.Linq;
using Siemens.Welrator.Hmi.Utah.Common.Base;
using Siemens.Welrator.Hmi.Utah.Common.Services;
using Siemens.Welrator.Hmi.Utah.Device;
using Siemens.Welrator.Hmi.Utah.Project;

namespace Siemens.Welrator.Hmi.Utah.Tag
{
    public interface IHmiTag
    {
        HmiObjectHandle DataLog { get; set; }
    }

    public class HmiTag : HmiObject, IHmiTag
    {
        /// <summary>The data log the tag is logged in.</summary>
        public HmiObjectHandle DataLog { get; set; }
    }

    /// <summary>The Tag snap-in: "FindTags" selects the tags logged in the selected data log.</summary>
    public class TagSnapIn : ICommandTarget
    {
        private readonly HmiProject project;
        private readonly GlobalFocusService focusService;

        public TagSnapIn(HmiProject project, GlobalFocusService focusService)
        {
            this.project = project;
            this.focusService = focusService;
        }

        public bool OnCommand(object sender, CommandArgs commandArgs)
        {
            IHmiObject log = focusService.GetSelectedComponents().Cast<object>()
                .Select(c => (c as IHmiDeviceProxy)?.BaseHmiObject ?? c as IHmiObject)
                .FirstOrDefault(o => o != null && o.HmiType == TypeResolver.DataLog);
            if (commandArgs.CommandID != "FindTags" || log == null)
            {
                return false;
            }
            focusService.SetSelectedComponents(project.Objects.OfType<HmiTag>().Where(t => t.DataLog == log.Handle).ToArray());
            return true;
        }
    }
}
