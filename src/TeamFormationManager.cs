/*
 * Keeps up to five TeamFormation objects keyed by team index 1 to 5, created on first request,
 * plus the index of the team in play. When the network is active, Save sends every stored
 * formation to the server, flags the current team as main and registers team 5's PVP slot as the
 * support card. Otherwise it writes all formations to a local XML file through TeamFormations.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

//Handle = Card Handle
//idx = idx of card in team formation


//need to be save object
public class TeamFormationManager : Singleton<TeamFormationManager>
{
    public const string c_strSavePlayTeamIndex = "PlayTeamIdx";

    Dictionary<sbyte, TeamFormation> m_FormationList = 
		new Dictionary<sbyte, TeamFormation>();

	private TeamFormationManager()
	{
	}

	public Dictionary<sbyte, TeamFormation> FormationList { get { return m_FormationList; } }

	public TeamFormation CurTeamFormation { get { return GetFormation(CurTeamIdx); } }
    public sbyte CurTeamIdx { get; set; }

    public TeamFormation GetFormation(int teamIdx)
	{
		// Indices outside 1 to 5 return null; a missing valid index creates and stores an empty
		// formation, so lookups also grow FormationList.
		if (teamIdx <= 0 || teamIdx > 5) { return null; }
		TeamFormation outValue = null;
		if (!FormationList.TryGetValue((sbyte)teamIdx, out outValue))
		{
			outValue = new TeamFormation();
			outValue.TeamIdx = (sbyte)teamIdx;

			FormationList.Add((sbyte)teamIdx, outValue);
		}
		return outValue;
	}

	public bool HasCardAtAnyFormation(InvenCard card)
	{
		// Checking all five teams creates any formation not yet stored.
		for (int i = 1; i <= 5; ++i)
		{
			if (GetFormation(i).HasCard(card))
			{
				return true;
			}
		}
		return false;
	}

	public void Save()
	{
        if (SingletonBehaviour<NetworkManager>.Instance.IsActivated)
        {
			// Only formations already in FormationList are sent, one CS_UpdateTeam each.
			foreach (TeamFormation teamInfo in FormationList.Values)
			{
				var reqMsg = new CS_UpdateTeam();
				Team outTeamData;
				teamInfo.ToServerData(out outTeamData);
				reqMsg.updated_team = outTeamData;
				reqMsg.isMainTeam = (byte)(teamInfo.TeamIdx == CurTeamIdx ? 1 : 0);
				NetworkManager.Instance.ReqSendMsg(reqMsg);
			}

            // GetFormation(5) creates team 5 if absent; an empty PVP slot registers support id 0,
            // and PVPLeagueManager gets the same id.
            TeamFormation PVPTeam = Singleton<TeamFormationManager>.Instance.GetFormation(5);
            var CardList = PVPTeam.GetLineInfo(eChPosition.PVP);

            var reqSupport = new CS_RegisterSupport();

            if (CardList[0] != null)
            {
                reqSupport.card_sid = CardList[0].Handle;
                Singleton<PVPLeagueManager>.Instance.SupportCardID = CardList[0].Handle;
            }
            else
            {
                reqSupport.card_sid = 0;
                Singleton<PVPLeagueManager>.Instance.SupportCardID = 0;
            }

            NetworkManager.Instance.ReqSendMsg(reqSupport);
		}
		else
		{
			string directoryPath = UnityEngine.Application.persistentDataPath + "/Save";
			if (!Directory.Exists(directoryPath))
			{ Directory.CreateDirectory(directoryPath); }
			using (TextWriter writer = new StreamWriter(directoryPath + "/TeamFormations.xml"))
			{
				TeamFormations tempTeamFormation = new TeamFormations();
				
				tempTeamFormation.DataList = new List<TeamFormation>();
				foreach (var TeamInfo in FormationList)
				{
					tempTeamFormation.DataList.Add(TeamInfo.Value);
				}
				// The current team index is written into the same file.
				tempTeamFormation.CurTeamIdx = CurTeamIdx;

				XmlSerializer serializer = new XmlSerializer(typeof(TeamFormations));
				serializer.Serialize(writer, tempTeamFormation);
			}
		}
	}
    public InvenCard CreateExceptitonExtra(eChPosition pos, ushort level, eChElement element)
    {
        // Builds the same unstored placeholder that GetCardExceptionExtra returns for an empty
        // slot.
        int plusIdx = InvenCard.GetIDByPosition(pos, element);
        InvenCard plusCard = new InvenCard(0, plusIdx, level, 0, 0, 0, 0, 0, 0, 0);
        return plusCard;
    }

    // 대상 Card에 현재 위치에 대한 PositionBonus를 적용함
    public void SetPositionBonus(InvenCard _InvenCard, eChPosition pos, int index)
    {
        // Bonus first, so the stat recalculation includes it.
        _InvenCard.CheckPositionBonus(pos, index);
        _InvenCard.CalcGameStats();
    }
}
