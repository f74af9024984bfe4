/*
 * Plays one card-reveal flight. Create sets the sprites for the rarity, aims the path and starts
 * the star effect. When the stars finish, StartMove runs the transform tween in slow motion while
 * the fly ball fades in, and MoveRoutine brings the speed back to normal. When the tween ends,
 * OnCrash triggers shake, vibration, effects, the splash callback and the GP effect, scaled by
 * rarity step. Awake must wire these callbacks before Create is used, and Clear hides everything
 * again.
 */
using UnityEngine;
using System;

public class GachaShipBehaviour : MonoBehaviour
{
	#region Field
	public UISpriteAnimationInstant m_StarEff;
	public UISprite m_FlyBallNormal;
	public UISprite m_FlyBallSpecial;
	public UISprite m_StopBallSpr;
	public UISpriteAnimationInstant m_ShockEff;
	public UISpriteAnimationInstant m_SteamEff;
	public UISpriteAnimationInstant m_WindowEff;
	public UISpriteAnimationInstant m_FullbodyEff;
	public TweenAlpha m_GpEff;
	public TweenTransform m_TwTrans;

	/// <summary>
	/// StartMove multiplies the tween duration by 7.5. MoveRoutine restores it once tweenFactor
	/// passes 0.4.
	/// </summary>
	static float m_SlowMotionRate = 7.5f;
	static float m_SlowMotionSection = 0.4f;
	#endregion

	#region Property
	private UISprite FlyBallSpr { get; set; }
	private int RarityStep { get; set; }
	/// <summary>
	/// Step 4 and above selects the special fly ball, blue stars and the special sounds.
	/// </summary>
	private bool IsSpecialRarity { get { return RarityStep >= 4; } }
	private CCameraShake Shake { get; set; }
	private Action SplashEffectFunc { get; set; }
	private float DefaultMoveDuration { get; set; }
	private int Gp { get; set; }
	#endregion

	#region Method
	void Awake()
	{
		m_TwTrans.onFinished = delegate(UITweener tween)
		{
			OnCrash();
		};
		
		DefaultMoveDuration = m_TwTrans.duration;

		m_StarEff.OnFinished = delegate() {
			Invoke("StartMove", 0.4f);
		};
		m_WindowEff.OnFinished = delegate() {
			m_WindowEff.Invoke("Reset", 1f);
		};
		m_FullbodyEff.OnFinished = delegate() {
			m_FullbodyEff.Invoke("Reset", 1f);
		};
		m_GpEff.onFinished = delegate(UITweener tween)
		{
			tween.gameObject.SetActive(false);
		};
	}

	public void Create(int rarity, Transform from, Transform to, CCameraShake shake, Action splashEffectFunc, int gp)
	{
		gameObject.SetActive(true);

		Gp = gp;

		int step;
		m_StopBallSpr.spriteName = Singleton<ResourceManager>.Instance.GetGachaStopBallSprName(rarity, out step);
		m_StopBallSpr.MakePixelPerfect();
		RarityStep = step;
		Shake = shake;
		SplashEffectFunc = splashEffectFunc;

		if(!IsSpecialRarity)
		{
			FlyBallSpr = m_FlyBallNormal;
			// Normal balls pick their sprite by step, so step 2 gives "flyball_2".
			FlyBallSpr.spriteName = string.Format("flyball_{0}", RarityStep);
		}
		else
			FlyBallSpr = m_FlyBallSpecial;
			
		// 목표와 좌표차이의 각도 계산
		Vector2 posDiff = from.localPosition - to.localPosition;
		// Vector2.Angle is unsigned (0 to 180), so paths mirrored across the horizontal get the
		// same angle.
		float angle = Vector2.Angle(Vector2.right, posDiff);
			
		// 목표와 좌표차이의 각도로 로테이션
		Quaternion rot = Quaternion.AngleAxis(angle, Vector3.forward);
		// Both ends get the same rotation, so the rotation stays constant while the tween runs.
		to.localRotation = from.localRotation = rot;

		TweenTransform tween = m_TwTrans;
		tween.from = from;
		tween.to = to;

		Transform myTrans = transform;
		myTrans.localPosition = from.localPosition;
		myTrans.localScale = Vector3.one;
		myTrans.localRotation = Quaternion.identity;

		m_StarEff.namePrefix = IsSpecialRarity ? "star_blue" : "star_yellow";
		m_StarEff.Reset();

		CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_fly" : "snd_card_normal_fly");
	}

