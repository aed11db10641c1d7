// Stand-in for NGUI: UIPlaySound, a sound played on a UI event. Sound is not played; the clip is kept.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
}
