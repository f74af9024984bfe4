/*
 * Keeps every base behaviour: GetTarget returns null and both list getters add nothing.
 */
using UnityEngine;

public class SK_Tar_EnemyTarget : SK_Tar_Base
{
	public SK_Tar_EnemyTarget()
	{
	}
}
