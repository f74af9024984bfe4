/*
 * Drives the post-battle result popup. Awake picks one of three modes: colosseum when BattleMatch
 * is a CMatch or RMatch, league when the content type is LEAGUE, and a normal stage otherwise.
 * Start fills the card panel and schedules, by name, the matching show method 2.45 seconds later;
 * that method animates experience, the next-level distance, the level bar and, by mode, gold,
 * reward boxes, colosseum scores or league rewards. Taps and the back key go through
 * AlphaClearPopupBtnClick, which first reveals reward boxes and then calls HomeBtnClick.
 * HomeBtnClick is re-entered as the close callback of each interstitial popup it opens (new card,
 * friend, all-star warning) and leaves for the main scene once none remain. ShowPopupInfoInvoke,
 * nBoxCount and the Reward arrays are the state these steps share, and SetRealData copies the real
 * player assets into the displayed Effect values once the old ones are no longer needed.
 */
using UnityEngine;

using System.Collections;

public class BattleClearPopup : MonoBehaviour
{
	private Transform m_transform;

	/// <summary>
	/// Number of reward boxes to show and reveal. SetRewardBoxID fills it for normal stages and a
	/// colosseum champion win sets it to 1; otherwise it stays 0, which makes the first tap go
	/// straight to HomeBtnClick. It also bounds the CheckNewCard scan.
	/// </summary>
	private int nBoxCount;

	/// <summary>
	/// Foreground x scale of ProgressBarExp, read in Awake before any slider animation and passed
	/// to UIUtil.GetSlicedProgressBarValue as the bar's full length.
	/// </summary>
	private float m_fProgressBarFullSize;

	/// <summary>
	/// Box width and gap used to centre the visible boxes; neighbouring boxes are 106 + 14 = 120
	/// units apart.
	/// </summary>
	private float BoxSize = 106.0f;
	private float BoxSpace = 14.0f;

	/// <summary>
	/// Delay before every first count-up, count-down and bar animation in the show methods.
	/// ExpProgressBarFull and EndDecreaseLabel reuse it as the duration of their second, shorter
	/// animation, which runs with no delay.
	/// </summary>
	private const float c_fDelayTime = 0.3f;
	/// <summary>
	/// Duration of the first count and bar animations.
	/// </summary>
	private const float c_fTotalTime = 1.0f;

	/// <summary>
	/// Box0 to Box4 in the popup match these five slots; every per-box loop and all four reward
	/// arrays use this bound.
	/// </summary>
	private const int c_nMaxBox = 5;
	/// <summary>
	/// Per-slot reward data copied from BattleInfo. Type 0 is a character card and type 1 an item
	/// shown as a spirit stone. RewardPlusType 1 to 4 picks the +1 stat in CheckNewCard, and
	/// RewardIsNew equal to 1 marks a card to open in the card info popup on exit.
	/// </summary>
	private byte[] RewardType = new byte[c_nMaxBox];
	private int[] RewardID = new int[c_nMaxBox];
	private byte[] RewardPlusType = new byte[c_nMaxBox];
	private byte[] RewardIsNew = new byte[c_nMaxBox];

	public Transform ParentClearPopup;

	public BattleClearCardContentsPanel CardContentsPanel;

	/// <summary>
	/// m_bShowedItem turns true when a reveal coroutine starts, and m_bEndShowedItem turns true
	/// once it has stepped through every box. Together they make the first tap start the reveal,
	/// make taps during the reveal do nothing, and send a later tap home.
	/// </summary>
	private bool m_bShowedItem = false;
	private bool m_bEndShowedItem = false;

	/// <summary>
	/// One-shot guards for the all-star warning and the friend popup, plus the slot from which
	/// CheckNewCard resumes, so that re-entering HomeBtnClick shows each interstitial at most once.
	/// </summary>
	private bool m_bPlayedAllStarWarnig = false;
	private int m_NextCheckNewCardIdx = 0;
	private bool m_bShowedFriendWnd = false;
	/// <summary>
	/// Time counter reset on enable and disable; FixUpdate adds Time.fixedDeltaTime to it and
	/// clears ShowPopupInfoInvoke once it passes 5 seconds.
	/// </summary>
	private float m_fExceptionShow = 0.0f;
	/// <summary>
	/// While true, AlphaClearPopupBtnClick and HomeBtnClick return at once. The same-level branch
	/// of each show method clears it straight away; after a level-up it stays set until
	/// ExpProgressBarFull runs at the end of the first bar animation.
	/// </summary>
	private bool ShowPopupInfoInvoke = true;

	/// <summary>
	/// Registers with AppBackButtonManager so the device back key reaches AppBackButtonClick while
	/// the popup is enabled; OnDisable removes the registration again.
	/// </summary>
	private void OnEnable()
	{
		AppBackButtonManager.Instance.AddObject(this);
		m_fExceptionShow = 0.0f;
	}

	private void OnDisable()
	{
		AppBackButtonManager.Instance.RemoveObject(this);
		m_fExceptionShow = 0.0f;
	}

	/// <summary>
	/// Mode selection here must agree with Start and HomeBtnClick, which test the same conditions.
	/// Colosseum is tested before the LEAGUE content type, so a CMatch or RMatch battle is always
	/// treated as colosseum.
	/// </summary>
	private void Awake()
	{
		m_transform = transform;

		// Read once, before any CSmoothIncreaseUISlider has changed the foreground scale.
		m_fProgressBarFullSize = m_transform.Find("ClearPopup").Find("ProgressBarExp").Find("Foreground").localScale.x;
		
		SetStaticText();

		// Colosseum and league both hide the five top-level boxes, the BGTopClear banner and
		// GroupGold; their own reward groups are filled later by their show methods.
		if (Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch)
		{
			SetColosseumReward();
		}

		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
		{
			SetPVPReward();
		}

		else
		{
			// Only the normal-stage path loads reward slots, so nBoxCount stays 0 in colosseum and
			// league unless ColosseumSetShowPopupInfo sets it for a champion win.
			SetRewardBoxID();
			Transform groupColosseum = ParentClearPopup.Find("GroupColosseum");
			groupColosseum.gameObject.SetActive(false);
		}

		// Blocks taps until the chosen show method has started its animations.
		ShowPopupInfoInvoke = true;
	}

