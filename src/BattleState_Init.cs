/*
 * Prepares a battle in one pass inside Awake and then hands off to the intro state from Start.
 * Awake first initializes the panel, play and card managers. It then sets up both players from the
 * BattleInfo singleton in a fixed order: ATB, spirits and skills first, then pre-battle card init
 * and random ATB, and then the card objects and their positions. Last, it creates one AI per
 * player and zooms the scene in. Unity calls Awake before Start, so the switch to STATE_INTRO is
 * requested only after all of this setup has run.
 */
using pumpkin.display;
using UnityEngine;

public class BattleState_Init : BattleState
{
  //===============================================================================
  //	BattleContainer Initialize
  //===============================
  void Awake()
  {
    Debug.Log("BattleState_Init");

    // Issued before any battle panel below is created. In Unity this call runs asynchronously
    // rather than finishing on this line.
    Resources.UnloadUnusedAssets(); // Unload되지 않는 unused 된 리소스들을 언로드하는 명령.
    //-------------------------------
    // Create All Battle Panels
    //---------------------------------
    BackBarPanelManager.Instance.Initialize();
    CardPanelManager.Instance.Initialize();
    BattlePanelManager.Instance.Initialize();

    CommandPanelManager.Instance.Initialize();
    PopupPanelManager.Instance.Initialize();
    BattlePlayManager.Instance.Initialize();

    Singleton<BattleCardManager>.Instance.Initialize();

    //-------------------------------
    // Step1. Create Battle Players
    //---------------------------------
    Singleton<BattleInfo>.Instance.UserPlayer.AllCardsInitMaxSkillATB();

    // Only LEAGUE battles give the rival the max-skill ATB init. In every other content type, only
    // the user's cards get it.
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
    {
      Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsInitMaxSkillATB();
    }

    // Both sides start at 100. The tutorial blocks below can replace either value with the
    // tutorial's value times 100; for example, a value of 3 gives 300.
    Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits = 100;
    Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits = 100;
    // Because of short-circuit evaluation, the tutorial instance is read only when CreateInstance
    // is true. A stored value of 0 keeps the default of 100.
    if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits != 0)
    {
      Singleton<BattleInfo>.Instance.UserPlayer.BattleSpirits = SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits * 100;
      // The tutorial value is reset to 0 right after use, so the override applies to this battle
      // only and the next battle starts again at 100.
      SingletonBehaviour<TutorialManager>.Instance.UserPlayerSpirits = 0;
    }
    if (TutorialManager.CreateInstance && SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits != 0)
    {
      Singleton<BattleInfo>.Instance.RivalPlayer.BattleSpirits = SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits * 100;
      SingletonBehaviour<TutorialManager>.Instance.RivalPlayerSpirits = 0;
    }

    //-------------------------------
    // Step2. Create Battle Skills
    //---------------------------------
    if (Singleton<BattleInfo>.Instance.m_eContentType == eCONTENT.LEAGUE)
    {
      // In LEAGUE, both sides are handled the same way: a PVP ace skill from their own ace card,
      // then battle ace and passive skills.
      BattleSkillManager.Instance.CreatePVPAceSkill(Singleton<BattleInfo>.Instance.UserPlayer, Singleton<BattleInfo>.Instance.UserPlayer.GetAceCard());
      BattleSkillManager.Instance.CreatePVPAceSkill(Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.RivalPlayer.GetAceCard());

      BattleSkillManager.Instance.CreateBattleAceSkill(Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattleAceSkill(Singleton<BattleInfo>.Instance.RivalPlayer);

      BattleSkillManager.Instance.CreateBattlePassiveSkill(Singleton<BattleInfo>.Instance.UserPlayer, 0);
      BattleSkillManager.Instance.CreateBattlePassiveSkill(Singleton<BattleInfo>.Instance.RivalPlayer, 0);
    }
    else
    {
      // Outside LEAGUE, the rival's ace skill is built from the match data's
      // match_player_ace_skill. Only the user gets a friend ace skill.
      BattleSkillManager.Instance.CreateBattleAceSkill(Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattleAceSkillByMatch(Singleton<BattleInfo>.Instance.RivalPlayer, Singleton<BattleInfo>.Instance.BattleMatch.match_player_ace_skill);

      BattleSkillManager.Instance.CreateBattleFriendAceSkill(Singleton<BattleInfo>.Instance.UserPlayer);
      BattleSkillManager.Instance.CreateBattlePassiveSkill(Singleton<BattleInfo>.Instance.UserPlayer, 0);
      BattleSkillManager.Instance.CreateBattlePassiveSkill(Singleton<BattleInfo>.Instance.RivalPlayer, 0);
    }

    // Spirit-stone and job skills are created for both players whatever the content type.
    BattleSkillManager.Instance.CreateBattleSpiritStonesSkill(Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateBattleSpiritStonesSkill(Singleton<BattleInfo>.Instance.RivalPlayer);

    BattleSkillManager.Instance.CreateBattleJobSkill(Singleton<BattleInfo>.Instance.UserPlayer);
    BattleSkillManager.Instance.CreateBattleJobSkill(Singleton<BattleInfo>.Instance.RivalPlayer);

    //-------------------------------
    // Step3. Init Battle Players
    //---------------------------------
    Singleton<BattleInfo>.Instance.UserPlayer.InitAllCardsBeforeBattleStart();
    Singleton<BattleInfo>.Instance.RivalPlayer.InitAllCardsBeforeBattleStart();

    // Random ATB is rolled after the Step1 max-skill ATB init, after skill creation and after the
    // pre-battle card init.
    Singleton<BattleInfo>.Instance.UserPlayer.AllCardsInitRandomATB();
    Singleton<BattleInfo>.Instance.RivalPlayer.AllCardsInitRandomATB();

    // For each player, card objects are bound first, then the entering cards are created, and then
    // their starting positions are set.
    CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.SetPlayerCardObject(Singleton<BattleInfo>.Instance.RivalPlayer);

    CardPanelManager.Instance.CreateAllEnterCard(Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.CreateAllEnterCard(Singleton<BattleInfo>.Instance.RivalPlayer);

    CardPanelManager.Instance.InitAllCardsPosition(Singleton<BattleInfo>.Instance.UserPlayer);
    CardPanelManager.Instance.InitAllCardsPosition(Singleton<BattleInfo>.Instance.RivalPlayer);

    //-------------------------------
    // Step4. Init AI
    //---------------------------------
    BattleAIManager.Instance.Initialize();
    // The manager is initialized before any AI is created. The user player also gets an AI here,
    // not only the rival.
    BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.UserPlayer);
    BattleAIManager.Instance.CreateAI(Singleton<BattleInfo>.Instance.RivalPlayer);

    BattleSceneManager.Instance.CenterZoomIn();
  }

  //===============================================================================
  void Start() {
    // Start runs after Awake, so the intro state always finds the players, skills, cards and AI
    // already built.
    BattleSceneManager.Instance.ChangeBattleState(eSTATE_BATTLESCENE.STATE_INTRO);
  }
}
