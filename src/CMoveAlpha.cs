/*
 * Holds a position tween, an alpha tween and two durations; Awake does nothing.
 */
using UnityEngine;

public class CMoveAlpha : MonoBehaviour
{
    public TweenPosition m_TweenPosition;
    public TweenAlpha m_TweenAlpha;

    public float m_fMoveTime;
    public float m_fAlphaTime;

	void Awake()
    {

	}
}
