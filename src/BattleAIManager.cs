/*
 * Attaches and removes the per-card AI components. Initialize strips any BattleAI from both
 * players' cards and line-push cards, and CreateAI adds a subclass chosen by the card's Ch_Type
 * and wires it with SetParam. The static Instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using contentsInfo;

public class BattleAIManager : MonoBehaviour
{
    public static BattleAIManager Instance;

    void Awake() {
		Instance = this;
	}
	
	void Start() {
	}
	
	void OnDestroy() {
		Instance = null;
	}
		
	public void Initialize() {
		ClearAIComponent(Singleton<BattleInfo>.Instance.UserPlayer);
		ClearAIComponent(Singleton<BattleInfo>.Instance.RivalPlayer);
	}
	
	/// <summary>
	/// Completion callback handed to every AI; it does nothing here.
	/// </summary>
	void CompleteAI(BattleAI Ai) {
	}
	
	public void CreateAI(User player) {
		User pUser           = player;
        User pRivalAIPlayer  = BattlePlayManager.Instance.GetEnemyUser(player);
		Transform pTransform = CardPanelManager.Instance.GetPlayerCardsParent(player);
        // Children must be named BattleCard0, BattleCard1 and so on up to childCount minus one; a
        // missing name makes Find return null and the gameObject access throw.
        for (int i = 0; i < pTransform.childCount; i++) {
            GameObject GoPlayerCard  = pTransform.Find(string.Format("BattleCard{0}", i)).gameObject;
			BattleCard playerCard = GoPlayerCard.GetComponent<BattleCard>();
			if (playerCard.m_CardInfo != null) {			
			    // The component type name comes from the character type, e.g. INT gives
			    // BattleAI_INT; cards without m_CardInfo get no AI.
			    string sBattleAIScriptName = string.Format("BattleAI_{0}", playerCard.m_CardInfo.data.CharInfo.Ch_Type.ToString ());
                BattleAI pBattleAI                = (BattleAI)GoPlayerCard.AddComponent(sBattleAIScriptName);
				pBattleAI.SetParam(CompleteAI, pUser, pRivalAIPlayer);
                playerCard.m_BattleAI    = pBattleAI;
			}
        }
    }

    public void CreateAI(BattleCard AIBattleCardInfo) {
		User pUser           = AIBattleCardInfo.m_Owner;
        User pRivalAIPlayer  = BattlePlayManager.Instance.GetEnemyUser(pUser);
		
		// Any old BattleAI is destroyed first; Unity's Destroy takes effect at the end of the
		// frame, so the old component still exists while the new one is added.
		BattleAI battleAI = AIBattleCardInfo.GetComponent<BattleAI>();
		if (battleAI != null) {
		    Destroy(battleAI);
		}
				
        string sBattleAIScriptName  = string.Format("BattleAI_{0}", AIBattleCardInfo.m_CardInfo.data.CharInfo.Ch_Type.ToString());
		
        BattleAI pBattleAI          = (BattleAI)AIBattleCardInfo.gameObject.AddComponent(sBattleAIScriptName);
		pBattleAI.SetParam(CompleteAI, pUser, pRivalAIPlayer);
        AIBattleCardInfo.m_BattleAI = pBattleAI;
		
    }	
	
	/// <summary>
	/// Uses the same child naming rule as CreateAI, then also clears the separate line-push card,
	/// which may be null.
	/// </summary>
	void ClearAIComponent(User player) {
	    // 선수카드
       	Transform pTransform = CardPanelManager.Instance.GetPlayerCardsParent(player);
        for (int i = 0; i < pTransform.childCount; i++) {
            GameObject GoPlayerCard  = pTransform.Find(string.Format("BattleCard{0}", i)).gameObject;
             				
			BattleAI pBattleAI  = GoPlayerCard.GetComponent<BattleAI>();
			if (pBattleAI != null) {
				Destroy(pBattleAI);
			}
        }
			
		BattleCard LinePushBattleCard  = CardPanelManager.Instance.GetLinePushCard(player);
		if (LinePushBattleCard != null) {
			BattleAI pBattleAI  = LinePushBattleCard.GetComponent<BattleAI>();
			if (pBattleAI != null) {
				Destroy(pBattleAI);
			}
    	}
  	}
}
