/*
 * Tutorial component with no members of its own beyond MonoBehaviour.
 */
using UnityEngine;

public class TP_DescImg : MonoBehaviour
{
}
