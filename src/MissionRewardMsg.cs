using UnityEngine;
using SmartLocalization;

/// <summary>
/// 미션 보상 받기 메시지 수신 
/// </summary>
public class MissionRewardMsg : MonoBehaviour
{
	/// <summary>
	/// 미션보상받기 메시지를 전송한다.
	/// </summary>
	/// <param name="MatchId">매치 ID </param>
	/// <param name="MissionId">미션 ID </param>
	/// <param name="index">스태이지 에서 체크할 미션 구간</param>
	public virtual void SendRewardMsg(int MatchId , int MissionId , int index )
	{
	}
}

/// <summary>
/// Normal missions are identified by match id and mission index; MissionId is not sent.
/// </summary>
public class MissionRewardMsgNormal : MissionRewardMsg
{
	public override void SendRewardMsg(int MatchId , int MissionId , int index )
	{
		//일반 퀘스트 전송 
		CS_MissionReward ReqMissionReward = new CS_MissionReward();
		ReqMissionReward.match_id = MatchId;
		ReqMissionReward.mission_index = index;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqMissionReward);
	}
}


/// <summary>
/// Sponsor missions send MissionId as the sponsor id, plus the index; MatchId is not used.
/// </summary>
public class MissionRewardMsgSponsor : MissionRewardMsg
{
	public override void SendRewardMsg(int MatchId , int MissionId , int index )
	{
		//스폰서 퀘스트 전송 
		CS_SponsorMissionReward ReqMissionReward = new CS_SponsorMissionReward();
		ReqMissionReward.sponsor_id = MissionId;
		ReqMissionReward.index = index;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqMissionReward);
	}
}


/// <summary>
/// Chain missions send only the chain mission id; match id and index are ignored.
/// </summary>
public class MissionRewardMsgChain : MissionRewardMsg
{
	public override void SendRewardMsg(int MatchId , int MissionId , int index )
	{
		//연속 퀘스트 전송 
		CS_ChainMissionReward ReqMissionReward = new CS_ChainMissionReward();
		ReqMissionReward.chain_mission_id = MissionId;
		
		SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqMissionReward);
	}
}
