using UnityEngine;

//! BattleLinePush 개체 제어용 컴포넌트
public class BattleLinePushComponent : MonoBehaviour
{
	/// <summary>
	/// Cached Transform slot; this component holds no other state.
	/// </summary>
	private Transform m_transform;							//!< Transform
}
