/*
 * Empty generic MonoBehaviour base class with no members of its own.
 */
using UnityEngine;

public class CState<T> : MonoBehaviour
{

}
