// Stand-in for NGUI: the AnimationOrTween namespace, with the direction a tween plays in.

namespace AnimationOrTween
{
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
