/*
 * Positions an arrow sprite and loops its child SprAnim animation with a pause: when the animation
 * reaches its last frame the sprite is hidden for half a second, then shown again and the
 * animation reset.
 */
using System.Collections;
using UnityEngine;

public class TP_Arrow : MonoBehaviour
{
	private const float c_fRewindDelay = 0.5f;
	private float fRewindTime;
	private Transform m_SprAnim = null;
	
	public void SetPosAndRot(Vector3 Position, float fRotZ)
	{
		// Vector3.back * 6 adds -6 to z, so the arrow sits slightly in front of the given
		// position.
		this.transform.localPosition = UnityEngine.Vector3.back * 6 + Position;
		this.transform.localRotation = Quaternion.Euler(0, 0, fRotZ);
		
		m_SprAnim = this.transform.Find("SprAnim");
		UIPauseSpriteAnimation pauseSprAnim = m_SprAnim.GetComponent<UIPauseSpriteAnimation>();
		if(pauseSprAnim != null)
		{
			pauseSprAnim.Reset();
			pauseSprAnim.SetActionLastIndex(EndActionLastIndex, null);
		}
	}
	
	private void EndActionLastIndex()
	{
		StartCoroutine(RewindSprAnim());
	}
	
	private IEnumerator RewindSprAnim()
	{
		fRewindTime = 0;
		m_SprAnim.GetComponent<UISprite>().enabled = false;
		yield return null;
		
		while(fRewindTime < c_fRewindDelay)
		{
			fRewindTime += Time.deltaTime;
			yield return null;
		}
		
		m_SprAnim.GetComponent<UISprite>().enabled = true;
		UIPauseSpriteAnimation pauseSprAnim = m_SprAnim.GetComponent<UIPauseSpriteAnimation>();
		if(pauseSprAnim != null)
		{
			pauseSprAnim.Reset();
		}
	}
}
