/*
 * Moves each listed child sideways by a fraction of the root's x movement. Start fixes each
 * child's fraction once, by dividing the lowest bottom edge among its sprites by m_BottomY. Update
 * then multiplies the root's x change since the last seen position by that fraction and adds it to
 * each child.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fake3dObject : MonoBehaviour
{
	public GameObject m_RootObj;
	public List<GameObject> m_ChildObjList = new List<GameObject>();
	public float m_BottomY = -320f;
	
	Dictionary<GameObject, float> m_MultiplyValues = new Dictionary<GameObject, float>();
	float m_PrevRootPosX = 0f;
	
	void Start()
	{
		for (int i = 0; i < m_ChildObjList.Count; ++i)
		{
			GameObject termObj = m_ChildObjList[i];
			
			// Starts at +Infinity so that the first sprite's edge always wins the Mathf.Min.
			float localPosY = float.PositiveInfinity;
			UISprite[] termList = termObj.GetComponentsInChildren<UISprite>(true);
			for (int j = 0; j < termList.Length; ++j)
			{
				UISprite term = termList[j];
				
				float termY = 0f;
				// Finds the sprite's bottom edge from its pivot, taking localScale.y as the
				// sprite's height; any other pivot leaves the edge at 0.
				switch (term.pivot)
				{
				case UIWidget.Pivot.TopLeft:
				case UIWidget.Pivot.Top:
				case UIWidget.Pivot.TopRight:
					termY = term.transform.localPosition.y - term.transform.localScale.y;
					break;
					
				case UIWidget.Pivot.Left:
				case UIWidget.Pivot.Center:
				case UIWidget.Pivot.Right:
					termY = term.transform.localPosition.y - term.transform.localScale.y * 0.5f;
					break;
					
				case UIWidget.Pivot.BottomLeft:
				case UIWidget.Pivot.Bottom:
				case UIWidget.Pivot.BottomRight:
					termY = term.transform.localPosition.y;						
					break;
					
				default:
					break;
				}
				
				localPosY = Mathf.Min(localPosY, termY);
			}
			
			// This child's fraction of the root's movement, e.g. a lowest edge of -160 over -320
			// gives 0.5; a child listed twice makes Add throw.
			m_MultiplyValues.Add(termObj, localPosY / m_BottomY);
		}
		
		m_PrevRootPosX = m_RootObj.transform.localPosition.x;
	}
	
	void Update()
	{
		float curPosX = m_RootObj.transform.localPosition.x;
		if (m_PrevRootPosX != curPosX)
		{
			// Uses the change since the last seen x, e.g. the root moving from 10 to 30 shifts a
			// child with fraction 0.5 by 10.
			float diffX = curPosX - m_PrevRootPosX;
			
			foreach (KeyValuePair<GameObject, float> term in m_MultiplyValues)
			{
				Transform termTransform = term.Key.transform;
				
				Vector3 termLocalPos = termTransform.localPosition;
				termLocalPos.x += diffX * term.Value;
				termTransform.localPosition = termLocalPos;
			}
			
			m_PrevRootPosX = curPosX;
		}
	}
}
