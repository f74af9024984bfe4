/*
 * Holds the player's all-star room id, join count and end time, turning the server's remaining
 * seconds into a local end time. A positive id means a room exists, and Clear resets all three
 * fields.
 */
using System;

public class MyAllStarRoomInfo
{
	public long SID { get; set; }
	public int JoinCnt { get; set; }
	public DateTime EndTime;
	
	public void FromServerData(SC_MyAllStar msg)
	{
		SID = msg.room_sid;			
		JoinCnt = msg.my_room_join_cnt;
		// A remain_time of 3600 gives an end time one hour after now.
		EndTime = System.DateTime.Now.AddSeconds((double)msg.remain_time);
	}

	public void FromServerData(BasicAllStarRoomInfo roomInfo)
	{
		SID = roomInfo.room_sid;
		JoinCnt = roomInfo.join_count;
		EndTime = System.DateTime.Now.AddSeconds((double)roomInfo.expire_remain_time);
	}

	public bool IsExist { get { return SID > 0; } }

	public void Clear()
	{
		SID = 0;
		JoinCnt = 0;
		EndTime = new DateTime();
	}
}
