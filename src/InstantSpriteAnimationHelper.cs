/*
 * Restarts the sprite animation on this object when played, and hides the object once that
 * animation stops playing.
 */
using UnityEngine;

public class InstantSpriteAnimationHelper : MonoBehaviour
{
	private UISpriteAnimation m_SprAni;

	void Start()
	{
		Init();
	}

	private void Init()
	{
		if (m_SprAni == null)
		{
			m_SprAni = gameObject.GetComponent<UISpriteAnimation>();
		}
	}

	public void Play()
	{
		Init();
		m_SprAni.gameObject.SetActive(true);
		m_SprAni.Reset();
	}

	void Update()
	{
		if (!m_SprAni.isPlaying)
		{
			m_SprAni.gameObject.SetActive(false);
		}
	}
}
