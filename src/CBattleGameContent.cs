/*
 * Holds a battle's score, point totals and turn win type; the constructor and InitContent both set
 * every number to 0 and the win type to NOTHING.
 */
using UnityEngine;

public class CBattleGameContent
{

    public int Score { get; set; }
	public int TotalPoint { get; set; }
	public int MVPPoint { get; set; }
	public int TimePoint { get; set; }
	public int MatchPlayerPoint { get; set; }
    public eFIGHTPOINT TurnWinType { get; set; }

    public CBattleGameContent()
    {
        Score = 0;
        TotalPoint = 0;
        MVPPoint = 0;
        TimePoint = 0;
        MatchPlayerPoint = 0;
        TurnWinType = eFIGHTPOINT.NOTHING;
    }

    public void InitContent()
    {
        Score = 0;
        TotalPoint = 0;
        MVPPoint = 0;
        TimePoint = 0;
        MatchPlayerPoint = 0;
        TurnWinType = eFIGHTPOINT.NOTHING;
    }
}
