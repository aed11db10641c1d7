/*
 * Declares a MonoBehaviour subclass with no fields or methods of its own.
 */
using UnityEngine;

namespace PridaTec
{
    public class EmptyMonoBehaviour : MonoBehaviour
    {
    }
}
