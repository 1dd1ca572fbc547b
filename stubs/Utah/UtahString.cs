// Stand-in of the host framework (Utah): the string library (named by a using alias only).
namespace Siemens.Welrator.Hmi.Utah.Common.UtahString
{
    public static class UtahStringLib
    {
    }
}