	private void FixUpdate()
	{
		m_fExceptionShow += Time.fixedDeltaTime;
		// 예외 처리
		if (m_fExceptionShow > 5.0f)
		{
			if (ShowPopupInfoInvoke == true)
			{
				ShowPopupInfoInvoke = false;
			}				
		}
	}
	private void Start()
	{
		// The card panel gets the team index and the experience reported by the mode: get_exp for
		// colosseum, earn_exp for league, and ExpTeamGained otherwise.
		CardContentsPanel.gameObject.SetActive(true);
		if (Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<ColosseumManager>.Instance.CompleteMsg.get_exp);
			// Invoke finds the method by its string name, so any rename of
			// ColosseumSetShowPopupInfo, PVPSetShowPopupInfo or SetShowPopupInfo must be matched
			// in these three calls; each one shows the result popup 2.45 seconds after Start.
			Invoke("ColosseumSetShowPopupInfo", 2.45f);
		}

		else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
			Invoke("PVPSetShowPopupInfo", 2.45f);
		}
		else
		{
			CardContentsPanel.SetData(Singleton<BattleInfo>.Instance.SelectedTeamIdx, Singleton<BattleInfo>.Instance.ExpTeamGained);
			Invoke("SetShowPopupInfo", 2.45f);
		}
	}

	/// <summary>
	/// Fills the two fixed captions from DBManager text keys. It runs in Awake for every mode,
	/// including colosseum and league, which then hide GroupGold.
	/// </summary>
	private void SetStaticText()
	{
		Transform groupExp = ParentClearPopup.Find("GroupExp");
		UILabel labelNextExpText = groupExp.Find("LabelNextExpText").GetComponent<UILabel>();
		labelNextExpText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_exp_next");

		Transform groupGold = ParentClearPopup.Find("GroupGold");
		UILabel labelHaveGoldText = groupGold.Find("LabelHaveGoldText").GetComponent<UILabel>();
		labelHaveGoldText.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_result_gold");
	}

	/// <summary>
	/// Copies all five slots regardless of nBoxCount; later, only slots below nBoxCount with a
	/// non-zero RewardID are shown.
	/// </summary>
	private void SetRewardBoxID()
	{
		CBattleGameContent battleGameContent = BattlePlayManager.Instance.GetGameContent(ePLAYER.PLAYER_USER);
		
		nBoxCount = Singleton<BattleInfo>.Instance.GetRewardCardCount();

		RewardType[0] = Singleton<BattleInfo>.Instance.GetRewardType(0);
		RewardType[1] = Singleton<BattleInfo>.Instance.GetRewardType(1);
		RewardType[2] = Singleton<BattleInfo>.Instance.GetRewardType(2);
		RewardType[3] = Singleton<BattleInfo>.Instance.GetRewardType(3);
		RewardType[4] = Singleton<BattleInfo>.Instance.GetRewardType(4);

		RewardID[0] = Singleton<BattleInfo>.Instance.GetRewardID(0);
		RewardID[1] = Singleton<BattleInfo>.Instance.GetRewardID(1);
		RewardID[2] = Singleton<BattleInfo>.Instance.GetRewardID(2);
		RewardID[3] = Singleton<BattleInfo>.Instance.GetRewardID(3);
		RewardID[4] = Singleton<BattleInfo>.Instance.GetRewardID(4);

		RewardPlusType[0] = Singleton<BattleInfo>.Instance.GetRewardPlusType(0);
		RewardPlusType[1] = Singleton<BattleInfo>.Instance.GetRewardPlusType(1);
		RewardPlusType[2] = Singleton<BattleInfo>.Instance.GetRewardPlusType(2);
		RewardPlusType[3] = Singleton<BattleInfo>.Instance.GetRewardPlusType(3);
		RewardPlusType[4] = Singleton<BattleInfo>.Instance.GetRewardPlusType(4);

		RewardIsNew[0] = Singleton<BattleInfo>.Instance.GetRewardIsNew(0);
		RewardIsNew[1] = Singleton<BattleInfo>.Instance.GetRewardIsNew(1);
		RewardIsNew[2] = Singleton<BattleInfo>.Instance.GetRewardIsNew(2);
		RewardIsNew[3] = Singleton<BattleInfo>.Instance.GetRewardIsNew(3);
		RewardIsNew[4] = Singleton<BattleInfo>.Instance.GetRewardIsNew(4);
	}

	private void SetColosseumReward()
	{
		for (int i = 0; i < c_nMaxBox; ++i)
		{
			ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject.SetActive(false);
		}

		ParentClearPopup.Find("BGTopClear").gameObject.SetActive(false);
		ParentClearPopup.Find("GroupGold").gameObject.SetActive(false);
	}

	/// <summary>
	/// Hides the same objects as SetColosseumReward; league rewards go into GroupPVP in
	/// PVPSetShowPopupInfo.
	/// </summary>
	private void SetPVPReward()
	{
		for (int i = 0; i < c_nMaxBox; ++i)
		{
			ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject.SetActive(false);
		}

		ParentClearPopup.Find("BGTopClear").gameObject.SetActive(false);
		ParentClearPopup.Find("GroupGold").gameObject.SetActive(false);
	}

	private void SetProgressBar(Transform ParentSlider, int Current, int Max)
	{
		UISlider slider = ParentSlider.GetComponent<UISlider>();
		slider.sliderValue = (float)Current / (float)Max;
	}

	/// <summary>
	/// Normal-stage result. Experience, next-level distance and the level bar animate from the
	/// pre-battle totals to the current ones, gold counts up, and the filled reward boxes are laid
	/// out face down.
	/// </summary>
	private void SetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);

		Transform groupExp = ParentClearPopup.Find("GroupExp");

		// Cumulative experience needed for the displayed level and for the next one; the bar shows
		// progress between the two.
		int reqExpLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int reqExpLevelPlus = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel labelExp = groupExp.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum increaseExp = (CGraduallyIncreaseNum)labelExp.gameObject.AddComponent("CGraduallyIncreaseNum");
		// Gained experience counts up from 0, starting after c_fDelayTime and running over
		// c_fTotalTime.
		increaseExp.SetIncreaseNumber(0, (int)Singleton<BattleInfo>.Instance.ExpTeamGained, c_fTotalTime, c_fDelayTime, null, null);

		UILabel labelDistanceExp = groupExp.Find("LabelDistanceExp").GetComponent<UILabel>();

		// EffectHomeLv is the level still on screen and AssetInfo.HomeLv is the real one. If they
		// differ, the battle raised the level, so the distance and the bar run only to the end of
		// the old level and the end callbacks finish the rest.
		if (SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv)
		{
			// Example: with reqExpLevelPlus 200, HomeExp 230 and 50 gained, the pre-battle total
			// is 180. The distance therefore runs from 20 down to 0, and then EndDecreaseLabel
			// starts the new level's count.
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (int)Singleton<BattleInfo>.Instance.ExpTeamGained);
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, 0, c_fTotalTime, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			// Bar values are relative to the start of the displayed level. With reqExpLevel 100,
			// the bar runs from 180 - 100 = 80 toward 230 - 100 = 130 of a fullValue of 100;
			// ExpProgressBarFull then continues on the new level's scale.
			float startValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (ulong)Singleton<BattleInfo>.Instance.ExpTeamGained) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			increaseProgressBar.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			// Same level: the distance runs from the gap before the battle to the gap now.
			// Example: reqExpLevelPlus 200, HomeExp 150 and 30 gained give 200 - 120 = 80 down to
			// 200 - 150 = 50.
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (int)Singleton<BattleInfo>.Instance.ExpTeamGained);
			int nextDistanceExp = reqExpLevelPlus - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, nextDistanceExp, c_fTotalTime, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			// Continuing the example with reqExpLevel 100: startValue 20, endValue 50, fullValue
			// 100.
			float startValue = (int)((ulong)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (ulong)Singleton<BattleInfo>.Instance.ExpTeamGained) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			// EndProgress stops the experience progress sound started just below, and input is
			// released right away in this branch.
			increaseProgressBar.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}

		CSoundManager.Instance.PlayExpProgressSound();

		Transform groupGold = ParentClearPopup.Find("GroupGold");

		UILabel labelGold = groupGold.Find("LabelGold").GetComponent<UILabel>();
		CGraduallyIncreaseNum increaseGold = (CGraduallyIncreaseNum)labelGold.gameObject.AddComponent("CGraduallyIncreaseNum");
		// Gold gained counts up from 0, while held gold counts from its pre-battle value Gold -
		// GoldGained up to Gold.
		increaseGold.SetIncreaseNumber64(0, Singleton<BattleInfo>.Instance.GoldGained, c_fTotalTime, c_fDelayTime, null, null);

		UILabel labelHaveGold = groupGold.Find("LabelHaveGold").GetComponent<UILabel>();
		increaseGold = (CGraduallyIncreaseNum)labelHaveGold.gameObject.AddComponent("CGraduallyIncreaseNum");
		increaseGold.SetIncreaseNumber64(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold - Singleton<BattleInfo>.Instance.GoldGained, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold, c_fTotalTime, c_fDelayTime, null, null);
	
		// Left x of the first box, chosen so that nBoxCount boxes of width BoxSize with gap
		// BoxSpace are centred on -2.0. Box i sits at posStartX + i * 120, so box 2 is at
		// posStartX + 240.
		float posStartX = UIUtil.GetFirstPositionByCenterAlign(-2.0f, BoxSize, nBoxCount, BoxSpace);

		for (int i = 0; i < c_nMaxBox; ++i)
		{
			GameObject goBox = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;

			// Slots past nBoxCount, or with a RewardID of 0, are hidden.
			if (i < nBoxCount && RewardID[i] != 0)
			{
				goBox.SetActive(true);
				
				goBox.transform.localPosition = new Vector3(posStartX + i * BoxSize + i * BoxSpace, goBox.transform.localPosition.y, goBox.transform.localPosition.z);
				
				byte type = RewardType[i];
				// Type 0 is a character card. The box back sprite follows the card's Ch_Value, and
				// the thumbnail is set now, but its rarity stars stay disabled until a reveal
				// coroutine turns RarityStarsHelper back on.
				if (type == 0)
				{
					Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(RewardID[i]);

					goBox.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(character.Ch_Value);

					UISprite thumUISprite = goBox.transform.Find("Texture").Find("Character").GetComponent<UISprite>();
					thumUISprite.gameObject.SetActive(true);
					Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(thumUISprite, character, true);
					RarityStarsHelper rsh = thumUISprite.transform.parent.GetComponent<RarityStarsHelper>();
					if(rsh != null)
						rsh.enabled = false;
					UILabel labelRewardPlusType = goBox.transform.Find("PlusCntLabel").GetComponent<UILabel>();
					TweenAlpha TweenAlphaPlusCntLabel = labelRewardPlusType.GetComponent<TweenAlpha>();
					// A non-zero RewardPlusType shows a pulsing "+1"; CheckNewCard turns the
					// values 1 to 4 into the matching stat bonus.
					if (RewardPlusType[i] > 0)
					{
						labelRewardPlusType.text = "+1";
						TweenAlphaPlusCntLabel.Play(true);
						TweenAlphaPlusCntLabel.Reset();
					}	
					else
					{
						labelRewardPlusType.text = string.Empty;
						TweenAlphaPlusCntLabel.enabled = false;
					}

					TweenAlphaPlusCntLabel = goBox.transform.Find("IsNew").GetComponent<TweenAlpha>();
					// Only the value 1 counts as new, the same test CheckNewCard uses to open the
					// card popup on exit.
					if (RewardIsNew[i] == 1)
					{
						TweenAlphaPlusCntLabel.gameObject.SetActive(true);
						TweenAlphaPlusCntLabel.Play(true);
						TweenAlphaPlusCntLabel.Reset();
					}
					else
					{
						TweenAlphaPlusCntLabel.gameObject.SetActive(false);
						TweenAlphaPlusCntLabel.enabled = false;
					}
				}
				else if (type == 1)
				{
					Item item = SingletonBehaviour<DBManager>.Instance.GetItem(RewardID[i]);

					goBox.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(item.It_Value);

					SpiritStoneBehaviour spiritStoneBehaviour = goBox.transform.Find("Texture").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>();
					spiritStoneBehaviour.StoneInfo = new SpiritStone(0, item.Key, 0);

					UILabel labelRewardPlusType = goBox.transform.Find("PlusCntLabel").GetComponent<UILabel>();
					TweenAlpha TweenAlphaPlusCntLabel = labelRewardPlusType.GetComponent<TweenAlpha>();
					labelRewardPlusType.text = string.Empty;
					TweenAlphaPlusCntLabel.enabled = false;
					TweenAlphaPlusCntLabel = goBox.transform.Find("IsNew").GetComponent<TweenAlpha>();
					TweenAlphaPlusCntLabel.gameObject.SetActive(false);
					TweenAlphaPlusCntLabel.enabled = false;
				}
			}
			else
			{
				goBox.SetActive(false);
			}
		}

		// Passes the stage result to the current tutorial state's m_Value, but only when a
		// TutorialManager exists.
		if(TutorialManager.CreateInstance)
		{
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = (int)BattlePlayManager.Instance.StageResult;
		}
	}

	/// <summary>
	/// Colosseum result. The experience animation matches SetShowPopupInfo but uses get_player_exp;
	/// after it come the match number, the best and current scores, and the champion or normal
	/// reward group.
	/// </summary>
	private void ColosseumSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);

		Transform groupExp = ParentClearPopup.Find("GroupExp");

		int reqExpLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int reqExpLevelPlus = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel labelExp = groupExp.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum increaseExp = (CGraduallyIncreaseNum)labelExp.gameObject.AddComponent("CGraduallyIncreaseNum");
		increaseExp.SetIncreaseNumber(0, Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp, c_fTotalTime, c_fDelayTime, null, null);
		Debug.Log(Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);
		UILabel labelDistanceExp = groupExp.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv)
		{
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, 0, c_fTotalTime, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float startValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			increaseProgressBar.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp);
			int nextDistanceExp = reqExpLevelPlus - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, nextDistanceExp, c_fTotalTime, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float startValue = (int)(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			increaseProgressBar.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}
		// 콜로세움 관련한 곳임을 확인함.
		Transform groupColosseum = ParentClearPopup.Find("GroupColosseum");
		groupColosseum.gameObject.SetActive(true);

		// The scheduled match is looked up by BattleMatchId and cast to CMatch for its
		// match_number and, for a normal win, its match_reward.
		CMatch casted = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.BattleMatchId) as CMatch;
		
		UILabel labelBattle = groupColosseum.Find("LabelBattle").GetComponent<UILabel>();
		labelBattle.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_order_game"), casted.match_number);

		Transform groupScore = groupColosseum.Find("GroupScore");

		UILabel labelBestScore = groupScore.Find("LabelBestScore").GetComponent<UILabel>();
		labelBestScore.text = Singleton<ColosseumManager>.Instance.HighScore.ToString();

		UILabel labelScore = groupScore.Find("LabelScore").GetComponent<UILabel>();
		labelScore.text = Singleton<ColosseumManager>.Instance.Score.ToString();

		Transform rewardGraud = groupColosseum.Find("Reward");
		rewardGraud.gameObject.SetActive(true);

		// Exactly one of CHAMPION and NORMAL is active, chosen by BattleChamp.
		rewardGraud.Find("CHAMPION").gameObject.SetActive(Singleton<ColosseumManager>.Instance.BattleChamp);
		rewardGraud.Find("NORMAL").gameObject.SetActive(!Singleton<ColosseumManager>.Instance.BattleChamp);

		// Rewards show only on a win; any other result hides the whole Reward group.
		if (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN)
		{
			int rewardCard = 0;
			
			if (Singleton<ColosseumManager>.Instance.BattleChamp == true)
			{
				Transform boxObject = rewardGraud.Find("CHAMPION").Find("Box0");

				// A champion win fills slot 0 and sets nBoxCount to 1. The first tap then runs
				// ShowRewardBoxColosseum, and CheckNewCard in HomeBtnClick can open the card when
				// RewardIsNew[0] is 1.
				RewardType[0] = (byte)Singleton<ColosseumManager>.Instance.CompleteMsg.get_type;
				byte type = RewardType[0];
				RewardID[0] = Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id;
				nBoxCount = 1;

				if (type == 0)
				{
					Character character = SingletonBehaviour<DBManager>.Instance.GetCharacter(Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id);

					boxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(character.Ch_Value);

					UISprite thumUISprite = boxObject.transform.Find("Texture").Find("Character").GetComponent<UISprite>();
					thumUISprite.gameObject.SetActive(true);
					Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(thumUISprite, character, true);
					RarityStarsHelper rsh = thumUISprite.transform.parent.GetComponent<RarityStarsHelper>();
					if(rsh != null)
						rsh.enabled = false;
					TweenAlpha TweenAlphaPlusCntLabel = boxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();
					if (Singleton<ColosseumManager>.Instance.CompleteMsg.isnewcard == 1)
					{
						TweenAlphaPlusCntLabel.gameObject.SetActive(true);
						TweenAlphaPlusCntLabel.Play(true);
						TweenAlphaPlusCntLabel.Reset();
						RewardIsNew[0] = 1;
					}
					else
					{
						RewardIsNew[0] = 0;
						TweenAlphaPlusCntLabel.gameObject.SetActive(false);
						TweenAlphaPlusCntLabel.enabled = false;
					}
				}
				else if (type == 1)
				{
					Item item = SingletonBehaviour<DBManager>.Instance.GetItem(Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id);

					boxObject.transform.Find("BoxBack").GetComponent<UISprite>().spriteName = Singleton<ResourceManager>.Instance.GetBoxBackSprName(item.It_Value);

					SpiritStoneBehaviour spiritStoneBehaviour = boxObject.transform.Find("Texture").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>();
					spiritStoneBehaviour.StoneInfo = new SpiritStone(0, item.Key, 0);

					TweenAlpha TweenAlphaPlusCntLabel = boxObject.transform.Find("IsNew").GetComponent<TweenAlpha>();
					TweenAlphaPlusCntLabel.gameObject.SetActive(false);
					TweenAlphaPlusCntLabel.enabled = false;
				}

				// A champion's GP comes from the RMatch at BattleChampMatchId, not from the
				// current CMatch.
				RMatch rewardMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<ColosseumManager>.Instance.BattleChampMatchId) as RMatch;
				rewardCard = rewardMatch.match_reward;
				UILabel labelGP = rewardGraud.Find("CHAMPION").Find("LabelGP3Text").GetComponent<UILabel>();
				labelGP.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), rewardCard);
			}
			else
			{
				// Normal win: GP is the current CMatch's match_reward, and nBoxCount stays 0, so
				// the first tap goes straight home.
				rewardCard = casted.match_reward;

				UILabel labelGP = rewardGraud.Find("NORMAL").Find("LabelGP1Text").GetComponent<UILabel>();
				labelGP.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), rewardCard);
			}
		}
		else
		{
			rewardGraud.gameObject.SetActive(false);	
		}

		if (TutorialManager.CreateInstance)
		{
			SingletonBehaviour<TutorialManager>.Instance.GetCurState().m_Value = (int)BattlePlayManager.Instance.StageResult;
		}
	}

	/// <summary>
	/// League result. The experience animation uses earn_exp; then GroupPVP replaces the colosseum
	/// group and shows the stage name, the score and the win-streak reward of a spirit stone and
	/// GP.
	/// </summary>
	private void PVPSetShowPopupInfo()
	{
		ParentClearPopup.gameObject.SetActive(true);

		Transform groupExp = ParentClearPopup.Find("GroupExp");

		int reqExpLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int reqExpLevelPlus = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		UILabel labelExp = groupExp.Find("LabelExp").GetComponent<UILabel>();
		CGraduallyIncreaseNum increaseExp = (CGraduallyIncreaseNum)labelExp.gameObject.AddComponent("CGraduallyIncreaseNum");
		increaseExp.SetIncreaseNumber(0, Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp, c_fTotalTime, c_fDelayTime, null, null);
		Debug.Log(Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
		UILabel labelDistanceExp = groupExp.Find("LabelDistanceExp").GetComponent<UILabel>();

		if (SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv != SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv)
		{
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, 0, c_fTotalTime, c_fDelayTime, EndDecreaseLabel);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv.ToString();

			float startValue = (int)((ulong)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (ulong)Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			increaseProgressBar.SetEndAction(ExpProgressBarFull);
		}
		else
		{
			int endDistanceExp = reqExpLevelPlus - ((int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp);
			int nextDistanceExp = reqExpLevelPlus - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
			CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
			decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, nextDistanceExp, c_fTotalTime, c_fDelayTime);

			ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

			float startValue = (int)((ulong)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - (ulong)Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp) - reqExpLevel;
			float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
			float fullValue = reqExpLevelPlus - reqExpLevel;

			float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
			float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

			CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
			increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fTotalTime, c_fDelayTime);
			increaseProgressBar.SetEndAction(null, EndProgress);
			ShowPopupInfoInvoke = false;
		}
		// 콜로세움 제거
		Transform groupColosseum = ParentClearPopup.Find("GroupColosseum");
		groupColosseum.gameObject.SetActive(false);
		Transform groupPVP = ParentClearPopup.Find("GroupPVP");
		groupPVP.gameObject.SetActive(true);

		UILabel labelBattle = groupPVP.Find("LabelBattle").GetComponent<UILabel>();
		labelBattle.text = Singleton<PVPLeagueManager>.Instance.GetStageName(Singleton<PVPLeagueManager>.Instance.PrevEnterStage);

		Transform groupScore = groupPVP.Find("GroupScore");

		UILabel labelScore = groupScore.Find("LabelScore").GetComponent<UILabel>();
		labelScore.text = Singleton<PVPLeagueManager>.Instance.PVPScore.ToString();

		Transform rewardGraud = groupPVP.Find("Reward");
		rewardGraud.gameObject.SetActive(true);

		// 연승 보상 아무것도 없을 시 리워드 화살표 제거
		if (Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.match_reward_item_id == 0 &&
			Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_gp == 0)
		{
			rewardGraud.gameObject.SetActive(false);
		}
		// 연승 보상 강화석
		if (Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.match_reward_item_id != 0)
		{			
			// The stone reward is built from match_reward_item_id alone, with the other
			// SpiritStone arguments set to 0 as in the box code.
			SpiritStone ss = new SpiritStone(0, Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.match_reward_item_id, 0);
			SpiritStoneBehaviour spiritStoneBehaviour = rewardGraud.Find("Stone0").Find("SpiritStone").GetComponent<SpiritStoneBehaviour>();
			spiritStoneBehaviour.StoneInfo = ss;
		}
		// 승점 보상
		if (Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_gp != 0)
		{
			
			UILabel labelGP = rewardGraud.Find("LabelGPText").GetComponent<UILabel>();
			labelGP.text = string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_arena_reward_gp"), Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_gp);
		}
		else
		{
			// Without GP, the label and its icon are hidden, but the stone may still show.
			rewardGraud.Find("LabelGPText").gameObject.SetActive(false);
			rewardGraud.Find("SprIcon").gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// End action of the first bar animation after a level-up. SetRealData makes EffectHomeLv the
	/// new level, so both totals are re-read for it. The bar then fills from 0 to the experience
	/// already earned into the new level, over c_fDelayTime with no delay, and input is released.
	/// Example: totals of 200 and 320 with HomeExp 230 give endValue 30 of fullValue 120.
	/// </summary>
	private void ExpProgressBarFull()
	{
		SetRealData();
		// Starts the rank-up movie; its frame callback runs EndMCRankUp.
		SWFPanelManager.Instance.PlayMCRankUp(new pumpkin.swf.MovieClipPlayer.FrameCallback(EndMCRankUp));
		
		ParentClearPopup.Find("LabelRank").GetComponent<UILabel>().text = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv.ToString();

		int reqExpLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int reqExpLevelPlus = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		float startValue = 0;
		float endValue = (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp - reqExpLevel;
		float fullValue = reqExpLevelPlus - reqExpLevel;

		float sliceStart = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, startValue, fullValue);
		float sliceEnd = UIUtil.GetSlicedProgressBarValue(ParentClearPopup.Find("ProgressBarExp"), m_fProgressBarFullSize, endValue, fullValue);

		CSmoothIncreaseUISlider increaseProgressBar = (CSmoothIncreaseUISlider)ParentClearPopup.Find("ProgressBarExp").gameObject.AddComponent("CSmoothIncreaseUISlider");
		increaseProgressBar.SetParam(sliceStart, sliceEnd, c_fDelayTime, 0.0f);
		increaseProgressBar.SetEndAction(null, EndProgress);
		ShowPopupInfoInvoke = false;
	}

	/// <summary>
	/// Runs after the last bar animation in either path and stops the sound started by
	/// PlayExpProgressSound.
	/// </summary>
	private void EndProgress()
	{
		CSoundManager.Instance.StopExpProgressSound();
	}

	/// <summary>
	/// End callback of the level-up distance count. After SetRealData, the label runs from the
	/// whole span of the new level down to what is still missing: with totals 200 and 320 and
	/// HomeExp 230, it goes from 120 to 90 over c_fDelayTime. ExpProgressBarFull also calls
	/// SetRealData, and copying the same values twice gives the same result, so the two end
	/// callbacks may finish in either order.
	/// </summary>
	private void EndDecreaseLabel()
	{
		SetRealData();
		int reqExpLevel = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv);
		int reqExpLevelPlus = SingletonBehaviour<DBManager>.Instance.GetTotalReqExp(SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv + 1);

		int endDistanceExp = reqExpLevelPlus - reqExpLevel;
		int nextDistanceExp = reqExpLevelPlus - (int)SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;

		Transform groupExp = ParentClearPopup.Find("GroupExp");
		UILabel labelDistanceExp = groupExp.Find("LabelDistanceExp").GetComponent<UILabel>();
		CGraduallyDecreaseNum decreaseDistanceExp = (CGraduallyDecreaseNum)labelDistanceExp.gameObject.AddComponent("CGraduallyDecreaseNum");
		decreaseDistanceExp.SetDecreaseNumber(endDistanceExp, nextDistanceExp, c_fDelayTime, 0.0f);
	}

	/// <summary>
	/// Tap handler, also reached from AppBackButtonClick. Taps are ignored while the popup is
	/// hidden or ShowPopupInfoInvoke is set. With no boxes the first tap goes home; with boxes it
	/// starts a reveal coroutine. Taps during the reveal match no branch, and once m_bEndShowedItem
	/// is set a tap goes home.
	/// </summary>
	private void AlphaClearPopupBtnClick()
	{
		if (!ParentClearPopup.gameObject.activeSelf)
		{
			return;
		}

		if (ShowPopupInfoInvoke == true)
		{
			return;
		}		

		if (0 == nBoxCount && false == m_bShowedItem)
		{
			HomeBtnClick();
		}
		// 상자를 보여준다.
		else if (false == m_bShowedItem)
		{
			// BattleChamp is checked first; the colosseum reveal walks the CHAMPION group's boxes
			// instead of the top-level ones.
			if (Singleton<ColosseumManager>.Instance.BattleChamp == true)
			{
				StartCoroutine(ShowRewardBoxColosseum());
			}
			else if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
			{
				StartCoroutine(ShowRewardSpiritStone());
			}
			else
			{
				StartCoroutine(ShowRewardBox());
			}

			AppBackButtonManager.Instance.Waiting = false;
		}
		// 보여 주고 돌아오기
		else if (true == m_bEndShowedItem)
		{
			HomeBtnClick();
		}
	}
	/// <summary>
	/// Sets both flags, waits one frame, marks the reveal finished and opens the mission reward
	/// popup, with no boxes to flip.
	/// </summary>
	private IEnumerator ShowRewardSpiritStone()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;
		yield return null;
		m_bEndShowedItem = true;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}
	/// <summary>
	/// Flips each box below nBoxCount, 0.2 seconds apart: the texture and plus label are shown,
	/// rarity stars re-enabled, the back hidden, and the flash faded in with a reward sound. With 3
	/// boxes, the last flips 0.4 s after the first. m_bEndShowedItem then allows the exit tap, and
	/// one frame later the mission reward popup opens.
	/// </summary>
	private IEnumerator ShowRewardBox()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;

		float fTick = 0.2f; 

		for (int i = 0; i < c_nMaxBox; ++i)
		{
			if (i < nBoxCount)
			{
				GameObject BoxObject = ParentClearPopup.Find(string.Format("Box{0}", i)).gameObject;

				var textureObj = BoxObject.transform.Find("Texture").gameObject;
				textureObj.SetActive(true);
				BoxObject.transform.Find("PlusCntLabel").gameObject.SetActive(true);
				var rsh = textureObj.GetComponent<RarityStarsHelper>();
				if(rsh != null)
					rsh.enabled = true;
				BoxObject.transform.Find("BoxBack").gameObject.SetActive(false);
				BoxObject.transform.Find("BoxFlash").gameObject.SetActive(true);
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().PlayFadeIn();
				// Assignment replaces any earlier handler on this tween, so EndFadeIn is the only
				// one left and fades the flash back out.
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().FadeIn.onFinished = EndFadeIn;

				SingletonBehaviour<AssetBundleManager>.Instance.ExecutePlaySoundAssetLoad(CSoundManager.Instance.GetDefaultSource(), "snd_reardcard", typeof(AudioClip));

				yield return new WaitForSeconds(fTick);
			}
		}

		m_bEndShowedItem = true;

		yield return null;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	/// <summary>
	/// Same reveal as ShowRewardBox, for the boxes under GroupColosseum/Reward/CHAMPION, with the
	/// plus label hidden and a different sound.
	/// </summary>
	private IEnumerator ShowRewardBoxColosseum()
	{
		m_bShowedItem = true;
		m_bEndShowedItem = false;

		float fTick = 0.2f;

		for (int i = 0; i < c_nMaxBox; ++i)
		{
			if (i < nBoxCount)
			{
				GameObject BoxObject = ParentClearPopup.Find("GroupColosseum").Find("Reward").Find("CHAMPION").Find(string.Format("Box{0}", i)).gameObject;
				var textureObj = BoxObject.transform.Find("Texture").gameObject;
				textureObj.SetActive(true);
				BoxObject.transform.Find("PlusCntLabel").gameObject.SetActive(false);
				var rsh = textureObj.GetComponent<RarityStarsHelper>();
				if(rsh != null)
					rsh.enabled = true;
				BoxObject.transform.Find("BoxBack").gameObject.SetActive(false);
				BoxObject.transform.Find("BoxFlash").gameObject.SetActive(true);
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().PlayFadeIn();
				BoxObject.transform.Find("BoxFlash").GetComponent<CFadeInOut>().FadeIn.onFinished = EndFadeIn;
				CSoundManager.Instance.PlaySound("snd_match_reward");

				yield return new WaitForSeconds(fTick);
			}
		}

		m_bEndShowedItem = true;

		yield return null;

		Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
	}

	/// <summary>
	/// Chained from the flash fade-in so that each flash fades back out on the same CFadeInOut.
	/// </summary>
	private void EndFadeIn(UITweener Tween)
	{
		Tween.transform.GetComponent<CFadeInOut>().PlayFadeOut();
	}

	/// <summary>
	/// Skips the reveal step and goes straight to the exit flow.
	/// </summary>
	private void BackBtnClick()
	{
		HomeBtnClick();
	}

	/// <summary>
	/// Exit flow, re-entered as the close callback of every popup it opens. Each check that shows
	/// something returns at once and guards itself against repeating, so successive calls go
	/// through the remaining new cards one by one, then (outside colosseum) the friend popup and
	/// the all-star warning, then the real exit. During tutorial step STEP_MATCH13, a call only
	/// advances the tutorial.
	/// </summary>
	public void HomeBtnClick()
	{
		if (TutorialManager.CreateInstance)
		{
			if(true == SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_MATCH13))
			{
				SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
				return;
			}
		}

		if (ShowPopupInfoInvoke == true)
		{
			return;
		}

		if (true == CheckNewCard())
		{
			return;
		}

		// Colosseum is detected from BattleMatch as in Awake; the friend and all-star checks are
		// skipped for it.
		bool isColosseum = (Singleton<BattleInfo>.Instance.BattleMatch is CMatch || Singleton<BattleInfo>.Instance.BattleMatch is RMatch) ? true : false;
		if (isColosseum == false)
		{
			if (true == CheckFriend())
			{
				return;
			}

			if (true == CheckPowerfulEnemy())
			{
				return;
			}	
		}

		// From here the popup is leaving, so the displayed level, gold and experience take the
		// real values, and the progress sound stops even if the bar has not finished.
		SetRealData();

		CSoundManager.Instance.StopExpProgressSound();

		// Posts CheckInventory across the scene change for an unfinished league chapter, or when
		// play started from a FREE chapter.
		if (Singleton<BattleInfo>.Instance.BattleChapter != null &&
			Singleton<MatchManager>.Instance.IsCompleteLeague(Singleton<BattleInfo>.Instance.BattleChapter) == false &&
			Singleton<MatchManager>.Instance.IsFailCompleteLeague(Singleton<BattleInfo>.Instance.BattleChapter) == false)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("CheckInventory");
		}
		else if (Singleton<MatchManager>.Instance.m_PlayStartChapterType == eCHAPTER.FREE)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("CheckInventory");
		}

		// Chapters other than NORMAL skip story events. A loss shows the lose popup unless
		// IsDontShowLosePopup returns non-zero, and LoadMainScene follows either way.
		if (Singleton<BattleInfo>.Instance.m_eChapterType != eCHAPTER.NORMAL)
		{
			if(0 == PopupPanelManager.Instance.IsDontShowLosePopup() && eSTAGERESULT.LOSE == BattlePlayManager.Instance.StageResult)
			{
				PopupPanelManager.Instance.ShowBattleLosePopup(LoadMainScene);
			}
			else
			{
				LoadMainScene();
			}

			return;
		}

		SingletonBehaviour<StoryEventManager>.Instance.Initialize();

		// Story events are tried in order: end of match, then league win (only at rank 0 with the
		// league complete), then match win. The first event that starts loads the main scene when
		// it ends; if none starts, a loss may show the lose popup, and otherwise the main scene
		// loads now.
		int myRank = Singleton<MatchManager>.Instance.GetLeagueMyRank(Singleton<BattleInfo>.Instance.BattleChapter);
		bool win_league = Singleton<MatchManager>.Instance.IsCompleteLeague(Singleton<BattleInfo>.Instance.BattleChapter);
		bool win_match = (BattlePlayManager.Instance.StageResult == eSTAGERESULT.WIN) ? true : false;

		if (SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(Singleton<BattleInfo>.Instance.BattleMatch.match_id, eSE_EVENTTYPE.SE_EndMatch))
		{
			SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(LoadMainScene);
		}
		else if (0 == myRank && true == win_league && SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(Singleton<BattleInfo>.Instance.BattleMatch.match_id, eSE_EVENTTYPE.SE_WinLeague))
		{
			SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(LoadMainScene);
		}
		else if (true == win_match && SingletonBehaviour<StoryEventManager>.Instance.ExecuteProcStart(Singleton<BattleInfo>.Instance.BattleMatch.match_id, eSE_EVENTTYPE.SE_WinMatch))
		{
			SingletonBehaviour<StoryEventManager>.Instance.SetProcEndAction(LoadMainScene);
		}
		else if (0 == PopupPanelManager.Instance.IsDontShowLosePopup() && eSTAGERESULT.LOSE == BattlePlayManager.Instance.StageResult)
		{
			PopupPanelManager.Instance.ShowBattleLosePopup(LoadMainScene);
		}
		else
		{
			LoadMainScene();
		}
	}

	/// <summary>
	/// Loads the main scene, clears the battle's card data in BattleInfo and frees unused assets.
	/// </summary>
	private void LoadMainScene()
	{
		SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.MAIN);
		Singleton<BattleInfo>.Instance.InitAllCards();
		// 안 쓰는 거 로드 해제
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Copies level, gold and experience from AssetInfo into the Effect values. The show methods
	/// read EffectHomeLv before this runs, so they can draw the old level.
	/// </summary>
	private void SetRealData()
	{
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv;
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectGold = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Gold;
		SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeExp = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp;
	}

	/// <summary>
	/// Returns true when a friend popup was opened with HomeBtnClick as its callback;
	/// LastPlayedPartner is cleared then, so the next call finds no partner, sets
	/// m_bShowedFriendWnd and returns false. With no partner or no win, it sets the flag and
	/// returns false. A partner in any state other than ADVENTURER or ALREADY_FRIEND returns false
	/// without setting it.
	/// </summary>
	private bool CheckFriend()
	{
		if (true == m_bShowedFriendWnd)
		{
			return false;
		}

		FriendInfo lastPartner = Singleton<FriendListManager>.Instance.LastPlayedPartner;
		if (null == lastPartner || eSTAGERESULT.WIN != BattlePlayManager.Instance.StageResult)
		{
			m_bShowedFriendWnd = true;
			return false;
		}

		if (FriendInfo.FriendState.ADVENTURER == lastPartner.State)
		{
			PopupPanelManager.Instance.MsgBoxReqFriend.Open(lastPartner, HomeBtnClick);
			Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
			AppBackButtonManager.Instance.Waiting = false;

			// During tutorial steps STEP_MATCH12 and STEP_MATCH_4_18_1, the tutorial advances and
			// shows its next state over the friend request.
			if (TutorialManager.CreateInstance)
			{
				eTutorialStep step = (eTutorialStep)SingletonBehaviour<TutorialManager>.Instance.m_CurrentStep;
				if (step == eTutorialStep.STEP_MATCH12)
				{
					SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
					SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
					return true;
				}
				else if (step == eTutorialStep.STEP_MATCH_4_18_1)
				{
					SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
					SingletonBehaviour<TutorialManager>.Instance.GetCurState().ShowState(true);
					return true;
				}
			}

			return true;
		}
		else if (FriendInfo.FriendState.ALREADY_FRIEND == lastPartner.State)
		{
			PopupPanelManager.Instance.MsgBoxAlreadyFriend.Open(lastPartner, HomeBtnClick);
			Singleton<FriendListManager>.Instance.LastPlayedPartner = null;
			AppBackButtonManager.Instance.Waiting = false;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Opens the card info popup for the next slot below nBoxCount whose RewardIsNew is 1, saves
	/// where to resume and returns true; closing the popup calls HomeBtnClick, which calls this
	/// again. Example: RewardIsNew {0,1,0,1} with nBoxCount 4 opens slot 1 and stores 2, then opens
	/// slot 3 and stores 4, then returns false.
	/// </summary>
	private bool CheckNewCard()
	{
		// 이전에 확인이 있으면 시작 지점을 변경해준다.
		int _StartIdx = m_NextCheckNewCardIdx;
		for (int i = _StartIdx; i < nBoxCount; ++i)
		{
			if (RewardIsNew[i] == 1)
			{
				m_NextCheckNewCardIdx = i + 1;
				PopupPanelManager.Instance.CardInfoPopupObject.OnCloseFunc = HomeBtnClick;

				ushort atkPlus = 0;
				ushort defPlus = 0;
				ushort eneratkPlus = 0;
				ushort enerdefPlus = 0;

				// RewardPlusType values 1 to 4 set atkPlus, defPlus, eneratkPlus or enerdefPlus to
				// 1, in that order; any other value adds nothing.
				switch (RewardPlusType[i])
				{
				case 1:
					atkPlus = 1;
					break;
				case 2:
					defPlus = 1;
					break;
				case 3:
					eneratkPlus = 1;
					break;
				case 4:
					enerdefPlus = 1;
					break;
				}

				// The card is built with level RewardCardLv and the chosen plus value, with the
				// other leading constructor arguments set to 0.
				PopupPanelManager.Instance.CardInfoPopupObject.Open(new InvenCard(0, RewardID[i], (ushort)Singleton<BattleInfo>.Instance.RewardCardLv, 0, 0, atkPlus, defPlus, eneratkPlus, enerdefPlus), true, true, null, false, false, true);
				AppBackButtonManager.Instance.Waiting = false;

				CSoundManager.Instance.PlayAppearSound(RewardID[i], true, PopupPanelManager.Instance.CardInfoPopupObject.CreateCardInfoSpeechBubble);

				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Shows the all-star warning once, if PowerfulEnemyMatchID resolves to an RMatch: it posts
	/// StartAllStarMatchCreate and passes HomeBtnClick as the callback. When no such match exists,
	/// it returns false without setting the flag, so later calls look again.
	/// </summary>
	private bool CheckPowerfulEnemy()
	{
		if (true == m_bPlayedAllStarWarnig)
		{
			return false;
		}

		RMatch powerfulEnemyMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(Singleton<FlagManager>.Instance.PowerfulEnemyMatchID) as RMatch;
		if (null != powerfulEnemyMatch)
		{
			Singleton<MsgOverScenesManager>.Instance.PutMsg("StartAllStarMatchCreate");
			SWFPanelManager.Instance.PlayMCAllStarWarning(powerfulEnemyMatch, Singleton<FlagManager>.Instance.IsEntryHero, HomeBtnClick);
			m_bPlayedAllStarWarnig = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Frame callback of the rank-up movie started in ExpProgressBarFull; it stops the movie and
	/// opens the rank-up reward popup.
	/// </summary>
	void EndMCRankUp(pumpkin.events.CEvent e)
	{
		SWFPanelManager.Instance.StopRankUp();
		PopupPanelManager.Instance.ShowRankupRewardPopup(true);
	}


	/// <summary>
	/// Called for the device back key after OnEnable has registered the popup; it clears the
	/// manager's Waiting flag and treats the press as a tap on the popup.
	/// </summary>
	public void AppBackButtonClick()
	{
		AppBackButtonManager.Instance.Waiting = false;
		AlphaClearPopupBtnClick();
	}
}
