// Stand-in of the host framework (Utah): the help service; it shows each control's tooltip.
using System.Collections.Generic;
using System.Windows.Forms;
using Siemens.Welrator.Hmi.Utah.Common.Services;

namespace Siemens.Welrator.Hmi.Utah.Common.UtahHelpContextHelper
{
    public class HmiHelp : IHmiHelp
    {
        private readonly ToolTip toolTip = new ToolTip();

        public Dictionary<Control, string> HelpIds { get; } = new Dictionary<Control, string>();

        public string GetToolTip(Control control) => toolTip.GetToolTip(control);

        public void RegisterHelp(Control control, string helpId, MultiLanguageString text)
        {
            HelpIds[control] = helpId;
            toolTip.SetToolTip(control, text.ToString());
        }

        public void UnregisterHelp(Control control)
        {
            HelpIds.Remove(control);
            toolTip.SetToolTip(control, null);
        }
    }
}
