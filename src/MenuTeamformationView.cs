/*
 * Declares no members; all behaviour comes from SimpleComeOutBehaviour.
 */
using UnityEngine;

public class MenuTeamformationView: SimpleComeOutBehaviour
{
}
