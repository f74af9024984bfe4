/*
 * Shared base class for the tutorial image components; it declares no members.
 */
using UnityEngine;

public class TP_ImgBase : MonoBehaviour
{

}
