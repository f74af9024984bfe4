/*
 * Destroys its game object as soon as the component is disabled.
 */
using UnityEngine;

public class LegendTxt : MonoBehaviour
{
	void OnDisable()
	{
		Destroy(gameObject);
	}
}
