/*
 * Base for reward displays, offering three empty SetData overloads for subclasses to override.
 */
using UnityEngine;

public class BaseRewardBehaviour : MonoBehaviour {

	public BaseRewardBehaviour() {}

	public virtual void SetData() { }
	public virtual void SetData(InvenCard card) { }
	public virtual void SetData(int nValue) { }
}
