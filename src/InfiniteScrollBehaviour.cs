using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cycles the objects in m_ObjList through fixed slots by replaying a TweenPosition, pausing
/// m_Interval seconds between steps. Needs a TweenPosition on the same GameObject.
/// </summary>
public class InfiniteScrollBehaviour : MonoBehaviour
{
	// properties
	public List<GameObject> m_ObjList;
	public float m_Interval = 4.0f;

	// logic vars
	private bool m_IsInit;
	private TweenPosition m_TweenPostion;
	/// <summary>
	/// Slot positions taken once at Init; slot i always gets its object back from here, whatever
	/// object now fills it.
	/// </summary>
	private List<Vector3> m_ObjOriginPosList = new List<Vector3>();
	private bool m_bStopCmd;

	private int m_CurIdx;
	public System.Action<int> OnScrolledFunc { get; set; }

	private void Init()
	{
		if (!m_IsInit)
		{
			m_TweenPostion = GetComponent<TweenPosition>();
			// Every finished tween advances the index by one, so one tween leg equals one slot
			// step.
			m_TweenPostion.onFinished = (UITweener tween) => { OnScrolled(); };

			foreach (GameObject go in m_ObjList)
			{
				m_ObjOriginPosList.Add(go.transform.localPosition);
			}

			m_IsInit = true;
		}
	}

	private void OnScrolled()
	{
		// idx 및 포커스 갱신
		++m_CurIdx;
		// Wraps to the first object after the last one, so the banner loops without end.
		if (m_CurIdx >= m_ObjList.Count)
		{
			m_CurIdx = 0;
		}
		SetFoucs(m_CurIdx);

		// 최외곽의 객체가 멈출 때까지 이동해야 하므로 스크롤 끝나면 재생스톱
		m_TweenPostion.enabled = false;

		if (m_bStopCmd)
		{
			m_bStopCmd = false;
		}
		else
		{
			// 스크롤 끝나면 대기 후 재시작
			Invoke("ResumePlay", m_Interval);
		}
	}

	public void SetFoucs(int idx)
	{
		Init();

		// The loop below advances idx, so the focus is stored before it changes.
		m_CurIdx = idx;

		// 스크롤 영역은 이동될 버킷 위치로 이동
		transform.localPosition = m_TweenPostion.from;
		m_TweenPostion.Reset();

		// 스크롤 버킷들은 다시 원래 위치로
		for (int i = 0; i < m_ObjOriginPosList.Count; ++i)
		{
			// Puts the focused object in slot 0 and the rest after it in list order. With 3
			// objects and idx 1, slots get objects 1, 2, 0.
			var go = m_ObjList[idx++];
			go.transform.localPosition = m_ObjOriginPosList[i];

			if (idx >= m_ObjList.Count)
			{
				idx = 0;
			}
		}

		if (OnScrolledFunc != null)
		{
			// The loop has made a full turn by now, so the callback receives idx back at its
			// starting value.
			OnScrolledFunc(idx);
		}
	}

	/// <summary>
	/// A null startIdx keeps the current focus. The first step runs only after m_Interval, not at
	/// once.
	/// </summary>
	public void Play(int? startIdx = null)
	{
		// Drops a pending ResumePlay so calling Play twice does not schedule two steps.
		CancelInvoke();
		m_bStopCmd = false;

		if (startIdx == null)
		{
			startIdx = m_CurIdx;
		}

		SetFoucs((int)startIdx);

		m_TweenPostion.enabled = false;
		Invoke("ResumePlay", m_Interval);
	}

	public void Stop()
	{
		// interval 대기 중일 때는 바로
		// 프레임 도중 대기 상태 진입 시에도 바로
		if (IsInvoking("ResumePlay") && !m_TweenPostion.enabled)
		{
			CancelInvoke("ResumePlay");
			return;
		}

		// 스크롤 중일 때는 끝나면
		if (m_TweenPostion.enabled)
		{
			// A stop during a scroll takes effect in OnScrolled, so the banner never halts between
			// two slots.
			m_bStopCmd = true;
		}
	}

	private void ResumePlay()
	{
		m_TweenPostion.Play(true);
	}
}
