/*
 * Slides an object in or out with its TweenPosition and keeps a shared screen cover active while
 * any behaviour using that cover is moving. A static registry maps each cover to the behaviours
 * currently tweening. setOpen and setClose add this one and show the cover. A finished tween or a
 * disable removes it, hides the cover once the set is empty, and runs the stored end callback
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SimpleComeOutBehaviour : MonoBehaviour
{
	public bool IsOpen;

	public GameObject m_ScreenCover;

	/// <summary>
	/// Shared by all instances. A cover's set is emptied but its dictionary entry is kept.
	/// </summary>
	private static Dictionary<GameObject, HashSet<SimpleComeOutBehaviour>> m_Registry = new Dictionary<GameObject, HashSet<SimpleComeOutBehaviour>>();

	private Action m_OnEndFunc;

	public Action OnEndOpenFunc
	{
		get;
		set;
	}

	public Action OnEndCloseFunc
	{
		get;
		set;
	}

	protected void Awake()
	{
		TweenPosition component = GetComponent<TweenPosition>();
		component.onFinished = delegate(UITweener tween)
		{
			Deregister();
		};
	}

	/// <summary>
	/// An object that starts closed is snapped to the tween's from position.
	/// </summary>
	protected void Start()
	{
		if (!IsOpen)
		{
			TweenPosition tween = GetComponent<TweenPosition>();
			tween.position = tween.from;
		}
	}

	public virtual void setOpen()
	{
		IsOpen = true;
		// The callback is captured when the call is made, so changing OnEndOpenFunc later does not
		// affect a tween already running.
		m_OnEndFunc = OnEndOpenFunc;
		Register();
		open(true);
	}

	public virtual void setClose()
	{
		IsOpen = false;
		m_OnEndFunc = OnEndCloseFunc;
		Register();
		open(false);
	}

	protected void open(bool flag)
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		tween.Play(flag);
		tween.Reset();
	}

	protected void Register()
	{
		if (m_ScreenCover != null)
		{
			HashSet<SimpleComeOutBehaviour> value = null;
			if (!m_Registry.TryGetValue(m_ScreenCover, out value))
			{
				value = new HashSet<SimpleComeOutBehaviour>();
				m_Registry.Add(m_ScreenCover, value);
			}
			value.Add(this);
			m_ScreenCover.SetActive(true);
		}
	}

	protected void Deregister()
	{
		if (m_ScreenCover != null)
		{
			HashSet<SimpleComeOutBehaviour> value = null;
			if (!m_Registry.TryGetValue(m_ScreenCover, out value))
			{
				m_ScreenCover.SetActive(false);
				return;
			}
			value.Remove(this);
			if (value.Count == 0)
			{
				m_ScreenCover.SetActive(false);
			}
		}
		if (m_OnEndFunc != null)
		{
			// The field is cleared before the call, so a later Deregister (for example from
			// OnDisable after the tween finishes) cannot run it again. A callback that starts a
			// new tween can also store a fresh one.
			Action onEndFunc = m_OnEndFunc;
			m_OnEndFunc = null;
			onEndFunc();
		}
	}

	protected void OnDisable()
	{
		Deregister();
	}
}
