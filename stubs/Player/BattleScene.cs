// Stand-in for the Unity player's Battle scene: its root objects with the content that the scene and its
// prefabs hold, as blank placeholders (see PlayerLoop.CreatePlaceholder).
using UnityEngine;

public static partial class Program
{
	static void BuildBattleScene()
	{
		// The battle menu (PopupPanelManager.TransformMenu): resume or give up.
		PlayerLoop.RegisterPrefab("Prefab/Battle_New/BattleMenuPopup", go => go.AddComponent<BattleMenuPopup>());
		CardPanelManager cards = Root<CardPanelManager>("CardPanelManager");
		// The five card slots of each side's line.
		foreach (string side in new[] { "PlayerCards", "RivalCards" })
			for (int i = 0; i < CardPanelManager.c_nMaxCount; i++)
				cards.transform.Find(side + "/BattleCard" + i);
		// The ball carries its three moves itself (CBallMove hides the tween's object at the end of a pass).
		CBallMove ball = cards.m_BallMove;
		foreach (TweenPosition tween in new[] { ball.TwPosCardToCard, ball.TwPosPutGround1, ball.TwPosPutGround2 })
			UnityEngine.Object.DestroyImmediate(tween.gameObject);
		ball.TwPosCardToCard = ball.gameObject.AddComponent<TweenPosition>();
		ball.TwPosPutGround1 = ball.gameObject.AddComponent<TweenPosition>();
		ball.TwPosPutGround2 = ball.gameObject.AddComponent<TweenPosition>();
		BattlePanelManager panel = Root<BattlePanelManager>("BattlePanelManager");
		// The minimap slides its own clipping.
		Transform clipMap = panel.m_ParentMinimap.Find("ClipMap");
		clipMap.gameObject.AddComponent<CPanelClippingMove>().m_ClipPanel = clipMap.GetComponent<UIPanel>();
		// The cards in play are set at run time.
		UnityEngine.Object.DestroyImmediate(cards.m_BattleActionCard.gameObject);
		UnityEngine.Object.DestroyImmediate(cards.m_LinePushCard.gameObject);
		UnityEngine.Object.DestroyImmediate(panel.m_AttackCard.gameObject);
		UnityEngine.Object.DestroyImmediate(panel.m_TargetCard.gameObject);
		cards.m_BattleActionCard = cards.m_LinePushCard = panel.m_AttackCard = panel.m_TargetCard = null;
		// The command menu: six command buttons that slide and fade themselves, each sending its command to the
		// manager.
		CommandPanelManager commands = Root<CommandPanelManager>("CommandPanelManager");
		UnityEngine.Object.DestroyImmediate(commands.ParentCommand.gameObject);
		commands.ParentCommand = commands.transform.Find("Command");
		foreach (string name in new[] { "CommandAttack", "CommandPass", "CommandSkill", "CommandShoot", "CommandWait", "CommandLongPass" })
		{
			CBattleCommand command = commands.ParentCommand.Find(name).gameObject.AddComponent<CBattleCommand>();
			UnityEngine.Object.DestroyImmediate(command.TwPos.gameObject);
			UnityEngine.Object.DestroyImmediate(command.TwAlpha.gameObject);
			command.TwPos = command.gameObject.AddComponent<TweenPosition>();
			command.TwAlpha = command.gameObject.AddComponent<TweenAlpha>();
			command.transform.Find("BattleCommandBtn").GetComponent<UIButtonMessage>().target = commands.gameObject;
		}
		Root<PopupPanelManager>("PopupPanelManager");
		// Wakes after the card and popup panels, which it reads.
		Root<BackBarPanelManager>("BackBarPanelManager");
		Root<SkillPanelManager>("SkillPanelManager");
		// The clips that draw the cards' art carry their scripts (which hide them at start).
		SWFPanelManager swf = Root<SWFPanelManager>("SWFPanelManager");
		swf.m_MC_Battle_LineMove_L_R.gameObject.AddComponent<CBattleMCAttackDefense>();
		swf.m_MC_Battle_LineMove_R_L.gameObject.AddComponent<CBattleMCAttackDefense>();
		swf.m_MC_Battle_Counter_L_L.gameObject.AddComponent<CBattleMCCounterAttack>();
		swf.m_MC_Battle_Counter_R_R.gameObject.AddComponent<CBattleMCCounterAttack>();
		Root<BackGroundPanelManager>("BackGroundPanelManager");
		Root<BattleAutoAIManager>("BattleAutoAIManager");
		Root<BattlePlayManager>("BattlePlayManager");
		Root<BattleSkillManager>("BattleSkillManager");
		Root<BattleAIManager>("BattleAIManager");
		Root<BattleLogManager>("BattleLogManager");
		Root<BattleSceneManager>("BattleSceneManager");
	}
}
