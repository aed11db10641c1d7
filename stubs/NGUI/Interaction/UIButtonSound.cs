// Stand-in for NGUI: UIButtonSound, the sound a button makes. Nothing is played here; the game's
// own sound manager reads the customised mForceOnClickSoundType (int.MaxValue: none forced).
using UnityEngine;

public class UIButtonSound : MonoBehaviour
{
    public int mForceOnClickSoundType = int.MaxValue;
}
