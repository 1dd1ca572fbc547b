// Stand-in of the host framework (Utah): the string library, whose namespace src/ imports; no member is called.
namespace Siemens.Welrator.Hmi.Utah.Common.UtahString
{
    public static class UtahStringLib
    {
    }
}
