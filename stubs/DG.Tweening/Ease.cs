// Stand-in for DOTween's DG.Tweening.Ease: the easing curves that the hotfix names (visual only).
namespace DG.Tweening
{
    public enum Ease
    {
        Unset, Linear, InCubic, InExpo, OutSine
    }
}
