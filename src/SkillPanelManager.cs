/*
 * Shows a skill cut-in on the "SkillCard0" slot under "BattleSkillCards" and sequences what
 * follows. SetShowSkillEffect configures the slot's CBattleSkill and plays the character's skill
 * voice with SkillSpeechBubble as callback. After the card move time, it zooms the camera out
 * through ShowDirection. SetShowSkillEffectBar does the same setup but calls its own callback
 * instead of zooming. StartSkillEffect then shows both sides' effects and, half a second later,
 * runs the stored end action and hides the slots.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class SkillPanelManager : MonoBehaviour
{
	public const float c_fMainPosY = -20f;
	public const float c_fSubPosY = -60f;
	public const float c_fSkillCardSize = 252f;

	private static SkillPanelManager s_Instance;

	private Transform m_transform;
	private Transform ParentSkillCards;
	private float c_fOneSkillEffectTime = 0.5f;
	private float c_fSkillEffectPauseTime = 0.1f;
	private int nCount;
	private float CardMoveTime;
	private int m_nSkillEffectMaxCount;
	private UITweener.OnFinished EndZoomOutAction;
	private Action EndSkillDirectionAction;
	private Action EndShowEffectBarAction;

	public static SkillPanelManager Instance
	{
		get
		{
			return s_Instance;
		}
	}

	private void Awake()
	{
		s_Instance = this;
		m_transform = base.transform;
		ParentSkillCards = m_transform.Find("BattleSkillCards");
		// Hidden until a skill is shown; the Set* methods reactivate it.
		ParentSkillCards.gameObject.SetActive(false);
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
		s_Instance = null;
	}

	public void InitSkillCards()
	{
		for (int i = 0; i < ParentSkillCards.GetChildCount(); i++)
		{
			GameObject gameObject = ParentSkillCards.GetChild(i).gameObject;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Raises m_nSkillEffectMaxCount to the most shown effects on any active card of this player:
	/// cards with 2 and 3 shown effects give 3, and a higher earlier value is kept since the field
	/// is not reset here.
	/// </summary>
	private void SetTotalDirectionTime(User player)
	{
		Transform playerCardsParent = CardPanelManager.Instance.GetPlayerCardsParent(player);
		for (int i = 0; i < playerCardsParent.GetChildCount(); i++)
		{
			GameObject gameObject = playerCardsParent.GetChild(i).gameObject;
			if (!gameObject.activeSelf)
			{
				continue;
			}
			BattleCard component = gameObject.GetComponent<BattleCard>();
			int shownEffectCount = 0;
			foreach (SKCardEffect item in from p in component.m_CardInfo.ListSKEffect
			where p.IsEffectShow == true
			select p)
			{
				shownEffectCount++;
			}
			m_nSkillEffectMaxCount = Mathf.Max(shownEffectCount, m_nSkillEffectMaxCount);
		}
	}

	private void ShowDirection()
	{
		// Passes the EndZoomOut callback stored by SetShowSkillEffect to the zoom-out.
		BattleSceneManager.Instance.NormalZoomOut(EndZoomOutAction);
	}

	public void StartSkillEffect()
	{
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.UserPlayer);
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.RivalPlayer);
		StartCoroutine(ShowSkillEffect());
		StartCoroutine(EndDirection());
	}

	private IEnumerator ShowSkillEffect()
	{
		User UserPlayer = Singleton<BattleInfo>.Instance.UserPlayer;
		User RivalPlayer = Singleton<BattleInfo>.Instance.RivalPlayer;
		CardPanelManager.Instance.ShowSkillEffect(UserPlayer);
		CardPanelManager.Instance.ShowSkillEffect(RivalPlayer);
		yield return null;
	}

	private IEnumerator EndDirection()
	{
		// The end action fires after c_fOneSkillEffectTime, 0.5 seconds, then every skill card
		// child is hidden; ParentSkillCards itself stays active.
		yield return new WaitForSeconds(c_fOneSkillEffectTime);
		if (EndSkillDirectionAction != null)
		{
			EndSkillDirectionAction();
		}
		InitSkillCards();
	}

	public void SetShowSkillEffect(BattleCard SkillActionCard, Skill SkillInfo, UITweener.OnFinished EndZoomOut, Action EndSkill)
	{
		ParentSkillCards.gameObject.SetActive(true);
		GameObject gameObject = ParentSkillCards.Find("SkillCard0").gameObject;
		gameObject.SetActive(true);
		CBattleSkill component = gameObject.transform.Find("BattleSkill").GetComponent<CBattleSkill>();
		component.SkillIndex = SkillInfo.Sk_ID;
		component.SkillCard = SkillActionCard.m_CardInfo;
		component.SetBattleSkillEffect();
		CSoundManager.Instance.PlayBattleSkill(SkillActionCard.m_CardInfo.data.CharInfo.Ch_ID, 1, 2, SkillSpeechBubble);
		CardMoveTime = component.CardMoveTotalTime;
		EndZoomOutAction = EndZoomOut;
		EndSkillDirectionAction = EndSkill;
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.UserPlayer);
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.RivalPlayer);
		// Cancelling first leaves only one pending ShowDirection, so a quick second skill restarts
		// the delay rather than zooming twice.
		if (IsInvoking("ShowDirection"))
		{
			CancelInvoke("ShowDirection");
		}
		// CardMoveTime is read from the configured CBattleSkill, so the delay matches that
		// component's CardMoveTotalTime.
		Invoke("ShowDirection", CardMoveTime);
	}

	public void SkillSpeechBubble(string SoundName)
	{
		CBattleSkill component = ParentSkillCards.Find("SkillCard0").Find("BattleSkill").GetComponent<CBattleSkill>();
		BattleSceneManager.Instance.CreateSpeechBubble(component.m_BubbleParent, 0f, 0f, true, SoundName);
	}

	public void SetShowSkillEffectBar(BattleCard SkillActionCard, Skill SkillInfo, Action EndShowEffectBar)
	{
		ParentSkillCards.gameObject.SetActive(true);
		GameObject gameObject = ParentSkillCards.Find("SkillCard0").gameObject;
		gameObject.SetActive(true);
		CBattleSkill component = gameObject.transform.Find("BattleSkill").GetComponent<CBattleSkill>();
		component.SkillIndex = SkillInfo.Sk_ID;
		component.SkillCard = SkillActionCard.m_CardInfo;
		component.SetBattleSkillEffect();
		CSoundManager.Instance.PlayBattleSkill(SkillActionCard.m_CardInfo.data.CharInfo.Ch_ID, 1, 2, SkillSpeechBubble);
		CardMoveTime = component.CardMoveTotalTime;
		EndShowEffectBarAction = EndShowEffectBar;
		// The card's EndSetTargetEffectBar is cleared; completion here is reported through
		// EndShowEffectBar instead.
		SkillActionCard.EndSetTargetEffectBar = null;
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.UserPlayer);
		SetTotalDirectionTime(Singleton<BattleInfo>.Instance.RivalPlayer);
		// A pending zoom-out and any EndShowEffectBar already queued are cancelled here.
		if (IsInvoking("ShowDirection"))
		{
			CancelInvoke("ShowDirection");
		}
		if (IsInvoking("EndShowEffectBar"))
		{
			CancelInvoke("EndShowEffectBar");
		}
		Invoke("EndShowEffectBar", CardMoveTime);
	}

	private void EndShowEffectBar()
	{
		// Runs the callback given to the latest SetShowSkillEffectBar call, CardMoveTime seconds
		// after it.
		if (EndShowEffectBarAction != null)
		{
			EndShowEffectBarAction();
		}
	}
}
