/*
 * Base MonoBehaviour for the tutorial step classes. Subclasses hook Unity callbacks, call
 * ShowState to toggle the manager's current object, and may override the two empty exception
 * hooks.
 */
using UnityEngine;

//---------------------------------------------------------
public class TutorialState : MonoBehaviour
{
    /// <summary>
    /// Holds whatever SetVal was last given.
    /// </summary>
    public object m_Value;

	//---------------------------------------------------------
	public virtual void ShowState( bool bShow )
	{
		SingletonBehaviour<TutorialManager>.Instance.SetActiveCurrentObject( bShow );
	}

	//---------------------------------------------------------
	public void SetVal(object val)
	{
		m_Value = val;
	}

	//---------------------------------------------------------
	public virtual void ExecuteException()
	{
		
	}

	//---------------------------------------------------------
	public virtual void ExecuteExceptionAI()
	{
		
	}
}
