// Stand-in of the host framework (Utah): message classes.
using Siemens.Welrator.Hmi.Utah.Common.Base;

namespace Siemens.Welrator.Hmi.Utah.Message
{
    public interface IHmiMessageClass
    {
        HmiObjectHandle Archive { get; set; }
    }

    public class HmiMessageClass : HmiObject, IHmiMessageClass
    {
        /// <summary>The event log the messages of this class are archived in.</summary>
        public HmiObjectHandle Archive { get; set; }
    }
}
