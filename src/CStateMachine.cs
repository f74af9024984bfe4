/*
 * Keeps one state component of type T on a target GameObject, replacing it by type name and
 * remembering the previous one.
 */
using UnityEngine;

// T : 상태로 붙일 Component 타입
public class CStateMachine<T> where T : UnityEngine.Component
{
	private GameObject	m_MachineObject;
	private T			m_CurrentState;
	private T			m_PrevState;

	public T CurrentState
	{
		get { return m_CurrentState; }
		set { m_CurrentState = value; }
	}
	public T PrevState
	{
		get { return m_PrevState; }
		set { m_PrevState = value; }
	}

	public CStateMachine(GameObject TargetObject)
	{
		m_MachineObject = TargetObject;
	}

	public T ChangeState(string ChangeState)
	{
		m_PrevState = m_CurrentState;
		if (m_MachineObject.GetComponent<T>() != null)
		{
			T SuccessState = m_MachineObject.GetComponent<T>();
			// DestroyImmediate removes the old state at once, so PrevState then refers to a
			// destroyed component.
			GameObject.DestroyImmediate(SuccessState);
		}
		// The component added by name is cast to T.
		m_CurrentState = (T)m_MachineObject.AddComponent(ChangeState);
		return m_CurrentState;
	}
}
