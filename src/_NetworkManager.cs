/*
 * Connects to the game server over TCP and keeps one asynchronous receive pending. Each completed
 * read is dispatched on the ushort command at the start of the buffer to a handler that copies
 * account, card or team data into other singletons. Sending serializes an object and starts an
 * asynchronous send. m_Sock doubles as the connection state: null means not connected, so
 * ConnectToServer must run before any send. The handlers run inside the receive callback and parse
 * only the bytes of a single read into the fixed buffer.
 */
using System;
using System.Net.NetworkInformation;
using System.Text;
using UnityEngine;
using System.Net.Sockets;

public class _NetworkManager : Singleton<_NetworkManager>
{
    private const string c_strIP = "192.168.0.99";
    private const int c_nPort = 16230;
    
    /// <summary>
    /// Null until a connection attempt succeeds, and set back to null when the attempt throws; the
    /// callbacks check it before use.
    /// </summary>
    Socket m_Sock;
    byte[] m_SendBuf;
    /// <summary>
    /// Shared by every receive. Each read overwrites it from index 0 and the handlers parse
    /// straight from it, so a message is assumed to fit in one read of at most 1024 bytes.
    /// </summary>
    byte[] m_RecvBuf = new byte[1024];

    // 유저를 구분할 아이디
    byte[] m_UserID = new byte[40];

    /// <summary>
    /// Uses the physical address of the first adapter whose address string is non-empty; once id is
    /// set, later adapters are skipped. The result replaces the 40-byte array, so m_UserID takes
    /// that string's length, and it is empty when no such adapter exists.
    /// </summary>
    public void Initialize()
    {
        // 자신의 디바이스 MAC주소를 이용해서 ID를 만든다..
        NetworkInterface[] Adapter = NetworkInterface.GetAllNetworkInterfaces();
        string id = string.Empty;
        foreach (var item in Adapter)
        {
            if (id == string.Empty)
            {
                IPInterfaceProperties ip = item.GetIPProperties();
                id = item.GetPhysicalAddress().ToString();
            }
        }
        // byte[]배열로 변환...
        m_UserID = Encoding.ASCII.GetBytes(id);
    }

    // 시작시 접속코드...
    public void ConnectToServer()
    {
        // An existing socket makes repeated calls do nothing, so a second connection is never
        // opened.
        if (m_Sock != null)
        {
            return;
        }

        try
        {
            m_Sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Connect blocks the calling thread until it succeeds or throws.
            m_Sock.Connect(c_strIP, c_nPort);
            if (m_Sock.Connected)
            {
                Debug.Log(string.Format("Connect Success"));
            }
            else
            {
                Debug.Log(string.Format("Connect Failed"));
                return;
            }
            // Starts the receive loop; ProcRecvComplete re-arms it after each non-empty read.
            m_Sock.BeginReceive(m_RecvBuf, 0, m_RecvBuf.Length, SocketFlags.None, new AsyncCallback(ProcRecvComplete), null);
        }
        catch (Exception err)
        {
            Debug.Log(err.Message);
            // Closing and clearing the socket lets a later ConnectToServer call try again.
            if (m_Sock != null)
            {
                m_Sock.Close();
                m_Sock = null;
            }
        }

    }

    // 내가 받은 비동기 결과 값에 대한 처리
    void ProcSendComplete(IAsyncResult AR)
    {
        try
        {
            if (m_Sock == null)
            {
                return;
            }

            int size = m_Sock.EndSend(AR);
            // A zero-byte send is only logged; nothing is resent.
            if(size == 0)
            {
                Debug.Log(string.Format("Send Failed"));
            }
            else
            {
                Debug.Log(string.Format("Send bytes size : {0}", size));
            }
            
        }
        catch(Exception err)
        {
            Debug.Log(err.Message);
        }
    }

    void ProcRecvComplete(IAsyncResult AR)
    {
        try
        {
            if (m_Sock == null)
            {
                Debug.Log(string.Format("m_Sock is null"));
                return;
            }

            int size = m_Sock.EndReceive(AR);
            // A zero-byte read means the peer closed the connection. No new receive is started, so
            // the loop ends here. An exception also skips the re-arm.
            if (size == 0)
            {
                Debug.Log(string.Format("Receive Failed"));
            }
            else
            {
                // The first bytes of the buffer hold the command id. Unlisted commands are
                // ignored, but the receive is still re-armed.
                ushort protocol = CNetConverter.ByteArrayToObject<ushort>(m_RecvBuf);

                switch((MSG_COMMAND)protocol)
                {
                    case MSG_COMMAND.SC_LOGIN:
                        ResponseLogin(m_RecvBuf);
                        break;
                    case MSG_COMMAND.SC_ALL_BASIC_DATA:
                        ResponseAllBasicData(m_RecvBuf);
                        break;
                    case MSG_COMMAND.SC_ALL_TEAM_DATA:
                        ResponseAllTeamData(m_RecvBuf);
                        break;
                    case MSG_COMMAND.SC_FLAG:
                        ResponseFlag(m_RecvBuf);
                        break;
                }

                //다시 받을 준비
                m_Sock.BeginReceive(m_RecvBuf, 0, m_RecvBuf.Length, SocketFlags.None, new AsyncCallback(ProcRecvComplete), null);
            }
            
        }
        catch (Exception err)
        {
            Debug.Log(err.Message);
        }
    }

