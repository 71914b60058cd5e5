// Stand-in for DOTween, the tweening plug-in: Loading and LoadingBackground import its namespace
// DG.Tweening but call nothing in it, so it holds only the class that gives the namespace being.
namespace DG.Tweening
{
    public static class DOTween { }
}
