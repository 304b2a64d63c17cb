// Stand-in for the DOTween plug-in: the scripts import the DG.Tweening namespace and call nothing.
namespace DG.Tweening
{
    internal static class DOTween { }
}
