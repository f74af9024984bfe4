/*
 * Drives the card management screen, with four tabs for formation, enchant, evolution and sale,
 * each shown by a radio checkbox wired to its tab page. Awake sets the labels and wiring once.
 * Start, which can run Awake itself, loads the card list, replays the title and list slide-in
 * tweens and registers with the back button manager. Leaving goes through OnClickPrevSceneBtn, and
 * OnUnload unchecks the active tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManageMain : MonoBehaviour
{
	public UICheckbox m_FormationRadioBtn;

	public UICheckbox m_EnchantRadioBtn;

	public UICheckbox m_EvolutionRadioBtn;

	public UICheckbox m_SellRadioBtn;

	public TabPageBehaviour m_FormationTap;

	public TabPageBehaviour m_EnchantTap;

	public TabPageBehaviour m_EvolutionTap;

	public TabPageBehaviour m_SellTap;

	public CardListUI m_CardListUI;

	public TweenPosition m_TitleBarTw;

	public UILabel m_FormationLabel;

	public UILabel m_EnchantLabel;

	public UILabel m_EvolutionLabel;

	public UILabel m_SellLabel;

	private List<UICheckbox> m_RadioBtnList = new List<UICheckbox>();

	public static CardManageMain Instance { get; private set; }

	public bool IsAwaked { get; private set; }

	private void Awake()
	{
		// IsAwaked guards against a second run when Start calls Awake before Unity does, which
		// would add the buttons to m_RadioBtnList twice.
		if (!IsAwaked)
		{
			Instance = this;
			IsAwaked = true;
			m_FormationLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_formation");
			m_EnchantLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_enchant");
			m_EvolutionLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_evolution");
			m_SellLabel.text = SingletonBehaviour<DBManager>.Instance.GetText("ui_ch_menu_sell");
			m_FormationRadioBtn.onStateChange = delegate(bool state)
			{
				m_FormationTap.OnStateChange(state);
			};
			m_EnchantRadioBtn.onStateChange = delegate(bool state)
			{
				m_EnchantTap.OnStateChange(state);
			};
			m_EvolutionRadioBtn.onStateChange = delegate(bool state)
			{
				m_EvolutionTap.OnStateChange(state);
			};
			m_SellRadioBtn.onStateChange = delegate(bool state)
			{
				m_SellTap.OnStateChange(state);
			};
			m_RadioBtnList.Add(m_FormationRadioBtn);
			m_RadioBtnList.Add(m_EnchantRadioBtn);
			m_RadioBtnList.Add(m_EvolutionRadioBtn);
			m_RadioBtnList.Add(m_SellRadioBtn);
		}
	}

	public bool IsStarted { get; private set; }

	public void Start()
	{
		if (!IsAwaked)
		{
			Awake();
		}
		// The first visit runs the list's Start; later visits only reload its contents from the
		// inventory.
		if (!m_CardListUI.IsStarted)
		{
			m_CardListUI.Start();
		}
		else
		{
			m_CardListUI.LoadFromInven();
		}
		foreach (UICheckbox radioBtn in m_RadioBtnList)
		{
			// Stops the tab group from being left with no tab checked; OnUnload turns this back
			// on.
			radioBtn.optionCanBeNone = false;
		}
		Singleton<MsgOverScenesManager>.Instance.PopAllMsg(base.gameObject);
		TweenPosition component = m_CardListUI.GetComponent<TweenPosition>();
		// Each tween's position is set back to its from value before it plays, so the slide-in
		// starts from the same place each time.
		component.position = component.from;
		component.Play(true);
		component.Reset();
		m_TitleBarTw.position = m_TitleBarTw.from;
		m_TitleBarTw.Play(true);
		m_TitleBarTw.Reset();
		AppBackButtonManager.Instance.AddObject(this);
		Singleton<MatchManager>.Instance.InitializePlayStart();
		IsStarted = true;
	}

	private void OnDestroy()
	{
		IsAwaked = false;
		IsStarted = false;
		Instance = null;
	}

	private void OnDisable()
	{
		Singleton<Inventory>.Instance.ClearNew();
	}

	public void OnUnload()
	{
		foreach (UICheckbox radioBtn in m_RadioBtnList)
		{
			// optionCanBeNone must be set before unchecking, as NGUI does not otherwise let a
			// radio group's last checked box turn off.
			if (radioBtn.isChecked)
			{
				radioBtn.optionCanBeNone = true;
				radioBtn.isChecked = false;
			}
		}
	}

	public void OnClickPrevSceneBtn()
	{
		// The two tutorial checks are independent, so either step advances here before the screen
		// closes.
		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_FORMAION15))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.IsState(eTutorialStep.STEP_ENCHANT14))
		{
			SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
		}
		AppBackButtonManager.Instance.RemoveObject(this);
		SubSceneManager.Instance.UnloadSubScene(eSUBSCENE.CARDMANAGE, false);
	}

	public void OnRefreshFavorite()
	{
		// Only the visible tab among enchant and sell is refreshed; enchant wins if both are
		// active.
		if (m_EnchantTap.gameObject.activeSelf)
		{
			m_EnchantTap.GetComponent<EnchantTap>().OnRefreshFavorite();
		}
		else if (m_SellTap.gameObject.activeSelf)
		{
			m_SellTap.GetComponent<SellTap>().OnRefreshFavorite();
		}
	}

	private void SelectFormation()
	{
		m_FormationRadioBtn.isChecked = true;
	}

	private void SelectEnchant()
	{
		m_EnchantRadioBtn.isChecked = true;
	}

	private void SelectEvolution()
	{
		m_EvolutionRadioBtn.isChecked = true;
	}

	private void SelectSell()
	{
		m_SellRadioBtn.isChecked = true;
	}

	public void AppBackButtonClick()
	{
		OnClickPrevSceneBtn();
	}
}