	void StartMove()
	{
		FlyBallSpr.gameObject.SetActive(true);

		// Set before Reset and Play so that the first part of the flight runs slowly.
		m_TwTrans.duration = DefaultMoveDuration * m_SlowMotionRate;

		m_TwTrans.Reset();
		m_TwTrans.Play(true);

		// The ball starts invisible, and MoveRoutine fades it in.
		FlyBallSpr.alpha = 0f;

		// Stops a routine left over from an earlier flight so that two routines don't drive the
		// alpha at once.
		StopAllCoroutines();
		StartCoroutine(MoveRoutine(m_TwTrans));
	}

	System.Collections.IEnumerator MoveRoutine(TweenTransform tween)
	{
		while(tween.tweenFactor <= m_SlowMotionSection)
		{
			// Alpha rises linearly across the slow section: at tweenFactor 0.2 it is 0.2 / 0.4 =
			// 0.5.
			float factor = Mathf.Clamp01(tween.tweenFactor / m_SlowMotionSection);
			FlyBallSpr.alpha = factor;

			yield return null;
		}

		FlyBallSpr.alpha = 1f;
		// From here on the remaining part of the tween runs at the normal duration.
		tween.duration = DefaultMoveDuration;

		CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_burst_part1" : "snd_card_normal_burst_part1");
	}

	public void Clear()
	{
		m_FlyBallNormal.gameObject.SetActive(false);
		m_FlyBallSpecial.gameObject.SetActive(false);

		m_StopBallSpr.gameObject.SetActive(false);

		m_ShockEff.enabled = false;
		m_ShockEff.gameObject.SetActive(false);

		m_SteamEff.enabled = false;
		m_SteamEff.gameObject.SetActive(false);

		m_WindowEff.CancelInvoke();
		m_WindowEff.enabled = false;
		m_WindowEff.gameObject.SetActive(false);

		m_FullbodyEff.CancelInvoke();
		m_FullbodyEff.enabled = false;
		m_FullbodyEff.gameObject.SetActive(false);

		m_GpEff.enabled = false;
		m_GpEff.gameObject.SetActive(false);

		gameObject.SetActive(false);
	}

	void OnCrash()
	{
		m_StopBallSpr.gameObject.SetActive(true);

		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		FlyBallSpr.gameObject.SetActive(false);

		m_ShockEff.Reset();

		Shake.enabled = true;
		Shake.transform.localPosition = Vector3.zero;
		// Step 4 and steps 3 use the two Shake calls, and steps 1 and 2 use a short StartShake.
		// Any other step gets no shake.
		switch(RarityStep)
		{
			case 4:
				Shake.Shake(true);
				break;
			case 3:
				Shake.Shake(false);
				break;
			case 1:
			case 2:
				Shake.StartShake(0.05f);
				break;
		}

		// Step 4 and above adds vibration, if the option is on, and the full-body effect. Steps 2
		// and 3 get the window effect. Step 3 and above also gets steam and the splash callback.
		if(RarityStep >= 4)
		{
			if(Singleton<OptionManager>.Instance.Vibration)
				Handheld.Vibrate();
			m_FullbodyEff.Reset();
		}
		else if(RarityStep >= 2)
		{
			m_WindowEff.Reset();
		}

		if(RarityStep >= 3)
		{
			m_SteamEff.Reset();

			if(SplashEffectFunc != null)
				SplashEffectFunc();
		}

		// Shown only for a positive gp. The Awake callback hides it when the fade ends.
		if(Gp > 0)
		{
			m_GpEff.gameObject.SetActive(true);
			TweenPosition tweenPos = m_GpEff.GetComponent<TweenPosition>();
			tweenPos.Play(true);
			tweenPos.Reset();
			m_GpEff.Play(true);
			m_GpEff.Reset();
		}

		CSoundManager.Instance.PlaySound(IsSpecialRarity ? "snd_card_special_burst_part2" : "snd_card_normal_burst_part2");
	}
	#endregion
}