    // 서버로 요청할 때 사용할 함수
    void ReqClientToServer(object Msg)
    {
        // Serializes Msg into the shared send buffer and queues the send; m_Sock must already be
        // connected.
        m_SendBuf = CNetConverter.ObjectToByteArray(Msg);
        
        // 스트림에 메시지를 보냄...
        m_Sock.BeginSend(m_SendBuf, 0, m_SendBuf.Length, SocketFlags.None, new AsyncCallback(ProcSendComplete), null);
    }

    // 로그인에 대한 처리...
    void ResponseLogin(byte[] RecvBuf)
    {
        SC_Login result = CNetConverter.ByteArrayToObject<SC_Login>(RecvBuf);
        // Only a result of 1 counts as success.
        if(result.result == 1)
        {
            Debug.Log("Login Success");
        }
        else
        {
            Debug.Log("Login Failed");
        }
    }
    
    void ResponseAllBasicData(byte[] RecvBuf)
    {
        var AllData = CNetConverter.ByteArrayToObject<SC_AllBasicData>(RecvBuf);

        // Account fields are copied one by one into the existing asset info.
        var assetInfo = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo;

        // 게임셋 정보
        assetInfo.AccountID = AllData.accountInfo.strAccountId;
        assetInfo.NickName = AllData.accountInfo.strNickName;
        assetInfo.MaxStamina = AllData.accountInfo.iMaxStamina;
        assetInfo.MaxSpirit = AllData.accountInfo.iMaxSpirit;
        assetInfo.Stamina = AllData.accountInfo.iStamina;
        assetInfo.Spirit = AllData.accountInfo.iSpirit;
        assetInfo.Cash = AllData.accountInfo.iStone;
        assetInfo.Gold = AllData.accountInfo.iGold;
        assetInfo.HomeLv = AllData.accountInfo.iHomeLv;

        // 플레이어 카드 데이터
        var offset = CNetConverter.GetSize<SC_AllBasicData>();

        // Cards start right after the fixed header, at the header's size, and each card takes
        // cardSize bytes.
        var cardSize = CNetConverter.GetSize<BasicCard>();
        
        // The loop stops at card_count or at the first card that would run past the buffer. For
        // example, with a 1024-byte buffer, a 100-byte header and 50-byte cards, card 18 would end
        // at 1050 and is dropped, so only cards 0 to 17 are read.
        for (int i = 0; i < AllData.card_count && offset + (i + 1) * cardSize <= RecvBuf.Length; i++)
        {
            var card = CNetConverter.ByteArrayToObject<BasicCard>(RecvBuf, offset + i * cardSize);
            // The server's skill level is shifted down by one, so a level of 1 becomes 0.
            var addCard = new InvenCard(card.iHandle,
                card.iId,
                card.iLv,
                card.iExp,
                (ushort)(card.iSkillLv - 1),
                card.iPOWplusCnt,
                card.iTECplusCnt,
                card.iPHYplusCnt,
                card.iSPDplusCnt,
                card.iFavorite,
                null,
                null,
                null);

            Inventory.Instance.AddCard(addCard);
        }
    }

    void ResponseAllTeamData(byte[] RecvBuf)
    {
        var allTeam = CNetConverter.ByteArrayToObject<SC_AllTeamData>(RecvBuf);
        var offset = CNetConverter.GetSize<SC_AllTeamData>();
        var teamDataSzie = CNetConverter.GetSize<Team>();

        // Uses the same bounded walk as the card loop, reading one Team record per step after the
        // SC_AllTeamData header.
        for(int i = 0; i < allTeam.TeamCount && offset + (i + 1) * teamDataSzie <= RecvBuf.Length; i++)
        {
            var team = CNetConverter.ByteArrayToObject<Team>(RecvBuf, offset + i * teamDataSzie);

            var userTeam = new TeamFormation();
            userTeam.TeamIdx = team.iTeamId;
            userTeam.AceFormationIdx = team.iAceIndex;

            // Slots 0-2 go to FwHandleList, 3-5 to MfHandleList, 6-8 to DfHandleList and slot 9 to
            // GkHandle, so iCardHandle needs at least ten entries.
            userTeam.FwHandleList = new long[] { team.iCardHandle[0], team.iCardHandle[1], team.iCardHandle[2] };
            userTeam.MfHandleList = new long[] { team.iCardHandle[3], team.iCardHandle[4], team.iCardHandle[5] };
            userTeam.DfHandleList = new long[] { team.iCardHandle[6], team.iCardHandle[7], team.iCardHandle[8] };
            userTeam.GkHandle = team.iCardHandle[9];

            // Entries are keyed by TeamIdx.
            TeamFormationManager.Instance.FormationList.Add(userTeam.TeamIdx, userTeam);
        }
    }

    void ResponseFlag(byte[] RecvBuf)
    {
        SC_Flag Flag = CNetConverter.ByteArrayToObject<SC_Flag>(RecvBuf);
    }
}
