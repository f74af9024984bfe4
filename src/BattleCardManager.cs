/*
 * A singleton built once that maps each card selection state to a state name string for the card
 * state machine. The table is filled in the constructor, so it is ready before Initialize is
 * called.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleCardManager : Singleton<BattleCardManager> 
{	
    /// <summary>
    /// Each key appears once. A repeated Add of the same state would throw while the singleton is
    /// being constructed.
    /// </summary>
    public Dictionary<eCARD_STATE, string> m_dicFSM;
	
	public BattleCardManager()
	{
		// state machine
		SetStateMachine();
	}

	void SetStateMachine()
	{
		m_dicFSM = new Dictionary<eCARD_STATE, string>();
		m_dicFSM.Add( eCARD_STATE.STATE_UNSELECT,			"CardState_Unselect");
		m_dicFSM.Add( eCARD_STATE.STATE_SELECT_MAIN,		"CardState_Main");
		m_dicFSM.Add( eCARD_STATE.STATE_SELECT_SUB,			"CardState_Sub");
		m_dicFSM.Add( eCARD_STATE.STATE_SELECT_BACKUP,		"CardState_Backup");
		m_dicFSM.Add( eCARD_STATE.STATE_ROTATE_BACKUP,		"CardState_RotateBackup");
		m_dicFSM.Add( eCARD_STATE.STATE_AUTO_BACKUP_READY,	"CardState_AutoBackup_Ready");
		m_dicFSM.Add( eCARD_STATE.STATE_AUTO_BACK,			"CardState_AutoBack");
		m_dicFSM.Add( eCARD_STATE.STATE_AI_BACKUP,			"CardState_AIBackup");
		m_dicFSM.Add( eCARD_STATE.STATE_AI_MAIN,			"CardState_AIMain");
		m_dicFSM.Add( eCARD_STATE.STATE_AI_SUB,				"CardState_AISub");

	}

	public void Initialize()
	{
	}

}
