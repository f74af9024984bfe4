/*
 * Owns the one TCP connection to the game server. It picks a host from the server option, encrypts
 * each message sent through ReqSendMsg, and decrypts incoming bytes into a fixed 64 KB buffer.
 * That buffer is split into messages sized by their header, and each one is routed by reflection
 * to OnRecv_<TypeName> methods on registered Unity objects and on this manager. The first connect
 * sends a full CS_Login; when a send finds no connection, the message is queued, a reconnect sends
 * CS_DummyLogin, and a successful SC_DummyLogin replays the queue. Requests with a tracked reply
 * keep a wait spinner visible until that reply arrives, and the OnRecv_ handlers here copy server
 * data into the game's managers and open result or error popups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Singleton MonoBehaviour reached through SingletonBehaviour&lt;NetworkManager&gt;.Instance, a
/// path several handlers below also use to call back into it. Reading and dispatch run from a
/// coroutine, so every OnRecv_ handler runs on the Unity main thread and works on the shared
/// receive buffer directly.
/// </summary>
public class NetworkManager : SingletonBehaviour<NetworkManager> {
    /// <summary>
    /// Host entries for eServer values. The constructor files each one under its server and
    /// CreateTcpClient resolves the chosen one; the staging hosts are written inline in the
    /// constructor instead of as constants.
    /// </summary>
    private const string c_strServiceIP = "live-kr.example";
    private const string c_strServiceIP_gb = "live-global.example";
    private const string c_strIP = "203.0.113.147";
    private const string c_strIP_cust = "192.168.0.161";
    /// <summary>
    /// Every server is reached on this one port; only the host differs.
    /// </summary>
    private const int c_nPort = 16230;
    /// <summary>
    /// Number of automatic reconnect attempts ReShowExceptionMsgBox makes before the retry popup
    /// appears. The popup opens once m_nReconnectCount exceeds 3, so failures 1 to 3 retry on their
    /// own and the 4th shows it.
    /// </summary>
    private const int c_nConnectPopupCount = 3;

    public bool IsActivated { get; set; }

    #region Network
    /// <summary>
    /// Resolves the host for the configured server and opens a new connection on c_nPort. It also
    /// clears m_CurRecvBufOffset so bytes of a partial message carried over from an earlier
    /// connection are not joined to the new stream's first read.
    /// </summary>
    private System.Net.Sockets.TcpClient CreateTcpClient() {
        m_CurRecvBufOffset = 0;
        var server = Singleton<OptionManager>.Instance.Server;
        // A non-negative SpecServer overrides the normal Server option, and a negative value means
        // no override. For example, SpecServer 0 selects the eServer whose value is 0, whatever
        // Server holds.
        if (0 <= Singleton<OptionManager>.Instance.SpecServer) {
            server = (eServer)Singleton<OptionManager>.Instance.SpecServer;
        }
        // The TcpClient(host, port) constructor connects synchronously and throws on failure, and
        // an eServer with no entry in m_ServiceIps throws KeyNotFoundException. Every caller wraps
        // this call in try/catch and turns either exception into its own retry path.
        return new TcpClient(m_ServiceIps[server], c_nPort);
    }
    /// <summary>
    /// Consecutive failed attempts on the reconnect path. CreateTcpClientAndInitialize and the
    /// ReqSendMsg catch increment it, a successful reconnect resets it to 0, and
    /// ReShowExceptionMsgBox compares it against c_nConnectPopupCount.
    /// </summary>
    private int m_nReconnectCount;
    /// <summary>
    /// Builds the two lookup tables before any connection: server to host, and command to message
    /// type. Dictionary.Add throws on a repeated key, so each eServer and each MSG_COMMAND can
    /// appear only once.
    /// </summary>
    private NetworkManager() {
        m_ServiceIps.Add(eServer.live_ko, c_strServiceIP);
        m_ServiceIps.Add(eServer.dev_ko, "staging-kr.example");
        m_ServiceIps.Add(eServer.live_global, c_strServiceIP_gb);
        m_ServiceIps.Add(eServer.dev_global, "staging-global.example");
        m_ServiceIps.Add(eServer.custom_1, c_strIP);
        m_ServiceIps.Add(eServer.custom_2, c_strIP_cust);

        // Each entry ties a wire command to the struct CNetConverter decodes it into. The struct's
        // type name also picks the handler: a message decoded as SC_Login goes to methods named
        // OnRecv_SC_Login. ProcMsgs skips incoming commands that are not listed here, using the
        // size in their header.
        m_MsgTypeDic.Add(MSG_COMMAND.CS_LOGIN, typeof(CS_Login));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_LOGIN, typeof(SC_Login));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALL_BASIC_DATA, typeof(SC_AllBasicData));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALL_TEAM_DATA, typeof(SC_AllTeamData));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FLAG, typeof(SC_Flag));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_BOX, typeof(CS_Box));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_BOX, typeof(SC_Box));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CARD, typeof(SC_Card));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_UPDATE_TEAM, typeof(CS_UpdateTeam));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_TEAM, typeof(SC_UpdateTeam));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALL_NORMAL_MATCH, typeof(SC_AllNormalMatch));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_MATCH, typeof(SC_UpdateMatch));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MATCH_COMPLETE, typeof(CS_MatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MATCH_COMPLETE, typeof(SC_MatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_USER_EXP, typeof(SC_UpdateUserExp));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_USER_LEVEL_UP, typeof(SC_UserLevelUp));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MATCH_START, typeof(CS_MatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MATCH_START, typeof(SC_MatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ENCHANT, typeof(CS_Enchant));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ENCHANT, typeof(SC_Enchant));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ENCHANT_FAIL, typeof(SC_EnchantFail));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_CARD_EXP, typeof(SC_UpdateCardExp));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_MONEY, typeof(SC_UpdateMoney));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_UPDATE_MANAGER, typeof(CS_UpdateManager));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_MANAGER, typeof(SC_UpdateManager));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_USE_SKILL, typeof(CS_UseSkill));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_USE_SKILL, typeof(SC_UseSkill));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_USE_SKILL_FAIL, typeof(SC_UseSkillFail));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_STSP, typeof(SC_UpdateSTSP));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MISSION_REWARD, typeof(SC_MissionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SELL_CARD, typeof(CS_SellCard));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SELL_CARD, typeof(SC_SellCard));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_EVOLUTION, typeof(CS_Evolution));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_EVOLUTION, typeof(SC_Evolution));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_EVOLUTION_FAIL, typeof(SC_EvolutionFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_DUMMY_LOGIN, typeof(CS_DummyLogin));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_REQUEST_STSP, typeof(CS_RequestSTSP));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_REQUEST_STSP, typeof(SC_RequestSTSP));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_DUMMY_LOGIN, typeof(SC_DummyLogin));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MATCHSTART_FAIL, typeof(SC_MatchStartFail));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MISSION_REWARD_FAIL, typeof(SC_MissionRewardFail));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPECIAL_MATCH, typeof(SC_SpecialMatch));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALL_SPECIAL_MATCH, typeof(SC_AllSpecialMatch));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH, typeof(CS_RefreshSpecialMatch));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SPONSOR_LIST, typeof(CS_SponsorList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_LIST, typeof(SC_SponsorList));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SPONSOR_CHANGE, typeof(CS_SponsorChange));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_CHANGE, typeof(SC_SponsorChange));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_CHANGE_FAIL, typeof(SC_SponsorChangeFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SPONSOR_ADD, typeof(CS_SponsorAdd));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_ADD, typeof(SC_SponsorAdd));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SPONSOR_MISSION_REWARD, typeof(CS_SponsorMissionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_MISSION_REWARD, typeof(SC_SponsorMissionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL, typeof(SC_SponsorMissionRewardFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_CHAIN_MISSION_LIST, typeof(CS_ChainMissionList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CHAIN_MISSION_LIST, typeof(SC_ChainMissionList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ADD_CHAIN_MISSION, typeof(SC_AddChainMission));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CLEAR_CHAIN_MISSION, typeof(SC_ClearChainMission));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_CHAIN_MISSION_REWARD, typeof(CS_ChainMissionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CHAIN_MISSION_REWARD, typeof(SC_ChainMissionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CHAIN_MISSION_REWARD_FAIL, typeof(SC_ChainMissionRewardFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND_AND_RECOMMEND, typeof(CS_FriendAndRecommend));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_AND_RECOMMEND, typeof(SC_FriendAndRecommend));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND, typeof(CS_Friend));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND, typeof(SC_Friend));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND_REQUEST, typeof(CS_FriendRequest));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_REQUEST, typeof(SC_FriendRequest));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND_RESPONSE, typeof(CS_FriendResponse));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_RESPONSE, typeof(SC_FriendResponse));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND_DELETE, typeof(CS_FriendDelete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_DELETE, typeof(SC_FriendDelete));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_UPDATE_PASSIVE, typeof(CS_UpdatePassive));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_PASSIVE, typeof(SC_UpdatePassive));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_CREATE, typeof(CS_AllStarCreate));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_CREATE, typeof(SC_AllStarCreate));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_LIST, typeof(CS_AllStarList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_LIST, typeof(SC_AllStarList));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MY_ALLSTAR, typeof(CS_MyAllStar));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MY_ALLSTAR, typeof(SC_MyAllStar));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_JOIN, typeof(CS_AllStarJoin));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_JOIN, typeof(SC_AllStarJoin));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ENTER_ROOM, typeof(CS_EnterRoom));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ENTER_ROOM, typeof(SC_EnterRoom));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL, typeof(SC_AllStarJoinFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_MATCH_START, typeof(CS_AllStarMatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_MATCH_START, typeof(SC_AllStarMatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_MATCH_START_FAIL, typeof(SC_AllStarMatchStartFail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE, typeof(CS_AllStarMatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE, typeof(SC_AllStarMatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_REWARD, typeof(CS_AllStarReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_REWARD, typeof(SC_AllStarReward));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_GET_REWARD, typeof(CS_AllStarGetReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ALLSTAR_GET_REWARD, typeof(SC_AllStarGetReward));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ALLSTAR_JOIN_CANCEL, typeof(CS_AllStarJoinCancel));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FLAG, typeof(CS_Flag));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_DEFAULT_CARD, typeof(CS_DefaultCard));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_DEFAULT_CARD, typeof(SC_DefaultCard));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TRANSFER_MARKET, typeof(SC_TransferMarket));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TRANSFER_MARKET, typeof(CS_TransferMarket));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_GP, typeof(SC_UpdateGP));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TRANSFER_RELOAD, typeof(SC_TransferReload));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TRANSFER_RELOAD, typeof(CS_TransferReload));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TRANSFER_SLOT_PLUS, typeof(SC_TransferSlotPlus));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TRANSFER_SLOT_PLUS, typeof(CS_TransferSlotPlus));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TRANSFER_BUY, typeof(SC_TransferBuy));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TRANSFER_BUY, typeof(CS_TransferBuy));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TRANSFER_UPDATE, typeof(SC_TransferUpdate));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_COST, typeof(SC_UpdateCost));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_LOAD, typeof(CS_MailLoad));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_OPEN, typeof(CS_MailOpen));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_DELETE, typeof(CS_MailDelete));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_ITEM_RECEIVE, typeof(CS_MailItemReceive));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_LOAD, typeof(SC_MailLoad));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_OPEN, typeof(SC_MailOpen));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_DELETE, typeof(SC_MailDelete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE, typeof(SC_MailItemReceive));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL, typeof(CS_MailItemReceiveAll));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_DELETE_ALL, typeof(CS_MailDeleteAll));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL, typeof(SC_MailItemReceiveAll));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_DELETE_ALL, typeof(SC_MailDeleteAll));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MAIL_WRITE, typeof(CS_MailWrite));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_WRITE, typeof(SC_MailWrite));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MAIL_COUNT, typeof(SC_MailCount));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_FRIEND_FIND, typeof(CS_FriendFind));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_FIND, typeof(SC_FriendFind));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SHOP_ST, typeof(CS_ShopST));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SHOP_LP, typeof(CS_ShopLP));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SHOP_ST, typeof(SC_ShopST));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SHOP_LP, typeof(SC_ShopLP));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_EXTEND_INVEN, typeof(CS_ShopExtendInven));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_EXTEND_INVEN, typeof(SC_ShopExtendInven));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_EXTEND_FRIEND, typeof(CS_ShopExtendFriend));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_EXTEND_FRIEND, typeof(SC_ShopExtendFriend));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_BUY_STONE, typeof(CS_ShopBuyStone));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_BUY_STONE, typeof(SC_ShopBuyStone));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_BUY_STONE_FOR_NORRITEC, typeof(CS_ShopBuyStoneForNorritec));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CASH_LIST, typeof(SC_CashList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_BUDDY_POINT, typeof(SC_UpdateBuddyPoint));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_DUP_LOGIN, typeof(SC_Dup_Login));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SET_NICKNAME, typeof(CS_SetNickName));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SET_NICKNAME, typeof(SC_SetNickName));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL, typeof(CS_SponsorMissionRewardAll));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_ALL, typeof(SC_SponsorMissionRewardAll));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MISSION_REWARD_ALL, typeof(CS_MissionRewardAll));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MISSION_REWARD_ALL, typeof(SC_MissionRewardAll));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_REVIEW, typeof(CS_Review));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_REVIEW, typeof(SC_Review));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_MEMO_UPDATE, typeof(CS_MemoUpdate));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_MEMO_UPDATE, typeof(SC_MemoUpdate));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_PROFILE, typeof(CS_Profile));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_PROFILE, typeof(SC_Profile));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_PROFILE_FAIL, typeof(SC_Profile_Fail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GACHA, typeof(CS_Gacha));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GACHA, typeof(SC_Gacha));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GACHA_FAIL, typeof(SC_GachaFail));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_INVITE_COUNT, typeof(SC_InviteCount));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_RECOMMEND_COUNT, typeof(CS_RecommendCount));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_RECOMMEND_COUNT, typeof(SC_RecommendCount));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_GACHA_TICKET, typeof(SC_UpdateGachaTicket));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_FRIEND_REQUEST_COUNT, typeof(SC_FriendRequestCount));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLLECTION_LIST, typeof(CS_CollectionList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLLECTION_LIST, typeof(SC_CollectionList));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLLECTION_REWARD, typeof(CS_CollectionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLLECTION_REWARD, typeof(SC_CollectionReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLLECTION_REWARD_FAIL, typeof(SC_CollectionReward_Fail));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TUTORIAL, typeof(CS_Tutorial));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TUTORIAL, typeof(SC_Tutorial));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_DISPLAY, typeof(CS_Display));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_DISPLAY, typeof(SC_Display));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_INFO, typeof(CS_ColosseumInfo));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_START, typeof(CS_ColosseumStart));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_COMPLETE, typeof(CS_ColosseumComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_RESET, typeof(CS_ColosseumReset));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_REWARD, typeof(CS_ColosseumReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_INFO, typeof(SC_ColosseumInfo));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_START, typeof(SC_ColosseumStart));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_COMPLETE, typeof(SC_ColosseumComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_RESET, typeof(SC_ColosseumReset));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_REWARD, typeof(SC_ColosseumReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_ENDSESSION, typeof(SC_ColosseumEndSession));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE, typeof(CS_ColosseumChangeRankPage));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE, typeof(SC_ColosseumChangeRankPage));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_BUY_GOLD, typeof(CS_BuyGold));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_BUY_GOLD, typeof(SC_BuyGold));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_CARD_LOCK, typeof(CS_CardLock));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_CARD_LOCK, typeof(SC_CardLock));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_INVEN_COUNT, typeof(SC_UpdateInvenCount));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_CHAIN_MISSION, typeof(SC_UpdateChainMission));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_SPONSOR_MISSION, typeof(SC_UpdateSponsorMission));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_GACHA_SAVED_POINT, typeof(SC_UpdateGachaSavedPoint));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_TUTORIAL_RESET, typeof(CS_Tutorial_Reset));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_TUTORIAL_RESET, typeof(SC_Tutorial_Reset));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_DISCONNECT, typeof(SC_Disconnect));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_FRIEND_COUNT, typeof(SC_UpdateFriendCount));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_BUY_STONE_FOR_IOS, typeof(CS_ShopBuyStoneForIOS));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_PURCHASE_TRANSACTION, typeof(CS_PurchaseTransaction));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_PURCHASE_TRANSACTION, typeof(SC_PurchaseTransaction));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_PURCHASE_UNKNOWN, typeof(SC_PurchaseUnknown));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GUEST_BIND, typeof(CS_GuestBind));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GUEST_BIND, typeof(SC_GuestBind));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GUEST_EXIST_DATA, typeof(CS_GuestExistData));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GUEST_EXIST_DATA, typeof(SC_GuestExistData));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GACHA_PAGE, typeof(CS_Gacha_Page));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GACHA_PAGE, typeof(SC_Gacha_Page));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GACHA_COOLTIME_UPDATE, typeof(SC_Gacha_Cooltime_Update));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_ADD, typeof(SC_Item_Add));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_UPDATE, typeof(SC_Item_Update));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_REMOVE, typeof(SC_Item_Remove));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ITEM_LIST, typeof(CS_Item_List));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_LIST, typeof(SC_Item_List));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ITEM_ENCHANT, typeof(CS_Item_Enchant));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_ENCHANT, typeof(SC_Item_Enchant));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ITEM_SELL, typeof(CS_Item_Sell));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_SELL, typeof(SC_Item_Sell));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ITEM_EVOL, typeof(CS_Item_Evol));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_EVOL, typeof(SC_Item_Evol));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_ITEM_EQUIP, typeof(CS_Item_Equip));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_EQUIP, typeof(SC_Item_Equip));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_ITEM_COUNT, typeof(SC_Item_Count));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_REGISTER_SUPPORT, typeof(CS_RegisterSupport));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_REGISTER_SUPPORT, typeof(SC_RegisterSupport));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_INFO, typeof(CS_GalaxyInfo));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_INFO, typeof(SC_GalaxyInfo));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_INFO_ERROR, typeof(SC_GalaxyInfoError));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_MATCH_TARGET, typeof(CS_GalaxyMatchTarget));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_MATCH_TARGET, typeof(SC_GalaxyMatchTarget));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_MATCH_START, typeof(CS_GalaxyMatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_MATCH_START, typeof(SC_GalaxyMatchStart));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE, typeof(CS_GalaxyMatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE, typeof(SC_GalaxyMatchComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_LEAGUE_COMPLETE, typeof(SC_GalaxyLeagueComplete));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD, typeof(CS_GalaxyLeagueReward));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD, typeof(SC_GalaxyLeagueReward));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_LEAGUE_RESET, typeof(CS_GalaxyLeagueReset));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_LEAGUE_RESET, typeof(SC_GalaxyLeagueReset));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_AWAY_REWARD, typeof(SC_GalaxyAwayReward));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_GALAXY_RANK, typeof(CS_GalaxyRank));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_GALAXY_RANK, typeof(SC_GalaxyRank));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_PREPARE_DAILY_EVENT, typeof(SC_PrepareDailyEvent));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_GLOBE, typeof(SC_UpdateGlobe));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_SHOP_GLOBE, typeof(CS_ShopGlobe));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_SHOP_GLOBE, typeof(SC_ShopGlobe));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_USE_GIFTBOX, typeof(SC_UseGiftBox));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_UPDATE_GIFTBOX, typeof(SC_UpdateGiftBox));
        m_MsgTypeDic.Add(MSG_COMMAND.CS_USE_GIFTBOX, typeof(CS_UseGiftBox));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_BUFF, typeof(SC_Buff));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_BUFF_LIST, typeof(SC_BuffList));
        m_MsgTypeDic.Add(MSG_COMMAND.SC_COLOSSEUM_REMAIN_COUNT, typeof(SC_Colosseum_RemainCount));
    }

    /// <summary>
    /// TCP Connect와 로그인 메시지 전송
    /// </summary>
    /// <param name="strNickName">Nick name.</param>
    public void InitByName(string strNickName) {
        // Does nothing while a live connection exists, so a second call cannot open a second
        // socket.
        if (m_TcpClient != null && m_TcpClient.Connected)
            return;

        // Keeps the nickname as ASCII bytes; Encoding.ASCII turns each non-ASCII character into
        // '?'.
        m_UserID = System.Text.Encoding.ASCII.GetBytes(strNickName);

        // On a poor signal no connection is attempted. The popup's button runs
        // CreateTcpClientAndLogin instead, and hiding the close button leaves that retry as the
        // only way out of the popup.
        if (Util.IsWeakNetworkSignal()) {
            Singleton<LogMsgBoxManager>.Instance.AddLog("InitByName. Util.IsWeakNetworkSignal() == true ", false);
            Debug.Log("InitByName. Util.IsWeakNetworkSignal() == true ");
            m_ExceptionMsgBox.Open(CreateTcpClientAndLogin, string.Empty, "error_network_wifi", "error_network_btn", null);

            if (m_ExceptionMsgBox.m_CloseBtn != null)
                m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);

            return;
        }

        try {
            // Cipher.Init runs for each new connection and before ReqLogin writes the first
            // message. Moving it after the send would encrypt the login with whatever cipher state
            // existed before.
            m_TcpClient = CreateTcpClient();
            Singleton<Cipher>.Instance.Init();

            // Sizes the socket receive buffer to m_RecvBuf (65536 bytes). NoDelay turns off Nagle
            // batching, so small requests are written out at once.
            m_TcpClient.ReceiveBufferSize = m_RecvBuf.Length;
            m_TcpClient.NoDelay = true;

            // With the synchronous constructor this is normally true here. The check keeps the
            // stream, login and reader from starting on an unconnected client.
            if (m_TcpClient.Connected) {
                Debug.Log("Connect Success");
                // Stream 을 끝을 얻음.
                m_NetworkStream = m_TcpClient.GetStream();
                // The login is sent before RecvRoutine starts, and its reply waits in the socket
                // until the coroutine's first read.
                ReqLogin();

                // Started by name so the catch blocks here and in ReqSendMsg can stop it with
                // StopCoroutine("RecvRoutine"). A coroutine started from an IEnumerator value
                // would not be stopped by the string form.
                StartCoroutine("RecvRoutine");
            }
        }
#pragma warning disable 0168
        catch (System.Exception e)
#pragma warning restore 0168
        {
            // Any exception in the connect sequence tears down the half-built client and stream
            // and stops the reader. It then tries once more 0.1 seconds later through
            // CreateTcpClientAndLogin, which shows a retry popup if that attempt also fails.
            Debug.Log("m_TcpClient.Connected == false");
            if (m_TcpClient != null)
                m_TcpClient.Close();
            if (m_NetworkStream != null)
                m_NetworkStream.Dispose();
            m_TcpClient = null;
            m_NetworkStream = null;
            StopCoroutine("RecvRoutine"); // 수신 Routine을 중지함.
            Invoke("CreateTcpClientAndLogin", 0.1f); // Connect를 0.1초 뒤에 재시도
        }
    }

    /// <summary>
    /// Retry entry point for the full-login path, used by the poor-signal popup, the InitByName
    /// catch, ReShowExceptionLoginMsgBox and the SC_Login failure popup. Unlike InitByName it does
    /// not check for an existing connection, and it keeps no attempt count: each failure leads to a
    /// popup after one second.
    /// </summary>
    void CreateTcpClientAndLogin() {
        try {
            m_TcpClient = CreateTcpClient();
            Singleton<Cipher>.Instance.Init();

            m_TcpClient.ReceiveBufferSize = m_RecvBuf.Length;
            m_TcpClient.NoDelay = true;

            if (m_TcpClient.Connected) {
                Debug.Log("Connect Success by CreateTcpClientAndLogin");
                // Stream 을 끝을 얻음.
                m_NetworkStream = m_TcpClient.GetStream();

                // Hides the spinner before ReqLogin, which may show it again for the user/me fetch
                // or for the tracked login reply.
                m_WaitUIObj.SetActive(false);
                ReqLogin();

                StartCoroutine("RecvRoutine");
            }
            else {
                // The client is not connected although nothing threw, so it is dropped and the
                // user is offered another attempt.
                if (m_TcpClient != null)
                    m_TcpClient.Close();
                m_TcpClient = null;

                m_WaitUIObj.SetActive(false);
                StartCoroutine("ReShowExceptionLoginMsgBox");
            }
        }
#pragma warning disable 0168
        catch (System.Exception e) {
#pragma warning restore 0168
            // Any exception goes to the same delayed popup as an unconnected client.
            StartCoroutine("ReShowExceptionLoginMsgBox");
        }
    }

    /// <summary>
    /// Waits one second, then hides the spinner and shows the retry popup whose button calls
    /// CreateTcpClientAndLogin again. Each further failure comes back here, so this cycle has no
    /// attempt limit.
    /// </summary>
    IEnumerator ReShowExceptionLoginMsgBox() {
        yield return new WaitForSeconds(1f);
        m_WaitUIObj.SetActive(false);
        m_ExceptionMsgBox.Open(CreateTcpClientAndLogin, string.Empty, "error_network_1", "error_network_btn", null);

        if (m_ExceptionMsgBox.m_CloseBtn != null)
            m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads and dispatches incoming data for the current connection, checking once per physics
    /// step. It runs until both m_TcpClient and m_NetworkStream are null, which Initialize and the
    /// failure paths set. While only one of them is null it keeps polling without reading.
    /// </summary>
    IEnumerator RecvRoutine() {
        while (true) {
            // DataAvailable guards the Read, so the blocking call only runs when bytes are already
            // waiting and an idle socket cannot stall the main thread.
            if (m_TcpClient != null && m_NetworkStream != null && m_NetworkStream.DataAvailable) {
                // New bytes land after the m_CurRecvBufOffset bytes of an incomplete message kept
                // at the front, and the count is capped at the space left. Example: with 40 bytes
                // carried over, up to 65496 bytes are read starting at index 40.
                int size = m_NetworkStream.Read(m_RecvBuf, m_CurRecvBufOffset, m_RecvBuf.Length - m_CurRecvBufOffset	/*패킷이반으로갈릴수도있으니우리가처리한영역부터뒤로보냄*/);
                // Only a positive count is decrypted and processed; a zero-byte read leaves the
                // buffer untouched.
                if (size > 0) {
                    // Only the newly read span is decrypted, because the carried-over bytes were
                    // decrypted on the previous pass. The first size bytes of the returned array
                    // are copied back over the raw bytes, so m_RecvBuf then holds plaintext from
                    // index 0 up to offset plus size.
                    byte[] cryptBuffer = Singleton<Cipher>.Instance.Decrypt(m_RecvBuf, size, m_CurRecvBufOffset);
                    Buffer.BlockCopy(cryptBuffer, 0, m_RecvBuf, m_CurRecvBufOffset, size);

                    // Total plaintext length is carried bytes plus new bytes, e.g. 40 + 200 = 240.
                    // Through the ref parameter, ProcMsgs rewrites m_CurRecvBufOffset with the
                    // size of any new incomplete tail.
                    ProcMsgs(size + m_CurRecvBufOffset, m_RecvBuf, ref m_CurRecvBufOffset);
                }
            }
            else if (m_TcpClient == null && m_NetworkStream == null) {
                // Both references null means the connection was torn down, so the coroutine ends.
                // A new one is started after the next successful connect.
                yield break;
            }

            // Yields until the next FixedUpdate, so the socket is checked once per physics step
            // rather than once per rendered frame.
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Lets receivers outside this class read attached data at the offset passed to their OnRecv_
    /// method. The bytes are only valid during that call, because the next read and the compaction
    /// in ProcMsgs overwrite the buffer.
    /// </summary>
    public byte[] RecvBuf { get { return m_RecvBuf; } }

    /// <summary>
    /// NetWorkManager가 Start()를 하였는가?
    /// </summary>
    public bool IsStarted { get; private set; }
    /// <summary>
    /// Country code from the cached user/me reply, or "XX" when there is no reply yet or its
    /// country field is empty. ReqLogin and ReqDummyLogin send it as szCountry, and the tutorial's
    /// dummy friend entry uses it too.
    /// </summary>
    public string Country {
        get {
            if (m_jsonMyInfo == null)
                return "XX";
            string country = m_jsonMyInfo.GetField("country").str;
            return string.IsNullOrEmpty(country) ? "XX" : country;
        }
    }

    /// <summary>
    /// Drops the connection and every receiver registration. Nulling both client and stream makes
    /// RecvRoutine end on its next pass. The resend queue and the two wait lists are left as they
    /// are, and receivers must call RegMsgReceiver again to get messages.
    /// </summary>
    public void Initialize() {
        if (m_NetworkStream != null)
            m_NetworkStream.Close();
        m_NetworkStream = null;

        if (m_TcpClient != null)
            m_TcpClient.Close();
        m_TcpClient = null;

        m_RecvBuf.Initialize();

        // The receiver sets, the pending deregistrations and the shared object table are cleared
        // together, so no instance id is left pointing at an object.
        m_MsgReciverDic.Clear();
        m_MsgReciverDeregDic.Clear();
        m_ObjDic.Clear();
    }

    /// <summary>
    /// Unity start-up, also called early by TurnOnWaitUI when the wait UI is needed before Unity
    /// has run Start. The IsStarted guard keeps the spinner panel and the message box from being
    /// instantiated twice.
    /// </summary>
    void Start() {
        if (!IsStarted) {
            // The spinner is the m_SpinObject inside the instantiated NetworkWaitPanel. The rest
            // of this class only toggles that object's active state.
            GameObject objPrefab = Resources.Load("Prefab/Loading/NetworkWaitPanel") as GameObject;
            GameObject obj = GameObject.Instantiate(objPrefab) as GameObject;
            m_WaitUIObj = obj.GetComponent<NetworkWaitUI>().m_SpinObject;

            IsStarted = true;

            // The shared exception popup is parented to this manager, kept across scene loads and
            // hidden until a failure path opens it.
            GameObject newObj = GameObject.Instantiate(Resources.Load("Prefab/Loading/NetworkMsgBox")) as GameObject;
            newObj.transform.parent = transform;
            m_ExceptionMsgBox = newObj.GetComponent<MsgBoxYNBehaviour>();

            // Its close button is hidden, so network popups can only be left through their retry
            // action.
            if (m_ExceptionMsgBox.m_CloseBtn != null)
                m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);

            DontDestroyOnLoad(newObj);
            newObj.SetActive(false);

            // The spinner's CCheckNetResponse is handed this same popup instance.
            m_WaitUIObj.GetComponent<CCheckNetResponse>().m_NetExceptionMsgBox = m_ExceptionMsgBox;

            // When an NGUI UIRoot exists, both instantiated objects take its uniform scale. A
            // UIRoot Scale of 0.5, for example, gives each a localScale of (0.5, 0.5, 0.5).
            UIRoot ui = FindObjectOfType(typeof(UIRoot)) as UIRoot;
            if (ui != null) {
                float scale = ui.Scale;
                obj.transform.localScale = newObj.transform.localScale
                = new Vector3(scale, scale, scale);
            }
        }
        
        // The resend queue is emptied on every Start call, outside the IsStarted guard.
        m_ReSendMsgList.Clear();
    }

    /// <summary>
    /// Parsed user/me reply from the hub plugin, or null until a successful reply. It supplies
    /// Country and the szHubID and szEmail login fields, and while it is null a non-guest login
    /// fetches it first.
    /// </summary>
    JSONObject m_jsonMyInfo;
    /// <summary>
    /// Set when the user/me request returned an error, so ReqLogin stops asking and logs in without
    /// hub data. ReqLogin clears it again once that login is built.
    /// </summary>
    bool m_bUserMeFailed;

    /// <summary>
    /// The current socket and its stream. Both null means disconnected: ReqSendMsg then queues and
    /// reconnects, and RecvRoutine ends.
    /// </summary>
    TcpClient m_TcpClient;
    NetworkStream m_NetworkStream;

    /// <summary>
    /// ASCII bytes of the nickname given to InitByName.
    /// </summary>
    private byte[] m_UserID = new byte[40];

    /// <summary>
    /// Decrypted receive buffer. An incomplete message is kept at index 0, new bytes follow it, and
    /// handlers read attached data from it by offset. Its 65536-byte length also caps the size any
    /// single message may declare.
    /// </summary>
    private byte[] m_RecvBuf = new byte[65536];        // 수신 버퍼

    /// <summary>
    /// Messages not written yet, in send order. ReqSendMsg appends to it when there is no
    /// connection, on a poor signal and on a write exception, and the two replay coroutines drain
    /// it.
    /// </summary>
    private List<object> m_ReSendMsgList = new List<object>();
    
    /// <summary>
    /// Sent requests still waiting for their reply, oldest first. ReqSendMsg appends,
    /// UpdateWaitResponseMsgList and RemoveWaitResponse remove, and the spinner stays visible while
    /// this list or m_WaitIDList is non-empty.
    /// </summary>
    private LinkedList<ResponseMsgInfo> m_WaitResponseMsgList = new LinkedList<ResponseMsgInfo>();

    /// <summary>
    /// UI-driven wait reasons added through TurnOnWaitUI. Because it is a HashSet, turning the same
    /// eWaitID on twice still needs only one turn-off.
    /// </summary>
    private HashSet<eWaitID> m_WaitIDList = new HashSet<eWaitID>();

    /// <summary>
    /// Host per eServer, filled by the constructor and read by CreateTcpClient.
    /// </summary>
    private Dictionary<eServer, string> m_ServiceIps = new Dictionary<eServer, string>();

    public int GetWaitResponseMsgListCount() {
        return m_WaitResponseMsgList.Count;
    }
    public int GetWaitIDListCount() {
        return m_WaitIDList.Count;
    }
    /// <summary>
    /// Shared retry and error popup created in Start. The failure paths open it with a retry
    /// callback and hide its close button.
    /// </summary>
    MsgBoxYNBehaviour m_ExceptionMsgBox;

    /// <summary>
    /// ID에 해당하는 메시지 타입을 Return
    /// </summary>
    /// <param name="command">Command.</param>
    public Type GetMsgType(MSG_COMMAND command) {
        // Returns null for commands with no registered type; ProcMsgs then skips that message by
        // its header size.
        Type msgType = null;
        if (m_MsgTypeDic.TryGetValue(command, out msgType))
            return msgType;

        return null;
    }

    /// <summary>
    /// Bytes of an incomplete message kept at the start of m_RecvBuf, and so the index where the
    /// next socket read begins.
    /// </summary>
    int m_CurRecvBufOffset = 0;        // 수신 버퍼
    /// <summary>
    /// End index, exclusive, in m_RecvBuf of the message being dispatched. It is set just before
    /// that message's handlers run, and IsInCurMsg rejects attached data reaching past it.
    /// </summary>
    int m_CurMsgEndOffset = 0;         // 처리 중인 메시지의 끝 위치


    /// <summary>
    /// Reconnect used when a send finds no connection or fails. On success it sends CS_DummyLogin,
    /// whose successful reply replays the queued messages. Failures count in m_nReconnectCount and
    /// go through ReShowExceptionMsgBox, which retries automatically a few times before asking the
    /// user.
    /// </summary>
    void CreateTcpClientAndInitialize() {
        if (m_TcpClient != null && m_TcpClient.Connected)
            return;

        try {
            m_TcpClient = CreateTcpClient();
            Singleton<Cipher>.Instance.Init();

            m_TcpClient.ReceiveBufferSize = m_RecvBuf.Length;
            m_TcpClient.NoDelay = true;

            if (m_TcpClient.Connected) {
                Debug.Log("Connect Success by CreateTcpClientAndInitialize");
                // Stream 을 끝을 얻음.
                m_NetworkStream = m_TcpClient.GetStream();

                // Sends a dummy login rather than the full ReqLogin; OnRecv_SC_DummyLogin replays
                // m_ReSendMsgList on success.
                ReqDummyLogin();

                StartCoroutine("RecvRoutine");

                // The failure count restarts only after a connection succeeds.
                m_nReconnectCount = 0;
                m_WaitUIObj.SetActive(false);
            }
            else {
                if (m_TcpClient != null)
                    m_TcpClient.Close();
                m_TcpClient = null;

                // An unconnected client without an exception also counts as a failed attempt.
                m_nReconnectCount++;

                StartCoroutine("ReShowExceptionMsgBox");
            }
        }
#pragma warning disable 0168
        catch (System.Exception e) {
#pragma warning restore 0168
            // The spinner stays visible during the one-second wait before the automatic retry.
            m_nReconnectCount++;
            m_WaitUIObj.SetActive(true);

            StartCoroutine("ReShowExceptionMsgBox");
        }
    }

    /// <summary>
    /// After one second, either retries at once or, once more than c_nConnectPopupCount attempts
    /// have failed, hides the spinner and shows the popup whose button retries. The count is not
    /// reset when the popup opens, so every later failure shows the popup again instead of retrying
    /// on its own.
    /// </summary>
    IEnumerator ReShowExceptionMsgBox() {
        yield return new WaitForSeconds(1f);

        if (m_nReconnectCount > c_nConnectPopupCount) {
            m_WaitUIObj.SetActive(false);
            m_ExceptionMsgBox.Open(CreateTcpClientAndInitialize, string.Empty, "error_network_1", "error_network_btn", null);

            if (m_ExceptionMsgBox.m_CloseBtn != null)
                m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);
        }
        else {
            CreateTcpClientAndInitialize();
        }
    }

    /// <summary>
    /// Command to message struct type, filled once in the constructor and read by GetMsgType.
    /// </summary>
    System.Collections.Generic.Dictionary<MSG_COMMAND, System.Type> m_MsgTypeDic = new System.Collections.Generic.Dictionary<MSG_COMMAND, System.Type>();

    // <MSG_COMMAND, HashSet<'등록된 receiver의 InstanceID'>>
    Dictionary<MSG_COMMAND, HashSet<int>> m_MsgReciverDic = new Dictionary<MSG_COMMAND, HashSet<int>>();
    /// <summary>
    /// Removals requested through DeregMsgReceiver, kept per command and applied at the start of
    /// the next ProcMsgs. The live registrations, as instance ids, are in m_MsgReciverDic just
    /// above.
    /// </summary>
    Dictionary<MSG_COMMAND, HashSet<int>> m_MsgReciverDeregDic = new Dictionary<MSG_COMMAND, HashSet<int>>();

    /// <summary>
    /// Instance id to receiver object, shared by all commands. One entry serves every command the
    /// same object registered for.
    /// </summary>
    Dictionary<int, UnityEngine.Object> m_ObjDic = new Dictionary<int, UnityEngine.Object>();

    /// <summary>
    /// 첨부 정보 영역(offset, length)이 처리 중인 메시지 안에 있으면 true를 반환
    /// </summary>
    bool IsInCurMsg(int offset, long length) {
        // Checks that an attached block of length bytes starting at offset ends inside the current
        // message and inside the buffer. Example: with m_CurMsgEndOffset 300, offset 220 and 10
        // items of 8 bytes, 220 + 80 = 300 passes, while 11 items reach 308 and fail. Callers pass
        // length as a long product, so a large count cannot overflow int.
        return offset >= 0 && length >= 0 && offset + length <= m_CurMsgEndOffset && offset + length <= m_RecvBuf.Length;
    }

    /// <summary>
    /// 이미 파괴된 receiver이면 m_ObjDic에서 제거하고 true를 반환
    /// </summary>
    bool IsNotExistObj(int id) {
        // Predicate for RemoveWhere. Unity's overloaded bool on UnityEngine.Object is false once
        // the object is destroyed, so a destroyed receiver is dropped from m_ObjDic and reported
        // as gone. An id with no m_ObjDic entry is reported as gone too.
        UnityEngine.Object receiverObj = null;
        if (m_ObjDic.TryGetValue(id, out receiverObj)) {
            if (!receiverObj) {
                m_ObjDic.Remove(id);
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// 파괴된 receiver와 해제 예약된 receiver를 정리
    /// </summary>
    void CleanReceivers() {
        // Runs before each dispatch batch. It first removes ids whose objects no longer exist from
        // each command's set, then applies the deferred deregistrations.
        foreach (HashSet<int> idList in m_MsgReciverDic.Values) {
            int removedCount = idList.RemoveWhere(IsNotExistObj);
            if (removedCount > 0)
                Debug.Log(string.Format("{0} Receivers are not exist.", removedCount));
        }

        // Deregistrations are applied here rather than in DeregMsgReceiver, so a handler that
        // deregisters while ProcMsgs is iterating a receiver set does not change that set during
        // enumeration.
        foreach (KeyValuePair<MSG_COMMAND, HashSet<int>> deregPair in m_MsgReciverDeregDic) {
            foreach (int id in deregPair.Value)
                RemoveMsgReceiver(deregPair.Key, id);
        }

        // Cleared after applying, so each pending removal runs once.
        m_MsgReciverDeregDic.Clear();
    }

    /// <summary>
    /// 수신 버퍼의 메시지들을 등록된 receiver와 자신에게 전달
    /// 잘려서 들어온 마지막 메시지는 버퍼 앞으로 옮기고 그 크기를 CurRecvBufOffset으로 돌려줌
    /// </summary>
    void ProcMsgs(int totalRecvSize, byte[] arRecvBuf, ref int CurRecvBufOffset) {
        // Splits the plaintext in m_RecvBuf, from index 0 to totalRecvSize, into messages and
        // dispatches each complete one. A trailing incomplete message is moved to the front of the
        // buffer and its length returned through CurRecvBufOffset, so the next read appends to it.
        int procOffset = 0;
        // Stays zero unless a partial tail is found below. The error breaks leave it at zero,
        // which discards the remaining bytes.
        CurRecvBufOffset = 0;

        // Cleans receivers before decoding, so destroyed objects and pending deregistrations are
        // out of the sets this batch dispatches to.
        CleanReceivers();

        // Byte size of the MsgBase header that starts every message. Its size and msg fields are
        // read before the full type is known.
        int headerSize = CNetConverter.GetSize<MsgBase>();

        while (procOffset < totalRecvSize) {
            // Fewer bytes than a header remain, so even the message size is unknown and they are
            // kept for the next read. If the header were 8 bytes, totalRecvSize 250 with
            // procOffset 246 would keep 4 bytes at index 0.
            if (totalRecvSize - procOffset < headerSize) {
                CurRecvBufOffset = totalRecvSize - procOffset;
                Buffer.BlockCopy(arRecvBuf, procOffset, arRecvBuf, 0, CurRecvBufOffset);
                break;
            }

            // Only the header is decoded here, to get the declared total size and the command.
            MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(arRecvBuf, procOffset);

            // A declared size smaller than the header or larger than the whole buffer cannot be
            // framed. The app then shows the quit popup with error_network_3 and stops processing
            // this batch.
            if (msgBase.size < headerSize || msgBase.size > arRecvBuf.Length) {
                AppBackButtonManager.Instance.OpenQuitMsgBox("error_network_3");
                break;
            }

            // The header is present but the body is not fully received, so the bytes from
            // procOffset on move to the front. Example: totalRecvSize 240 and a message at
            // procOffset 180 declaring 100 bytes would end at 280, so its 60 bytes go to index 0
            // and CurRecvBufOffset becomes 60.
            if (procOffset + msgBase.size > totalRecvSize) {
                CurRecvBufOffset = totalRecvSize - procOffset;
                Buffer.BlockCopy(arRecvBuf, procOffset, arRecvBuf, 0, CurRecvBufOffset);
                break;
            }

            Debug.Log(msgBase);

            // Commands with no registered type are skipped using the size from their header.
            Type msgType = GetMsgType(msgBase.msg);
            if (msgType == null) {
                if (msgBase.size == 0) {
                    AppBackButtonManager.Instance.OpenQuitMsgBox("error_network_3");
                    break;
                }
                procOffset += msgBase.size;
            }
            else if (procOffset + CNetConverter.GetSize(msgType) > arRecvBuf.Length) {
                // The decoded struct would read past the end of m_RecvBuf at this offset, so the
                // message is skipped without being decoded.
                procOffset += msgBase.size;
            }
            else {
                // Set before any handler runs, so IsInCurMsg can bound attached data to this
                // message.
                m_CurMsgEndOffset = (int)(procOffset + msgBase.size);
                // Decodes the fixed part of the message into its registered struct type, starting
                // at procOffset.
                object recvMsg = CNetConverter.ByteArrayToObject(arRecvBuf, msgType, procOffset);

                HashSet<int> idList = null;
                // Receivers registered for this command, or null when there are none.
                m_MsgReciverDic.TryGetValue(msgBase.msg, out idList);

                // Messages with attached info are delivered together with the buffer index where
                // that info starts; others get only the decoded message. A handler must have the
                // matching parameter list, or Invoke throws and the error is logged.
                if (msgBase.HasAttachedInfo()) {
                    if (idList != null) {
                        foreach (int id in idList) {
                            UnityEngine.Object receiver = null;
                            if (m_ObjDic.TryGetValue(id, out receiver))
                                ProcMsgAttachedInfo(recvMsg, procOffset, receiver);
                        }
                    }
                    // This manager is called after the registered receivers, so its own OnRecv_
                    // handler runs last for each message.
                    ProcMsgAttachedInfo(recvMsg, procOffset, this);
                }
                else {
                    if (idList != null) {
                        foreach (int id in idList) {
                            UnityEngine.Object receiver = null;
                            if (m_ObjDic.TryGetValue(id, out receiver))
                                ProcMsg(recvMsg, receiver);
                        }
                    }
                    ProcMsg(recvMsg, this);
                }

                // The wait list is updated after all handlers ran, so the spinner can only hide
                // once the reply has been processed.
                UpdateWaitResponseMsgList(msgBase.msg);
                // Advances by the declared size, not the struct size, so any attached data is
                // stepped over.
                procOffset += msgBase.size;
            }
        }
    }

    /// <summary>
    /// receiver의 OnRecv_{메시지 형식 이름}(메시지) 호출
    /// </summary>
    void ProcMsg(object msg, UnityEngine.Object receiver) {
        // Finds and calls receiver's OnRecv_{type name}(msg). A destroyed Unity object compares
        // equal to null here and is skipped, and a receiver without such a method is skipped
        // without a log.
        if (receiver == null)
            return;

        // The lookup includes non-public instance methods, which is how this class's private
        // OnRecv_ handlers are found.
        MethodInfo method = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) {
            try {
                method.Invoke(receiver, new object[] { msg });
            }
            catch (System.Exception e) {
                // An exception thrown inside the handler reaches here wrapped by Invoke. It is
                // logged, so the remaining receivers and messages are still processed.
                Debug.LogError(e.ToString());
            }
        }
    }

    /// <summary>
    /// receiver의 OnRecv_{메시지 형식 이름}(메시지, 첨부 정보 시작 첨자) 호출
    /// </summary>
    void ProcMsgAttachedInfo(object msg, int offset, UnityEngine.Object receiver) {
        // Same lookup as ProcMsg, but the handler receives a second int argument: the index in
        // m_RecvBuf where the attached data begins.
        if (receiver == null)
            return;

        MethodInfo method = receiver.GetType().GetMethod(string.Format("OnRecv_{0}", msg.GetType().Name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null) {
            try {
                // Attached data follows the fixed struct. Example: a message at procOffset 1000
                // whose struct is 64 bytes gets 1064, and its handler reads item i at 1064 plus i
                // times the item size.
                method.Invoke(receiver, new object[] { msg, offset + CNetConverter.GetSize(msg.GetType()) });
            }
            catch (System.Exception e) {
                Debug.LogError(e.ToString());
            }
        }
    }

    /* 네트워크로 받은 메시지의 처리에 관한 모든 것 */
    /// <summary>
    /// receiver가 될 객체의 InstanceID() 메서드의 반환값, OnRecv_{네트워크 메시지 형식 이름} 메서드를 만든 다음,
    /// 해당 함수 내에 Recv() 메서드를 실행한다.
    /// 만일 네트워크 메시지에 첨부정보가 있을 경우 receiver가 될 객체의 OnRecv_{네트워크 메시지 형식 이름} 메서드는
    /// (네트워크 메시지 형식, 첨부 정보이 시작될 첨자)을 paramter로 한다.
    /// 네트워크 메시지로 발만 것은 CSharp 클래스 형식에 따라 파일이름, 메시지 형식 이름, 첨부 정보 타입이 결정됨.
    /// </summary>
    /// <param name="msgCmd">Message cmd.</param>
    /// <param name="receiver">Receiver.</param>
    public void RegMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver) {

        // Registers receiver for msgCmd by instance id. The HashSet keeps repeated registrations
        // of the same object to one delivery per message.
        HashSet<int> idList = null;

        if (!m_MsgReciverDic.TryGetValue(msgCmd, out idList)) {
            idList = new HashSet<int>();
            m_MsgReciverDic.Add(msgCmd, idList);
        }

        int receiverID = receiver.GetInstanceID();

        idList.Add(receiverID);
        // Indexer assignment, so registering an object again, or for another command, just
        // refreshes its one shared entry.
        m_ObjDic[receiverID] = receiver;

        // Cancels a deregistration still pending for this command, so Dereg followed by Reg before
        // the next batch leaves the receiver registered.
        if (m_MsgReciverDeregDic.TryGetValue(msgCmd, out idList)) {
            idList.Remove(receiverID);
        }
    }

    /// <summary>
    /// msgCmd에 등록된 id를 제거하고, 다른 메시지에도 등록되어 있지 않으면 m_ObjDic에서도 제거한다.
    /// </summary>
    /// <param name="msgCmd"></param>
    /// <param name="id"></param>
    void RemoveMsgReceiver(MSG_COMMAND msgCmd, int id) {

        // Called only from CleanReceivers. Drops id from msgCmd's set, and keeps the m_ObjDic
        // entry while any other command still lists the id.
        HashSet<int> idList = null;
        if (m_MsgReciverDic.TryGetValue(msgCmd, out idList))
            idList.Remove(id);

        foreach (HashSet<int> hs in m_MsgReciverDic.Values) {
            if (hs.Contains(id))
                return;
        }

        m_ObjDic.Remove(id);
    }

    /// <summary>
    /// receiver가 등록한 msgCmd 네트워크 메시지 처리 기능 해제 예약
    /// </summary>
    /// <param name="msgCmd">Message cmd.</param>
    /// <param name="receiver">Receiver.</param>
    public void DeregMsgReceiver(MSG_COMMAND msgCmd, UnityEngine.Object receiver) {
        // Only records the request. The receiver keeps getting msgCmd messages until the next
        // ProcMsgs runs CleanReceivers, and an id that was never registered has no effect when the
        // removal is applied.
        HashSet<int> idList = null;
        if (!m_MsgReciverDeregDic.TryGetValue(msgCmd, out idList)) {
            idList = new HashSet<int>();
            m_MsgReciverDeregDic.Add(msgCmd, idList);
        }

        idList.Add(receiver.GetInstanceID());
    }

    /// <summary>
    /// 네트워크 메시지가 수신될 때 마다 호출됨
    /// 응답 대기 메시지 제거 또는 응답 대기 UI 숨기기
    /// </summary>
    /// <param name="recvMsgCmd"></param>
    void UpdateWaitResponseMsgList(MSG_COMMAND recvMsgCmd) {
        // Offers the received command to each waiting request from oldest to newest. Each entry
        // reports whether the command was its reply and whether it should be removed, and the walk
        // stops at the first entry that matched.
        bool isFoundResMsg = false;
        bool isRemoveRes = false;
        LinkedListNode<ResponseMsgInfo> node = m_WaitResponseMsgList.First;
        LinkedListNode<ResponseMsgInfo> next = null;
        for (; node != null; node = next) {
            // The next node is taken before a possible Remove, which detaches the current node.
            next = node.Next;

            node.Value.OnRecv(recvMsgCmd, out isFoundResMsg, out isRemoveRes);

            if (isRemoveRes)
                m_WaitResponseMsgList.Remove(node);

            if (isFoundResMsg)
                break;
        }

        // The spinner hides only when no request and no UI wait id remain.
        if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
            m_WaitUIObj.SetActive(false);
    }

    /// <summary>
    /// Removes the first waiting entry created for sendMsgCmd. OnRecv_SC_Login uses it on failure
    /// so the CS_LOGIN wait does not keep the spinner up.
    /// </summary>
    void RemoveWaitResponse(MSG_COMMAND sendMsgCmd) {
        LinkedListNode<ResponseMsgInfo> node = m_WaitResponseMsgList.First;
        LinkedListNode<ResponseMsgInfo> next = null;
        for (; node != null; node = next) {
            next = node.Next;
            if (node.Value.SendMsgCmd == sendMsgCmd) {
                m_WaitResponseMsgList.Remove(node);
                break;
            }
        }

        if (m_WaitResponseMsgList.Count == 0 && m_WaitIDList.Count == 0)
            m_WaitUIObj.SetActive(false);
    }

    /// <summary>
    /// Forgets all pending waits and hides the spinner; replies that still arrive later match
    /// nothing.
    /// </summary>
    public void ClearWaitResponseMsgList() {
        m_WaitResponseMsgList.Clear();
        m_WaitIDList.Clear();
        m_WaitUIObj.SetActive(false);
    }

    /// <summary>
    /// The spinner object; its active state is the wait indicator every path here toggles.
    /// </summary>
    GameObject m_WaitUIObj;

    //UI처리 Event와 싱글톤 처리를 맞추기위해 사용
    //이벤트를 처리 하기전에는 Start에서 사용하지 마세요.
    public void TurnOnWaitUI(bool flag, eWaitID waitID = eWaitID.NONE) {
        // Runs Start on first use if Unity has not run it yet, because m_WaitUIObj is null until
        // then.
        if (!IsStarted)
            Start();

        // NONE toggles the spinner without recording a reason. Any other id is added when shown
        // and removed when hidden.
        if (eWaitID.NONE != waitID) {
            if (flag)
                m_WaitIDList.Add(waitID);
            else
                m_WaitIDList.Remove(waitID);
        }

        // Showing is unconditional, but hiding only takes effect when nothing else is waiting.
        // Example: TurnOnWaitUI(false, X) with one request still in m_WaitResponseMsgList leaves
        // the spinner on.
        m_WaitUIObj.SetActive(flag ? true : (m_WaitResponseMsgList.Count > 0 || m_WaitIDList.Count > 0));
    }

    /// <summary>
    /// On resume (bPause false) with a connection up and outside the battle scene, sends
    /// CS_RequestSTSP. The reply is applied in OnRecv_SC_RequestSTSP.
    /// </summary>
    public void OnApplicationPause(bool bPause) {
        Debug.Log(bPause);
        if (!bPause && m_TcpClient != null && m_NetworkStream != null && SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE) {
            CS_RequestSTSP req = new CS_RequestSTSP();
            ReqSendMsg(req);
        }
    }

    #endregion

    #region Req
    /// <summary>
    /// Builds and sends CS_Login. For a non-guest with no cached hub info it first requests user/me
    /// and returns, and UserMeCallback then calls this method again. m_bUserMeFailed ends that loop
    /// after a failed fetch, and the login is then sent without hub id and email.
    /// </summary>
    public void ReqLogin() {
        //끊기거나 계정 변경시에 사용. (GUID를 한다.)
        if (m_jsonMyInfo == null && !SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest && !m_bUserMeFailed) {
            TurnOnWaitUI(true);
            // The result comes back by method name: the plugin is given this GameObject and
            // "UserMeCallback", so renaming that method cuts off the login.
            DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
            return;
        }
        // Reset here so the next login after this one tries the user/me fetch again.
        m_bUserMeFailed = false;

        CS_Login sendLoginData = new CS_Login();

        // Guests send the guest UID and others the account UID; the log line below makes the same
        // choice.
        byte[] id_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest ? SingletonBehaviour<DRATADEXHubManager>.Instance.GuestUID : SingletonBehaviour<DRATADEXHubManager>.Instance.UID);

        byte[] did_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.DID);
        byte[] sessionKey_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.SessionKey);
        byte[] country_data = System.Text.Encoding.ASCII.GetBytes(Country);

        // Language is the system language's ISO 639-2 code in upper case.
        byte[] language_data = System.Text.Encoding.ASCII.GetBytes(Util.GetISO639_2LangCode(Application.systemLanguage).ToUpper());
        byte[] mac_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.MacAddress);

        Debug.Log("LoginData" + (SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest ? SingletonBehaviour<DRATADEXHubManager>.Instance.GuestUID : SingletonBehaviour<DRATADEXHubManager>.Instance.UID) + " " + SingletonBehaviour<DRATADEXHubManager>.Instance.DID);
        byte market = (byte)1;
        byte[] model_data;
        byte[] os_data;
        byte[] ver_data;
        model_data = System.Text.Encoding.ASCII.GetBytes(SystemInfo.deviceModel);
        os_data = System.Text.Encoding.ASCII.GetBytes(SystemInfo.operatingSystem);
        ver_data = System.Text.Encoding.ASCII.GetBytes(UpdatePatchManager.SendLocalSavePatchVersion);
        Debug.Log("UpdatePatchManager.SendLocalSavePatchVersion.ToString() " + UpdatePatchManager.SendLocalSavePatchVersion);

        byte[] hub_data;
        // Without hub info the hub id and email are empty byte arrays, so nothing is copied into
        // those login fields.
        if (m_jsonMyInfo == null)
            hub_data = System.Text.Encoding.ASCII.GetBytes(string.Empty);
        else
            hub_data = System.Text.Encoding.ASCII.GetBytes(m_jsonMyInfo.GetField("id").str);

        byte[] hubEmail_data;
        if (m_jsonMyInfo == null)
            hubEmail_data = System.Text.Encoding.ASCII.GetBytes(string.Empty);
        else
            hubEmail_data = System.Text.Encoding.ASCII.GetBytes(m_jsonMyInfo.GetField("email").str);

        string LocalPatchVersionString = UpdatePatchManager.LocalSavePatchVersion.ToString();
        Debug.Log(LocalPatchVersionString);

        // Each value is copied into its fixed-size CS_Login field using the source array's length.
        CNetConverter.ByteCopy(id_data, sendLoginData.szID, id_data.Length);
        CNetConverter.ByteCopy(did_data, sendLoginData.szDID, did_data.Length);
        CNetConverter.ByteCopy(sessionKey_data, sendLoginData.szSessionKey, sessionKey_data.Length);
        sendLoginData.isGuest = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest;
        CNetConverter.ByteCopy(country_data, sendLoginData.szCountry, country_data.Length);
        CNetConverter.ByteCopy(language_data, sendLoginData.szLanguage, language_data.Length);
        sendLoginData.nMarket = market;
        CNetConverter.ByteCopy(model_data, sendLoginData.szModel, model_data.Length);
        CNetConverter.ByteCopy(os_data, sendLoginData.szOS, os_data.Length);
        CNetConverter.ByteCopy(ver_data, sendLoginData.szGame_Ver, ver_data.Length);
        CNetConverter.ByteCopy(hub_data, sendLoginData.szHubID, hub_data.Length);
        CNetConverter.ByteCopy(hubEmail_data, sendLoginData.szEmail, hubEmail_data.Length);
        CNetConverter.ByteCopy(mac_data, sendLoginData.szMacAddr, mac_data.Length);
        // GAME_INDEX is parsed as an int here; a non-numeric value throws FormatException out of
        // ReqLogin.
        sendLoginData.game_index = int.Parse(DRATADEXHub2Plugin.DRATADEXHub.GAME_INDEX);
        sendLoginData.game_language = (byte)Singleton<OptionManager>.Instance.KnownLanguage;
        // Request다.
        ReqSendMsg(sendLoginData);
    }
    /// <summary>
    /// Reconnect login with the same fields as CS_Login, sent after CreateTcpClientAndInitialize
    /// reconnects. It sends the account UID whether or not the player is a guest, and it has no
    /// m_bUserMeFailed check.
    /// </summary>
    void ReqDummyLogin() {
        CS_DummyLogin sendLoginData = new CS_DummyLogin();

        //끊기거나 계정 변경시에 사용. (GUID를 한다.)
        if (m_jsonMyInfo == null && !SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest) {
            TurnOnWaitUI(true);
            // The user/me reply goes to UserMeCallback, which continues with ReqLogin, not with
            // this method.
            DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "UserMeCallback");
            return;
        }

        byte[] id_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        byte[] did_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.DID);
        byte[] sessionKey_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.SessionKey);
        byte[] country_data = System.Text.Encoding.ASCII.GetBytes(Country);
        byte[] language_data = System.Text.Encoding.ASCII.GetBytes(Util.GetISO639_2LangCode(Application.systemLanguage).ToUpper());
        byte[] mac_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.MacAddress);
        byte market = (byte)1;
        byte[] model_data;
        byte[] os_data;
        byte[] ver_data;

        model_data = System.Text.Encoding.ASCII.GetBytes(SystemInfo.deviceModel);
        os_data = System.Text.Encoding.ASCII.GetBytes(SystemInfo.operatingSystem);
        ver_data = System.Text.Encoding.ASCII.GetBytes(UpdatePatchManager.SendLocalSavePatchVersion);

        byte[] hub_data;
        if (m_jsonMyInfo == null)
            hub_data = System.Text.Encoding.ASCII.GetBytes(string.Empty);
        else
            hub_data = System.Text.Encoding.ASCII.GetBytes(m_jsonMyInfo.GetField("id").str);
        byte[] hubEmail_data;
        if (m_jsonMyInfo == null)
            hubEmail_data = System.Text.Encoding.ASCII.GetBytes(string.Empty);
        else
            hubEmail_data = System.Text.Encoding.ASCII.GetBytes(m_jsonMyInfo.GetField("email").str);

        CNetConverter.ByteCopy(id_data, sendLoginData.szID, id_data.Length);
        CNetConverter.ByteCopy(did_data, sendLoginData.szDID, did_data.Length);
        CNetConverter.ByteCopy(sessionKey_data, sendLoginData.szSessionKey, sessionKey_data.Length);
        sendLoginData.isGuest = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest;
        CNetConverter.ByteCopy(country_data, sendLoginData.szCountry, country_data.Length);
        CNetConverter.ByteCopy(language_data, sendLoginData.szLanguage, language_data.Length);
        sendLoginData.nMarket = market;
        CNetConverter.ByteCopy(model_data, sendLoginData.szModel, model_data.Length);
        CNetConverter.ByteCopy(os_data, sendLoginData.szOS, os_data.Length);
        CNetConverter.ByteCopy(ver_data, sendLoginData.szGame_Ver, ver_data.Length);
        CNetConverter.ByteCopy(hub_data, sendLoginData.szHubID, hub_data.Length);
        CNetConverter.ByteCopy(hubEmail_data, sendLoginData.szEmail, hubEmail_data.Length);
        CNetConverter.ByteCopy(mac_data, sendLoginData.szMacAddr, mac_data.Length);
        sendLoginData.game_index = int.Parse(DRATADEXHub2Plugin.DRATADEXHub.GAME_INDEX);
        sendLoginData.game_language = (byte)Singleton<OptionManager>.Instance.KnownLanguage;
        Debug.Log("CS_DummyLogin");
        // Request다.
        ReqSendMsg(sendLoginData);
    }
    /// <summary>
    /// Caches the hub user/me reply. On an error code the cache is dropped and m_bUserMeFailed is
    /// set, so the following ReqLogin sends without hub data instead of fetching again. The spinner
    /// turned on before the request is released here.
    /// </summary>
    void UserMeCallback(string strJSON) {
        m_jsonMyInfo = new JSONObject(strJSON);

        if (!m_jsonMyInfo.IsErrorCodeSuccess()) {
            m_jsonMyInfo = null;
            m_bUserMeFailed = true;
        }

        TurnOnWaitUI(false);

        ReqLogin();
    }

    /// <summary>
    /// Single send path for requests; it returns true only after the bytes were written. It returns
    /// false after queueing the message in three cases: no connection starts a reconnect, a poor
    /// signal opens a retry popup, and a write exception schedules a reconnect.
    /// </summary>
    public bool ReqSendMsg(object Msg) {
        Debug.Log(Msg);
        try {
            // Disconnected: queue the message and reconnect now. The dummy login reply then
            // replays the queue in order.
            if (m_TcpClient == null || m_NetworkStream == null) {
                m_ReSendMsgList.Add(Msg);
                CreateTcpClientAndInitialize();
                return false;
            }
            // Checked on every send. The queued message is resent from the popup's button through
            // ReSendWeakWifiSignal.
            if (Util.IsWeakNetworkSignal()) {
                Singleton<LogMsgBoxManager>.Instance.AddLog("Util.IsWeakNetworkSignal() == true", false);
                m_ReSendMsgList.Add(Msg);
                m_ExceptionMsgBox.Open(ReSendWeakWifiSignal, string.Empty, "error_network_wifi", "error_network_btn", null);

                if (m_ExceptionMsgBox.m_CloseBtn != null)
                    m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);

                return false;
            }

            // 본문
            byte[] msgAsArray = CNetConverter.ObjectToByteArray(Msg);

            // The command is read from the plaintext header before encryption; the encrypted bytes
            // could not be decoded this way.
            MsgBase msgBase = CNetConverter.ByteArrayToObject<MsgBase>(msgAsArray);
            
            // The whole serialized message is encrypted, header included.
            msgAsArray = Singleton<Cipher>.Instance.Encrypt(msgAsArray);            // 전송용으로 변경

            // A failed write throws into the catch below, so reaching the next line means the
            // bytes were handed to the stream.
            m_NetworkStream.Write(msgAsArray, 0, msgAsArray.Length);
            // Requests that expect a reply get a wait entry and the spinner; when Create returns
            // null, no reply is tracked for this command.
            ResponseMsgInfo resMsg = ResponseMsgInfo.Create(msgBase.msg);
            if (resMsg != null) {
                m_WaitResponseMsgList.AddLast(resMsg);
                m_WaitUIObj.SetActive(true);
            }

            return true;
        }
#pragma warning disable 0168
        catch (System.Exception e)
#pragma warning restore 0168
        {
            // The write failed: tear everything down, stop the reader, queue the message and
            // reconnect after 0.1 seconds. Messages queued earlier stay ahead of it.
            Debug.Log("m_TcpClient.Connected == false");
            if (m_TcpClient != null)
                m_TcpClient.Close();
            if (m_NetworkStream != null)
                m_NetworkStream.Dispose();
            m_TcpClient = null;
            m_NetworkStream = null;
            StopCoroutine("RecvRoutine"); // 수신 Routine을 중지함.

            m_ReSendMsgList.Add(Msg);
            Debug.Log(Msg.GetType());

            // Counts toward the popup threshold checked in ReShowExceptionMsgBox.
            m_nReconnectCount++;
            
            Invoke("CreateTcpClientAndInitialize", 0.1f); // Connect를 0.1초 뒤에 재시도

            return false;
        }
    }

    /// <summary>
    /// Button action of the poor-signal popup; the replay runs as a coroutine.
    /// </summary>
    void ReSendWeakWifiSignal() {
        // 재전송
        StartCoroutine("ReSendMsgWeakWifiCoroutine");
    }

    /// <summary>
    /// Sends queued messages oldest first, one per frame, and stops at the first send that fails.
    /// That failed send has put its message back at the end of the queue.
    /// </summary>
    IEnumerator ReSendMsgWeakWifiCoroutine() {
        while (0 < m_ReSendMsgList.Count) {
            object ReSendMsg = m_ReSendMsgList[0];
            // Taken out of the queue before sending, because ReqSendMsg may queue it again.
            m_ReSendMsgList.Remove(ReSendMsg);

            if (false == ReqSendMsg(ReSendMsg))
                break;

            yield return null;
        }
    }

    /// <summary>
    /// Replays a copy of the queue through foreach. The queue is cleared first, so a send that
    /// fails queues its message again for the next replay.
    /// </summary>
    IEnumerator ReSendMsgCoroutine() {
        List<object> sendList = new List<object>(m_ReSendMsgList);
        m_ReSendMsgList.Clear();

        foreach (var SendMsg in sendList) {
            Debug.Log(SendMsg);
            // The return value is ignored, so later messages are still tried after one fails.
            ReqSendMsg(SendMsg);
            yield return null;
        }
    }
    #endregion

    #region Proc
    /// <summary>
    /// Reply to CS_Login. result 1 is success and flags the daily event to show. Any other result
    /// removes the CS_LOGIN wait so the spinner can clear, then maps error_code: 100 and 102 end in
    /// the quit popup with their message, 101 shows the server-stop popup, and any other code
    /// offers a retry that resets this manager and reconnects with a full login.
    /// </summary>
    void OnRecv_SC_Login(SC_Login SCLoginData) {
        if (SCLoginData.result == 1) {
            Debug.Log("Login Success");
            SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ShowDailyEvent = true;
        }
        else {
            Debug.Log("Login Failed");
            RemoveWaitResponse(MSG_COMMAND.CS_LOGIN);

            string msgID = string.Empty;
            if (SCLoginData.error_code == 100) {
                msgID = "ui_server_update";
            }
            else if (SCLoginData.error_code == 101) {
                AppBackButtonManager.Instance.ShowServerStopPopup();
                return;
            }
            else if (SCLoginData.error_code == 102) {
                msgID = "ui_block_sensing";
            }

            else {
                // The retry first calls Initialize, which also drops all receiver registrations,
                // then opens a new connection. The shown text appends the numeric code, e.g. code
                // 103 gives the error_network_1 text followed by ":103".
                m_ExceptionMsgBox.OpenByFullStrDesc(() => {
                    Initialize();
                    CreateTcpClientAndLogin();
                }, "error_network_1_title", string.Format("{0}:{1}", SingletonBehaviour<DBManager>.Instance.GetText("error_network_1"), SCLoginData.error_code), "error_network_btn", null);

                if (m_ExceptionMsgBox.m_CloseBtn != null)
                    m_ExceptionMsgBox.m_CloseBtn.gameObject.SetActive(false);

                return;
            }

            AppBackButtonManager.Instance.OpenQuitMsgBox(msgID);
        }

        Debug.Log(string.Format("Login Result : {0}", SCLoginData.error_code));
    }

    /// <summary>
    /// Reply to the reconnect login. Success replays the messages queued while disconnected.
    /// Failure maps the same error codes as SC_Login, but every code except 101 ends in the quit
    /// popup.
    /// </summary>
    void OnRecv_SC_DummyLogin(SC_DummyLogin DummyLoginMsg) {
        if (DummyLoginMsg.result == 1) {
            Debug.Log("Dummy Login Success");
            StartCoroutine("ReSendMsgCoroutine");
        }
        else {
            Debug.Log("Dummy Login Failed");

            string msgID = string.Empty;
            if (DummyLoginMsg.error_code == 100) {
                msgID = "ui_server_update";
            }
            else if (DummyLoginMsg.error_code == 101) {
                AppBackButtonManager.Instance.ShowServerStopPopup();
                return;
            }
            else if (DummyLoginMsg.error_code == 102) {
                msgID = "ui_block_sensing";
            }
            else {
                msgID = "ui_server_auth_fail";
            }

            AppBackButtonManager.Instance.OpenQuitMsgBox(msgID);
        }
    }

    /// <summary>
    /// Full account snapshot after login. The fixed fields are copied into PlayerAsset and several
    /// managers first; the attached data is a BasicCard array of card_count entries that replaces
    /// the inventory.
    /// </summary>
    void OnRecv_SC_AllBasicData(SC_AllBasicData SCAllBasicData, int attachedInfoStartOffset) {
        // PlayerAssetManager단일 인스턴스 가져옴
        PlayerAsset PlayerInfo = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo;

        // 플레이어 데이터 갱신
        PlayerInfo.AccountID = SCAllBasicData.accountInfo.strAccountId;
        PlayerInfo.NickName = SCAllBasicData.accountInfo.strNickName;
        PlayerInfo.UserHandle = SCAllBasicData.accountInfo.iUserHandle;

        PlayerInfo.MaxStamina = SCAllBasicData.accountInfo.iMaxStamina;
        PlayerInfo.MaxSpirit = SCAllBasicData.accountInfo.iMaxSpirit;

        PlayerInfo.Stamina = SCAllBasicData.accountInfo.iStamina;
        PlayerInfo.Spirit = SCAllBasicData.accountInfo.iSpirit;

        PlayerInfo.Cash = SCAllBasicData.accountInfo.iStone;
        PlayerInfo.Gold = SCAllBasicData.accountInfo.iGold;

        PlayerInfo.HomeLv = SCAllBasicData.accountInfo.iHomeLv;
        PlayerInfo.HomeExp = SCAllBasicData.accountInfo.iHomeExp;
        PlayerInfo.HomeMaxExp = SCAllBasicData.accountInfo.iHomeMaxExp;

        PlayerInfo.MaxInven = SCAllBasicData.accountInfo.iMaxInven;
        PlayerInfo.MaxFriend = SCAllBasicData.accountInfo.iMaxFriend;

        PlayerInfo.Cost = SCAllBasicData.accountInfo.iCost;
        PlayerInfo.GP = SCAllBasicData.accountInfo.iGP;
        PlayerInfo.FP = SCAllBasicData.accountInfo.iBuddyPoint;
        PlayerInfo.GachaTicket = SCAllBasicData.accountInfo.iGachaTicket;
        PlayerInfo.Tutorial = SCAllBasicData.accountInfo.iTutorial;
        PlayerInfo.DefaultCard = SCAllBasicData.accountInfo.iDefaultCard;
        PlayerInfo.BestScore = SCAllBasicData.accountInfo.iMaxScore;
        PlayerInfo.GachaSavedPoint = SCAllBasicData.accountInfo.iGachaSavedPoint;
        // The first byte of etc being 0 means the beginner pack is shown.
        PlayerInfo.ShowBeginnerPack = SCAllBasicData.accountInfo.etc[0] == 0;
        PlayerInfo.IsManager = SCAllBasicData.accountInfo.isAdmin;
        
        Singleton<FriendListManager>.Instance.JoinCount = SCAllBasicData.accountInfo.iJoinCount;
        Singleton<FriendListManager>.Instance.JoinFP = SCAllBasicData.accountInfo.iJoinBuddyPoint;
        
        Singleton<PVPLeagueManager>.Instance.PVPScore = SCAllBasicData.accountInfo.iPvpScore;


        // Flag(튜토리얼 단계, Tutorial 변수 == TS_Step 변수)
        Singleton<FlagManager>.Instance.SetFlag("TS_Step", PlayerInfo.Tutorial.ToString());

        // The Effect values are seeded with the same numbers, so anything driven by them starts
        // from the received state.
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeLv = PlayerInfo.HomeLv;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectGold = PlayerInfo.Gold;
        SingletonBehaviour<PlayerAssetManager>.Instance.EffectHomeExp = PlayerInfo.HomeExp;

        // Base Asset
        SingletonBehaviour<PlayerAssetManager>.Instance.BP = SCAllBasicData.accountInfo.iSpirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST = SCAllBasicData.accountInfo.iStamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe = SCAllBasicData.accountInfo.iGlobe;

        // Refill Time Start
        SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = SCAllBasicData.accountInfo.stamimna_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = SCAllBasicData.accountInfo.spirit_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe_RemainRefill_Time = SCAllBasicData.accountInfo.globe_remain_next_refill_time;

        Debug.Log("Refill Time");
        Debug.Log(SCAllBasicData.accountInfo.stamimna_remain_next_refill_time);
        Debug.Log(SCAllBasicData.accountInfo.spirit_remain_next_refill_time);
        Debug.Log(SCAllBasicData.accountInfo.globe_remain_next_refill_time);
        // Refill Time End

        // PVP Result Start
        Singleton<MatchManager>.Instance.PlayerLeagueResult = SCAllBasicData.accountInfo.iLeague_Result_My;
        // Team results go into fixed slots 0 to 2 of the normal league array; the H league array
        // below is filled the same way.
        Singleton<MatchManager>.Instance.arTeamLeagueResult[0] = SCAllBasicData.accountInfo.iLeague_Result_T1;
        Singleton<MatchManager>.Instance.arTeamLeagueResult[1] = SCAllBasicData.accountInfo.iLeague_Result_T2;
        Singleton<MatchManager>.Instance.arTeamLeagueResult[2] = SCAllBasicData.accountInfo.iLeague_Result_T3;

        Singleton<MatchManager>.Instance.PlayerHLeagueResult = SCAllBasicData.accountInfo.iHLeague_Result_My;
        Singleton<MatchManager>.Instance.arTeamHLeagueResult[0] = SCAllBasicData.accountInfo.iHLeague_Result_T1;
        Singleton<MatchManager>.Instance.arTeamHLeagueResult[1] = SCAllBasicData.accountInfo.iHLeague_Result_T2;
        Singleton<MatchManager>.Instance.arTeamHLeagueResult[2] = SCAllBasicData.accountInfo.iHLeague_Result_T3;

        // Inventory
        int nBasicCardSize = CNetConverter.GetSize<BasicCard>();
        // The bounds check runs before Inventory.Clear, so a count that does not fit leaves the
        // old inventory in place while the account fields above are already updated. Example:
        // card_count 3 with 40-byte cards needs 120 bytes from the start offset to end inside the
        // message.
        if (!IsInCurMsg(attachedInfoStartOffset, (long)SCAllBasicData.card_count * nBasicCardSize))
            return;
        Singleton<Inventory>.Instance.Clear();
        for (int i = 0; i < SCAllBasicData.card_count; i++) {
            // Card i is read at the start offset plus i times the card size; with 40-byte cards,
            // card 2 begins 80 bytes in.
            BasicCard RecvCard = CNetConverter.ByteArrayToObject<BasicCard>(m_RecvBuf, attachedInfoStartOffset + (i * nBasicCardSize));
            // 수신한 바이너리의 ID를 이용해 Inventory에 아이템 정보 채움
            InvenCard inventoryCard = new InvenCard(ref RecvCard);
            Singleton<Inventory>.Instance.AddCard(inventoryCard);
        }
    }

    /// <summary>
    /// Team formations from attached Team records, followed by the support card and the main team
    /// selection.
    /// </summary>
    void OnRecv_SC_AllTeamData(SC_AllTeamData AllTeamData, int attachedInfoStartOffset) {
        int nTeamSize = CNetConverter.GetSize<Team>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)AllTeamData.TeamCount * nTeamSize))
            return;

        for(int i = 0; i < AllTeamData.TeamCount; i++) {
            Team RecvTeam = CNetConverter.ByteArrayToObject<Team>(m_RecvBuf, attachedInfoStartOffset + (i * nTeamSize));

            TeamFormation RecvTeamFormation = new TeamFormation();
            RecvTeamFormation.FromServerData(ref RecvTeam);
            
            // An existing formation with the same TeamIdx is replaced; otherwise the formation is
            // added.
            if (Singleton<TeamFormationManager>.Instance.FormationList.ContainsKey(RecvTeamFormation.TeamIdx))
                Singleton<TeamFormationManager>.Instance.FormationList[RecvTeamFormation.TeamIdx] = RecvTeamFormation;
            else
                Singleton<TeamFormationManager>.Instance.FormationList.Add(RecvTeamFormation.TeamIdx, RecvTeamFormation);
        }

        // 서포트 카드 붙이는 부분
        Singleton<PVPLeagueManager>.Instance.SupportCardID = AllTeamData.support_card_sid;
        // Formation 5 receives the support card.
        Singleton<TeamFormationManager>.Instance.GetFormation(5).SetPVPCardData(AllTeamData.support_card_sid);

        // The server index is 0-based and CurTeamIdx 1-based: main_team_index 0 selects team 1, 2
        // selects team 3, and a negative value falls back to team 1.
        Singleton<TeamFormationManager>.Instance.CurTeamIdx = (sbyte)(AllTeamData.main_team_index < 0 ? 1 : AllTeamData.main_team_index + 1);
    }

    /// <summary>
    /// Sets or removes one server flag. When setting, the value is ValueSize bytes of attached
    /// data, copied out of the receive buffer and converted by Util.GetStringTrimNull.
    /// </summary>
    void OnRecv_SC_Flag(SC_Flag FlagData, int attachedInfoStartOffset) {
        string flagID = Util.GetStringTrimNull(FlagData.szFlagId);
        if (FlagData.isRemove) {
            // 서버가 Remove를 보내는 경우 Flag를 삭제
            Singleton<FlagManager>.Instance.RemoveFlag(flagID);
        }
        else {
            // 서버 flag를 셋업 해준다.
            if (!IsInCurMsg(attachedInfoStartOffset, (long)FlagData.ValueSize))
                return;

            byte[] flagValue = new byte[FlagData.ValueSize];

            Buffer.BlockCopy(m_RecvBuf, attachedInfoStartOffset, flagValue, 0, FlagData.ValueSize);

            Singleton<FlagManager>.Instance.SetFlag(flagID, Util.GetStringTrimNull(flagValue));
        }
    }

    void OnRecv_SC_Box(SC_Box boxMsg) {
        // 0 : 일반 Gacha
        // 1 : Premium 뽑기
        switch (boxMsg.gacha_type) {
            case 0:
                break;
            case 1:
                break;
        }
    }

    /// <summary>
    /// gacha_type 1 is not shown here: the message is handed to MsgOverScenesManager under
    /// "GachaBySkill". Other types go to the gacha panel, and only when it is open.
    /// </summary>
    void OnRecv_SC_Gacha(SC_Gacha msg)
    {
        if (msg.gacha_type == 1)
        {
            Singleton<MsgOverScenesManager>.Instance.PutMsg("GachaBySkill", msg);
            return;
        }

        if (GachaScenePanel.Instance == null) return;

        GachaScenePanel.Instance.OnRecvGacha(msg);
    }

    void OnRecv_SC_GachaFail(SC_GachaFail msg)
    {
        if (GachaScenePanel.Instance == null) return;

        GachaScenePanel.Instance.OnRecvGachaFail(msg.result);
    }
    /// <summary>
    /// Inventory change by type. 0 adds the card marked new; 1 updates the card with the same
    /// iHandle in place and reopens an open CardInfoPopup on it; 2 removes by handle. An update for
    /// an unknown handle is ignored.
    /// </summary>
    void OnRecv_SC_Card(SC_Card cardMsg) {
        //0: 카드추가
        //1: 카드갱신
        //2: 카드삭제
        InvenCard changeInvenCard = null;
        switch (cardMsg.type) {
            case 0:
                changeInvenCard = new InvenCard(ref cardMsg.card);
                changeInvenCard.IsNew = true;
                Singleton<Inventory>.Instance.AddCard(changeInvenCard);
                break;
            case 1:
                changeInvenCard = Singleton<Inventory>.Instance.GetCard(cardMsg.card.iHandle);

                if (changeInvenCard != null) {
                    changeInvenCard.SetData(ref cardMsg.card);

                    if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf) {
                        CardInfoPopup.Instance.Open(changeInvenCard);
                    }
                }
                break;
            case 2:
                Singleton<Inventory>.Instance.RemoveCard(cardMsg.card.iHandle);
                break;
        }
    }

    /// <summary>
    /// iTeamId is 0-based while formations are 1-based, so team 0 updates formation 1. The
    /// formation tab reloads if it is open.
    /// </summary>
    void OnRecv_SC_UpdateTeam(SC_UpdateTeam updateTeamMsg) {
        TeamFormation team = Singleton<TeamFormationManager>.Instance.GetFormation(updateTeamMsg.updated_team.iTeamId + 1);
        if (team != null)
            team.FromServerData(ref updateTeamMsg.updated_team);
        if (FormationTap.Instance != null)
            FormationTap.Instance.Load();
    }

    /// <summary>
    /// Replaces the normal match table. Because the table is cleared first, the TryGetValue branch
    /// only hits when the same MatchId appears twice in this message: the later record then updates
    /// the status and mission of the first one instead of being added.
    /// </summary>
    void OnRecv_SC_AllNormalMatch(SC_AllNormalMatch AllNormalMatchMsg, int attachedInfoStartOffset) {
        Debug.Log("Recv SC_AllNormalMatch");

        Singleton<MatchManager>.Instance.dicMatch.Clear();

        int nSize = CNetConverter.GetSize<BasicMatch>();
        // The table is cleared before this bounds check, so a count that does not fit leaves it
        // empty.
        if (!IsInCurMsg(attachedInfoStartOffset, (long)AllNormalMatchMsg.match_count * nSize))
            return;
        for (int i = 0; i < AllNormalMatchMsg.match_count; i++) {
            BasicMatch RecvMatch = CNetConverter.ByteArrayToObject<BasicMatch>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            BasicMatch OriMatch = null;
            if (Singleton<MatchManager>.Instance.dicMatch.TryGetValue(RecvMatch.MatchId, out OriMatch)) {
                OriMatch.MatchStatus = RecvMatch.MatchStatus;
                OriMatch.sMission = RecvMatch.sMission;
                continue;
            }

            Singleton<MatchManager>.Instance.dicMatch.Add(RecvMatch.MatchId, RecvMatch);
        }
    }

    /// <summary>
    /// Adds an unknown match. Otherwise it updates the stored BasicMatch in place, so holders of
    /// that object see the new status and mission values, and refreshes an open mission list for
    /// it.
    /// </summary>
    void OnRecv_SC_UpdateMatch(SC_UpdateMatch UpdateMatchMsg) {
        if (Singleton<MatchManager>.Instance.GetMatchInfo(UpdateMatchMsg.updateMatch.MatchId) == null) {
            Singleton<MatchManager>.Instance.dicMatch.Add(UpdateMatchMsg.updateMatch.MatchId, UpdateMatchMsg.updateMatch);
        }
        else {
            BasicMatch UpdateMatch = Singleton<MatchManager>.Instance.GetMatchInfo(UpdateMatchMsg.updateMatch.MatchId);
            UpdateMatch.MatchStatus = UpdateMatchMsg.updateMatch.MatchStatus;
            UpdateMatch.sMission.MissionId = UpdateMatchMsg.updateMatch.sMission.MissionId;
            CNetConverter.ArrayMemCopy(UpdateMatchMsg.updateMatch.sMission.MissionStatus, UpdateMatch.sMission.MissionStatus);
            CNetConverter.ArrayMemCopy(UpdateMatchMsg.updateMatch.sMission.Value, UpdateMatch.sMission.Value);

            //refresh mission panel
            if (null != MenuMain.instance && MenuMain.instance.MissionListPopup.activeSelf)
                MenuMain.instance.MissionListPopup.GetComponent<CMissionListPopup>().RefreshMission(UpdateMatch.MatchId);
        }
    }

    /// <summary>
    /// Result of a normal match. InitSendFailCompleteMsg runs before the match_id 0 early return,
    /// so it happens for every reply.
    /// </summary>
    void OnRecv_SC_MatchComplete(SC_MatchComplete RepData) {
        Debug.Log("Recv SC_MatchComplete");

        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        if (RepData.match_id == 0)
            return;

        //리그 결과
        if (Singleton<BattleInfo>.Instance.BattleMatch is HMatch || Singleton<BattleInfo>.Instance.BattleChapter is HChapter) {
            // League results go to the H league slots when the battle's match is an HMatch or its
            // chapter an HChapter, and to the normal league slots otherwise.
            Singleton<MatchManager>.Instance.PlayerHLeagueResult = RepData.league_result_my;
            Singleton<MatchManager>.Instance.arTeamHLeagueResult[0] = RepData.league_result_t1;
            Singleton<MatchManager>.Instance.arTeamHLeagueResult[1] = RepData.league_result_t2;
            Singleton<MatchManager>.Instance.arTeamHLeagueResult[2] = RepData.league_result_t3;
        }
        else {
            Singleton<MatchManager>.Instance.PlayerLeagueResult = RepData.league_result_my;
            Singleton<MatchManager>.Instance.arTeamLeagueResult[0] = RepData.league_result_t1;
            Singleton<MatchManager>.Instance.arTeamLeagueResult[1] = RepData.league_result_t2;
            Singleton<MatchManager>.Instance.arTeamLeagueResult[2] = RepData.league_result_t3;
        }

        // earn card
        Singleton<BattleInfo>.Instance.ExpTeamGained = RepData.card_exp;
        Singleton<BattleInfo>.Instance.GoldGained = RepData.get_gold;
        
        // best score
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.BestScore = RepData.maxscore;
        // The score is also saved in PlayerPrefs under LastMatchScore.
        PlayerPrefs.SetInt("LastMatchScore", (int)RepData.score);

        // A zero-filled five-byte array fills the position where OnRecv_SC_MatchStart passes
        // reward_plus.
        Singleton<BattleInfo>.Instance.SetBattleRewardID(RepData.reward_type, RepData.get_card_id, new byte[5], RepData.isnewcard, RepData.get_card_lv);

        if (TutorialManager.CreateInstance) {
            // Tutorial 보상이니, 때에 따라 저장 
            SingletonBehaviour<TutorialManager>.Instance.ReqSendSaveStep();
        }
    }
    
    void OnRecv_SC_AllStarMatchComplete(SC_AllStarMatchComplete msg) {
        Singleton<MatchManager>.Instance.MyAllStarRoomInfo.Clear();
    }

    /// <summary>
    /// Outside battle, hides the top bar's increase display, then writes the new level and exp both
    /// to AssetInfo and to the manager's Level and Exp.
    /// </summary>
    void OnRecv_SC_UpdateUserExp(SC_UpdateUserExp RepData) {
        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE && null != MenuMain.instance)
            MenuMain.instance.MainTopUserInfo.GetComponent<MainTopUserInfo>().DestroyIncUserInfo();

        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeExp = (uint)RepData.current_exp;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv = (ushort)RepData.current_level;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeMaxExp = (uint)RepData.max_exp;

        // refresh home info
        SingletonBehaviour<PlayerAssetManager>.Instance.EarnedExp = RepData.earned_exp;

        SingletonBehaviour<PlayerAssetManager>.Instance.Level = (ushort)RepData.current_level;
        SingletonBehaviour<PlayerAssetManager>.Instance.Exp = (uint)RepData.current_exp;
    }

    void OnRecv_SC_UserLevelUp(SC_UserLevelUp RepData) {
        Debug.Log("Recv SC_UserLevelUp");

        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.HomeLv = (ushort)RepData.new_level;
    }

    /// <summary>
    /// Stores the rewards announced for this match and starts the game from the team formation
    /// view.
    /// </summary>
    void OnRecv_SC_MatchStart(SC_MatchStart RepData) {
        Debug.Log(string.Format("MatchStart reward_card is 0:{0}, 1:{1}, 2:{2}, 3:{3}, 4:{4}"
                                , RepData.reward_card_id[0]
                                , RepData.reward_card_id[1]
                                , RepData.reward_card_id[2]
                                , RepData.reward_card_id[3]
                                , RepData.reward_card_id[4]));

        Singleton<BattleInfo>.Instance.SetBattleRewardID(RepData.reward_type, RepData.reward_card_id, RepData.reward_plus, RepData.isnewcard, RepData.reward_card_lv);
        MainBattleTeamFormationViewExt.OnGameStartSafe(MenuMain.instance.teamformationView);
    }

    /// <summary>
    /// An all-star start carries one reward card: its id goes into slot 0, slots 1 to 4 are zero,
    /// and zero-filled arrays fill the other reward arguments.
    /// </summary>
    void OnRecv_SC_AllStarMatchStart(SC_AllStarMatchStart msg) {
        Singleton<BattleInfo>.Instance.SetBattleRewardID(new byte[5], new int[]{msg.reward_card_id[0], 0,0,0,0}, new byte[5], new byte[5], msg.reward_card_lv[0]);
        MenuMain.instance.teamformationView.OnGameStart();
    }

    /// <summary>
    /// Declared with the attached-info signature, which makes ProcMsgAttachedInfo's call match, but
    /// the attached data is not read; the message goes to the enchant tab when it is open.
    /// </summary>
    void OnRecv_SC_Enchant(SC_Enchant msg, int attachedInfoStartOffset) {
        if (EnchantTap.Instance != null)
            EnchantTap.Instance.OnRecvEnchant(msg);
    }

    /// <summary>
    /// Only failure codes 4 and 7 show a notice; other codes are ignored here.
    /// </summary>
    void OnRecv_SC_EnchantFail(SC_EnchantFail msg) {
        switch (msg.what_the_fuck) {
            case 4:
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_trade_title", "ui_trade_error");
                break;
            case 7:
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_trade_title", "ui_trade_impossible");
                break;
        }
    }

    /// <summary>
    /// Updates level and exp of the card with card_handle, if that card is in the inventory.
    /// </summary>
    void OnRecv_SC_UpdateCardExp(SC_UpdateCardExp msg) {
        InvenCard inventoryCard = Singleton<Inventory>.Instance.GetCard(msg.card_handle);
        if (inventoryCard != null) {
            inventoryCard.Lv = (ushort)msg.current_level;
            inventoryCard.Exp = msg.current_exp;
        }
    }

    void OnRecv_SC_SellCard(SC_SellCard msg, int attachedInfoStartOffset) {
        if (SellTap.Instance != null)
            SellTap.Instance.OnRecvSell();
    }

    /// <summary>
    /// When the evolution created a new card whose character has a base GP above 0, an achievement
    /// entry with Evolution 1 is queued and the reward popup is shown. Nothing runs while the
    /// evolution tab is closed.
    /// </summary>
    void OnRecv_SC_Evolution(SC_Evolution msg, int attachedInfoStartOffset) {
        if (EvolutionTap.Instance != null) {
            EvolutionTap.Instance.OnRecvEvolution(msg);

            //첫 진화인 경우
            if (msg.isnewcard == 1
                && SingletonBehaviour<DBManager>.Instance.GetCharacter(msg.replaced_card.iId).Ch_Base_Gp > 0) {
                AchievementClear item = new AchievementClear();
                item.MissionId = 0;
                item.MissionIndex = 0;
                item.Evolution = 1;

                Singleton<MissionRewardManager>.Instance.MissionIdList.Add(item);
                Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
            }
        }
    }

    /// <summary>
    /// Only fail_reason 7 shows a notice.
    /// </summary>
    void OnRecv_SC_EvolutionFail(SC_EvolutionFail msg) {
        Debug.Log(msg.fail_reason);
        if (msg.fail_reason == 7)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_awakening_error_title", "ui_pvp_awakening_error");
    }

    /// <summary>
    /// Writes through the manager's Gold and Cash setters.
    /// </summary>
    void OnRecv_SC_UpdateMoney(SC_UpdateMoney RepData) {
        SingletonBehaviour<PlayerAssetManager>.Instance.Gold = RepData.gold;
        SingletonBehaviour<PlayerAssetManager>.Instance.Cash = RepData.stone;
        Debug.Log(string.Format("OnRecv_SC_UpdateMoney Gold = {0}", RepData.gold));
    }

    /// <summary>
    /// Applies the manager data, then notifies the management screen if it is open.
    /// </summary>
    void OnRecv_SC_UpdateManager(SC_UpdateManager updateManagerMsg) {
        Singleton<ManagementManager>.Instance.FromServerData(ref updateManagerMsg.updated_manager);
        if (ManagementMain.Instance != null)
            ManagementMain.Instance.OnRecvChangeManagerMsg();
    }

    /// <summary>
    /// Sets the skill slot cooldown for card_handle.
    /// </summary>
    void OnRecv_SC_UseSkill(SC_UseSkill useSkillMsg) {
        Singleton<ManagementManager>.Instance.SetSlot(useSkillMsg.card_handle, useSkillMsg.remain_cooltime);
    }

    void OnRecv_SC_UseSkillFail(SC_UseSkillFail useSkillFailMsg) {
        ManagementMain.Instance.OnUseSkillFailed(useSkillFailMsg.fail_reason);
    }

    /// <summary>
    /// Stamina and spirit update sent by the server; OnRecv_SC_RequestSTSP applies the same fields
    /// for the requested version. BP is fed from spirit and ST from stamina.
    /// </summary>
    void OnRecv_SC_UpdateSTSP(SC_UpdateSTSP updateStSpMsg) {
        Debug.Log("OnRecv_SC_UpdateSTSP");

        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE && null != MenuMain.instance)
            MenuMain.instance.MainTopUserInfo.GetComponent<MainTopUserInfo>().DestroyIncUserInfo();

        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina = updateStSpMsg.max_stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina = updateStSpMsg.stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit = updateStSpMsg.max_spirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit = updateStSpMsg.spirit;

        SingletonBehaviour<PlayerAssetManager>.Instance.BP = updateStSpMsg.spirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST = updateStSpMsg.stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = updateStSpMsg.stamimna_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = updateStSpMsg.spirit_remain_next_refill_time;
    }

    /// <summary>
    /// Reply to the CS_RequestSTSP that OnApplicationPause sends on resume.
    /// </summary>
    void OnRecv_SC_RequestSTSP(SC_RequestSTSP requestSTSPMsg) {
        Debug.Log("OnRecv_SC_RequestSTSP");

        if (SingletonBehaviour<LoadSceneManager>.Instance.eLoadScene != eSCENE.BATTLE && null != MenuMain.instance)
            MenuMain.instance.MainTopUserInfo.GetComponent<MainTopUserInfo>().DestroyIncUserInfo();

        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxStamina = requestSTSPMsg.max_stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Stamina = requestSTSPMsg.stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxSpirit = requestSTSPMsg.max_spirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Spirit = requestSTSPMsg.spirit;

        SingletonBehaviour<PlayerAssetManager>.Instance.BP = requestSTSPMsg.spirit;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST = requestSTSPMsg.stamina;
        SingletonBehaviour<PlayerAssetManager>.Instance.ST_RemainRefill_Time = requestSTSPMsg.stamimna_remain_next_refill_time;
        SingletonBehaviour<PlayerAssetManager>.Instance.SP_RemainRefill_Time = requestSTSPMsg.spirit_remain_next_refill_time;
    }

    /// <summary>
    /// Also the callback of the notice popups for special-match entry failures.
    /// </summary>
    public void ReqRefreshSpecialMatch() {
        var req = new CS_RefreshSpecialMatch();
        ReqSendMsg(req);
    }

    public void ReqAllStarList() {
        var req = new CS_AllStarList();
        ReqSendMsg(req);
    }

    /// <summary>
    /// Maps the fail reason to a notice. For a special match with no entries left, the popup's
    /// action requests a special match refresh; other reasons show nothing.
    /// </summary>
    void OnRecv_SC_MatchStartFail(SC_MatchStartFail RepMatchStartFailMsg) {

        Debug.Log("OnRecv_SC_MatchStartFail");

        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;

        if (RepMatchStartFailMsg.reason == (byte)enumMatchStartFailReason.NOHAVEENTER) {
            BoxNotice.Open(null, "ui_n_error_enter_title", "ui_n_error_enter");
        }
        else if (RepMatchStartFailMsg.reason == (byte)enumMatchStartFailReason.NOSTAMINA) {
            BoxNotice.Open(null, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
        }
        else if (RepMatchStartFailMsg.reason == (byte)enumMatchStartFailReason.NOHAVEENTER_FOR_SMATCH) {
            BoxNotice.Open(ReqRefreshSpecialMatch, "ui_n_error_enter_title", "ui_n_error_enter_Smatch");
        }

    }

    /// <summary>
    /// Same mapping by numeric code: 1 opens the stamina-shortage notice, 2 the entry notice, and 3
    /// the special-match entry notice with a refresh action.
    /// </summary>
    void OnRecv_SC_AllStarMatchStartFail(SC_AllStarMatchStartFail msg) {
        Debug.Log("OnRecv_SC_AllStarMatchStartFail");

        MsgBoxYNBehaviour mb = MsgBoxManager.Instance.MsgBoxNotice;
        if (msg.error_code == 1) {
            mb.Open(null, "ui_n_error_shortage_st_title", "ui_n_error_req_st");
        }
        else if (msg.error_code == 2) {
            mb.Open(null, "ui_n_error_enter_title", "ui_n_error_enter");
        }
        else if (msg.error_code == 3) {
            mb.Open(ReqRefreshSpecialMatch, "ui_n_error_enter_title", "ui_n_error_enter_Smatch");
        }
    }

    /// <summary>
    /// Shows a reward only for a known match whose reward_type is not the NONE value. The main
    /// menu's new-reward indicator is updated either way.
    /// </summary>
    void OnRecv_SC_MissionReward(SC_MissionReward RepMissionRewardMsg) {
        Debug.Log("OnRecv_SC_MissonReward");

        BasicMatch OriMatch = Singleton<MatchManager>.Instance.GetMatchInfo(RepMissionRewardMsg.match_id);
        if (OriMatch != null) {
            if (RepMissionRewardMsg.reward_type != (byte)(eMissionRewardType.NONE + 1)) {
                // On the wire, reward_type is offset by one from eMissionRewardType, with NONE (0)
                // as the excluded value. For example, a wire 2 becomes enum value 1.
                eMissionRewardType rewardType = (eMissionRewardType)(RepMissionRewardMsg.reward_type - 1);

                // ShowReward
                if (null != MenuMain.instance)
                    MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(rewardType, RepMissionRewardMsg.reward_value);
            }
        }

        if (null != MenuMain.instance)
            MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
    }

    /// <summary>
    /// Maps the four eMissionRewardFailReason values to the notices error_0001 to error_0004; other
    /// reasons show nothing.
    /// </summary>
    void OnRecv_SC_MissionRewardFail(SC_MissionRewardFail RepMissionRewardFailMsg) {
        Debug.Log("OnRecv_SC_MissonReward");

        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;

        if (RepMissionRewardFailMsg.fail_reason == (byte)eMissionRewardFailReason.NOTFOUNDSID) {
            BoxNotice.Open(null, string.Empty, "error_0001");
        }
        else if (RepMissionRewardFailMsg.fail_reason == (byte)eMissionRewardFailReason.NOTALLCLEAR) {
            BoxNotice.Open(null, string.Empty, "error_0002");
        }
        else if (RepMissionRewardFailMsg.fail_reason == (byte)eMissionRewardFailReason.ALREADYGET) {
            BoxNotice.Open(null, string.Empty, "error_0003");
        }
        else if (RepMissionRewardFailMsg.fail_reason == (byte)eMissionRewardFailReason.NOTHAVEMISSION) {
            BoxNotice.Open(null, string.Empty, "error_0004");
        }

    }

    /// <summary>
    /// Closed special matches are removed; open ones are added when unknown and updated in place
    /// otherwise.
    /// </summary>
    void OnRecv_SC_SpecialMatch(SC_SpecialMatch msg) {
        Debug.Log("Recv SC_SpecialMatch");

        if (!msg.updated_match.isOpen) {
            Singleton<MatchManager>.Instance.dicSpecialMatch.Remove(msg.updated_match.match.MatchId);
        }
        else {
            BasicMatch OriMatch = Singleton<MatchManager>.Instance.GetMatchInfo(msg.updated_match.match.MatchId);
            if (OriMatch == null) {
                Singleton<MatchManager>.Instance.dicSpecialMatch.Add(msg.updated_match.match.MatchId, msg.updated_match);
            }
            else {
                OriMatch.MatchStatus = msg.updated_match.match.MatchStatus;
                OriMatch.sMission.MissionId = msg.updated_match.match.sMission.MissionId;
                CNetConverter.ArrayMemCopy(msg.updated_match.match.sMission.MissionStatus, OriMatch.sMission.MissionStatus);
                CNetConverter.ArrayMemCopy(msg.updated_match.match.sMission.Value, OriMatch.sMission.Value);
            }
        }
    }

    /// <summary>
    /// Replaces the special match list and the chapter end times. Only open matches are stored, and
    /// for each special-match chapter the first open match's remain_time, in minutes from now, sets
    /// the end time. Example: remain_time 90 received at 12:00 gives 13:30.
    /// </summary>
    void OnRecv_SC_AllSpecialMatch(SC_AllSpecialMatch msg, int attachedInfoStartOffset) {
        Debug.Log("Recv SC_AllSpecialMatch");

        Singleton<MatchManager>.Instance.dicSpecialMatch.Clear();
        Singleton<MatchManager>.Instance.dicChapterEndTimes.Clear();

        int nSize = CNetConverter.GetSize<BasicSpecialMatch>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.match_count * nSize))
            return;
        for (int i = 0; i < msg.match_count; i++) {
            BasicSpecialMatch RecvMatch = CNetConverter.ByteArrayToObject<BasicSpecialMatch>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));
            if (!RecvMatch.isOpen)
                continue;

            Singleton<MatchManager>.Instance.dicSpecialMatch.Add(RecvMatch.match.MatchId, RecvMatch);

            SMatch sMatch = SingletonBehaviour<DBManager>.Instance.GetGameMatch(RecvMatch.match.MatchId) as SMatch;
            if (sMatch != null && !Singleton<MatchManager>.Instance.dicChapterEndTimes.ContainsKey(sMatch.chapter_id))
                Singleton<MatchManager>.Instance.dicChapterEndTimes.Add(sMatch.chapter_id, DateTime.Now.AddMinutes(RecvMatch.remain_time));

        }

        // On the battle page, the special list is shown if no list is up and refreshed if it is
        // already showing.
        if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.BATTLE) {
            if (MenuMain.instance.eGameContent == eCONTENT.NOTHING)
                MenuMain.instance.SetGameList(eCONTENT.SPECIAL);
            else if (MenuMain.instance.eGameContent == eCONTENT.SPECIAL) {
                GameListSPECIAL gl = MenuMain.instance.CurGameList as GameListSPECIAL;
                if (gl != null)
                    gl.OnRefreshChapter();
            }
        }
    }

    /// <summary>
    /// Replaces the all-star room table, skipping rooms with room_status 1 that the player has not
    /// joined (my_join_status 0). The battle page list is then shown or refreshed as for special
    /// matches.
    /// </summary>
    void OnRecv_SC_AllStarList(SC_AllStarList msg, int attachedInfoStartOffset) {
        Singleton<MatchManager>.Instance.dicAllStarRoomInfo.Clear();

        int nSize = CNetConverter.GetSize<BasicAllStarRoomInfo>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.count * nSize))
            return;
        for (int i = 0; i < msg.count; i++) {
            BasicAllStarRoomInfo roomInfo = CNetConverter.ByteArrayToObject<BasicAllStarRoomInfo>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            if (roomInfo.room_status == 1 && roomInfo.my_join_status == 0)
                continue;

            Singleton<MatchManager>.Instance.dicAllStarRoomInfo.Add(roomInfo.room_sid, roomInfo);
        }

        if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.BATTLE) {
            if (MenuMain.instance.eGameContent == eCONTENT.NOTHING)
                MenuMain.instance.SetGameList(eCONTENT.ALLSTAR);
            else if (MenuMain.instance.eGameContent == eCONTENT.ALLSTAR) {
                GameListALLSTAR gameList = MenuMain.instance.CurGameList as GameListALLSTAR;
                if (gameList != null)
                    gameList.OnRefreshRoom();
            }
        }
    }

    /// <summary>
    /// Sponsor missions are stored daily first, at index 0, and season second, at index 1. The
    /// popup opens only when a show was requested and no tutorial is running, and that request is
    /// then consumed.
    /// </summary>
    void OnRecv_SC_SponsorList(SC_SponsorList msg, int attachedInfoStartOffset) {
        Singleton<SponsorManager>.Instance.SMissionList.Clear();

        Singleton<SponsorManager>.Instance.SMissionList.Add(msg.daily);
        Singleton<SponsorManager>.Instance.SMissionList.Add(msg.season);

        // Season end is now plus season_remain_second, e.g. 86400 seconds gives one day after
        // receipt.
        Singleton<SponsorManager>.Instance.SeasonEndTime = DateTime.Now.AddSeconds(msg.season_remain_second);
        Singleton<SponsorManager>.Instance.SeasonTermSec = (uint)msg.season_total_second;

        if (null != MenuMain.instance
            && !TutorialManager.CreateInstance
            && Singleton<SponsorManager>.Instance.m_bReqShowPopup) {
            MenuMain.instance.ShowSponsorMissionPopup(true);
            Singleton<SponsorManager>.Instance.m_bReqShowPopup = false;
        }
    }

    /// <summary>
    /// Copies the new status and values into every stored mission with the changed sponsor id, then
    /// updates and closes the change popup.
    /// </summary>
    void OnRecv_SC_SponsorChange(SC_SponsorChange msg) {

        foreach (BasicSponsorMission OriMission in Singleton<SponsorManager>.Instance.SMissionList) {
            if (OriMission.sponsor_id == msg.using_sponsor.sponsor_id) {
                CNetConverter.ArrayMemCopy(msg.using_sponsor.status, OriMission.status);
                CNetConverter.ArrayMemCopy(msg.using_sponsor.val, OriMission.val);
            }
        }

        if (null != MenuMain.instance) {
            MenuMain.instance.SponsorMissionObjectUI.SelectSponsorChange();
            MenuMain.instance.SponsorMissionObjectUI.ChangePopupShow(false);
        }
    }

    void OnRecv_SC_SponsorChangeFail(SC_SponsorChangeFail msg) {
        if (null == MenuMain.instance)
            return;

        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
        if (msg.error_code == (byte)enumSponsorFailReason.CONDITION_FAIL) {
            BoxNotice.Open(null, "ui_sp_error_sponsor_change_title2", "ui_sp_error_sponsor_change2");
        }
        else if (msg.error_code == (byte)enumSponsorFailReason.HAVING_MISSION) {
            BoxNotice.Open(null, "ui_sp_error_sponsor_change_title2", "Error_code_1");
        }
        else if (msg.error_code == (byte)enumSponsorFailReason.CHAPTER_CLEAR) {
            BoxNotice.Open(null, "ui_sp_error_sponsor_change_title2", "3");
        }
    }

    /// <summary>
    /// return_code 0 is success and shows nothing.
    /// </summary>
    void OnRecv_SC_SponsorAdd(SC_SponsorAdd msg) {
        if (msg.return_code == 0)
            return;

        if (null == MenuMain.instance)
            return;

        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
        if (msg.return_code == (byte)enumSponsorFailReason.HAVING_MISSION) {
            BoxNotice.Open(null, string.Empty, "error_0005");
        }
        else if (msg.return_code == (byte)enumSponsorFailReason.CHAPTER_CLEAR) {
            BoxNotice.Open(null, string.Empty, "error_0006");
        }
    }

    /// <summary>
    /// Marks entry msg.index of the sponsor mission as received and shows its reward. reward_type
    /// is shifted down by one as in OnRecv_SC_MissionReward.
    /// </summary>
    void OnRecv_SC_SponsorMissionReward(SC_SponsorMissionReward msg) {
        BasicSponsorMission oriSponsorMission = Singleton<SponsorManager>.Instance.GetSMission(msg.sponsor_id);
        if (oriSponsorMission != null) {
            oriSponsorMission.status[msg.index] = (byte)eMissionStatus.COMPLTE_RECEIVE;

            // ShowReward
            if (null != MenuMain.instance) {
                eMissionRewardType rewardType = (eMissionRewardType)(msg.reward_type - 1);

                MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();

                MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(rewardType, msg.reward_value);

                MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
            }
        }

    }

    void OnRecv_SC_SponsorMissionRewardFail(SC_SponsorMissionRewardFail msg) {
        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
        if (msg.fail_reason == (byte)eMissionRewardFailReason.NOTFOUNDSID) {
            BoxNotice.Open(null, string.Empty, "error_0007");
        }
        else if (msg.fail_reason == (byte)eMissionRewardFailReason.NOTALLCLEAR) {
            BoxNotice.Open(null, string.Empty, "error_0002");
        }
        else if (msg.fail_reason == (byte)eMissionRewardFailReason.ALREADYGET) {
            BoxNotice.Open(null, string.Empty, "error_0003");
        }
        else if (msg.fail_reason == (byte)eMissionRewardFailReason.NOTHAVEMISSION) {
            BoxNotice.Open(null, string.Empty, "error_0004");
        }
    }

    /// <summary>
    /// Handles a batch: each index whose reward_type is not the NONE value is marked received and
    /// opens its own reward popup, so three rewards open three popups.
    /// </summary>
    void OnRecv_SC_SponsorMissionRewardAll(SC_SponsorMissionRewardAll msg) {
        BasicSponsorMission oriSponsorMission = Singleton<SponsorManager>.Instance.GetSMission(msg.sponsor_id);
        if (oriSponsorMission != null) {
            for (int i = 0; i < msg.reward_type.Length; i++) {
                if (msg.reward_type[i] != (byte)(eMissionRewardType.NONE + 1)) {

                    oriSponsorMission.status[i] = (byte)eMissionStatus.COMPLTE_RECEIVE;

                    // ShowReward
                    if (null != MenuMain.instance) {
                        eMissionRewardType rewardType = (eMissionRewardType)(msg.reward_type[i] - 1);

                        MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
                        MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(rewardType, msg.reward_value[i]);
                        MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows every reward of the batch in one list popup.
    /// </summary>
    void OnRecv_SC_MissionRewardAll(SC_MissionRewardAll msg) {
        if (null != MenuMain.instance) {
            MsgBoxManager.Instance.MsgBoxReward.OpenMissionRewardList(msg.reward_type, msg.reward_value);
            MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
        }
    }

    /// <summary>
    /// When the records fit the message, the chain mission list is rebuilt and sorted with
    /// SponsorManager.SortByComplete, and the sponsor list is requested, so SC_SponsorList follows.
    /// A count that does not fit returns after clearing, before that request. On the login screen
    /// it then asks for a nickname when none is set, or shows the event display.
    /// </summary>
    void OnRecv_SC_ChainMissionList(SC_ChainMissionList msg, int attachedInfoStartOffset) {
        Singleton<SponsorManager>.Instance.CMissionList.Clear();

        int nSize = CNetConverter.GetSize<BasicChainMission>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.chain_mission_count * nSize))
            return;
        for (int i = 0; i < msg.chain_mission_count; i++) {
            BasicChainMission RecvCMission = CNetConverter.ByteArrayToObject<BasicChainMission>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            Singleton<SponsorManager>.Instance.CMissionList.Add(RecvCMission);
        }

        Singleton<SponsorManager>.Instance.CMissionList.Sort(SponsorManager.SortByComplete);

        var ReqSponsorList = new CS_SponsorList();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(ReqSponsorList);

        if (null != LoginManager.Instance) {
            if (string.IsNullOrEmpty(SingletonBehaviour<PlayerAssetManager>.Instance.NickName))
                LoginManager.Instance.OpenInputBox();
            else
                SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowEvent(false);
        }
    }

    /// <summary>
    /// Adds the mission and sorts again, so the list keeps SortByComplete order.
    /// </summary>
    void OnRecv_SC_AddChainMission(SC_AddChainMission msg) {
        Singleton<SponsorManager>.Instance.CMissionList.Add(msg.added_mission);
        Singleton<SponsorManager>.Instance.CMissionList.Sort(SponsorManager.SortByComplete);
    }

    void OnRecv_SC_ClearChainMission(SC_ClearChainMission msg) {
    }

    void OnRecv_SC_ChainMissionReward(SC_ChainMissionReward msg) {
        BasicChainMission oriChainMission = Singleton<SponsorManager>.Instance.GetCMission(msg.chain_mission_id);
        if (oriChainMission != null) {
            oriChainMission.status = (byte)eMissionStatus.COMPLTE_RECEIVE;
            if (null != MenuMain.instance) {
                eMissionRewardType rewardType = (eMissionRewardType)(msg.reward_type - 1);

                if (null != MenuMain.instance) {
                    MenuMain.instance.SponsorMissionObjectUI.UpdateMissionPopup();
                    MsgBoxManager.Instance.MsgBoxReward.OpenMissionReward(rewardType, msg.reward_value);
                    MenuMain.instance.centerMenus.GetComponent<MainMenus>().SetEnableNewMissionReward();
                }
            }
        }
    }

    void OnRecv_SC_ChainMissionRewardFail(SC_ChainMissionRewardFail msg) {
        if (null == MenuMain.instance)
            return;

        MsgBoxYNBehaviour BoxNotice = MsgBoxManager.Instance.MsgBoxNotice;
        if (msg.error_code == (byte)enumSponsorChainMissionFailReason.NOT_FOUND_SID) {
            BoxNotice.Open(null, string.Empty, "error_0001");
        }
        else if (msg.error_code == (byte)enumSponsorChainMissionFailReason.NOT_ALL_CLEAR) {
            BoxNotice.Open(null, string.Empty, "error_0003");
        }
        else if (msg.error_code == (byte)enumSponsorChainMissionFailReason.ALREADY_GET) {
            BoxNotice.Open(null, string.Empty, "error_0004");
        }
    }

    /// <summary>
    /// During the tutorial, a fixed dummy recommendation built from local text and Country is
    /// placed first, ahead of the server's entries. If the count does not fit,
    /// FriendListManager.OnResponse is not called at all.
    /// </summary>
    void OnRecv_SC_FriendAndRecommend(SC_FriendAndRecommend msg, int attachedInfoStartOffset) {
        List<FriendInfo> friendList = new List<FriendInfo>();

        if (TutorialManager.CreateInstance) {
            BasicRecommendFriendInfo t = new BasicRecommendFriendInfo();
            t.card_id = 90108;
            t.card_lv = 1;
            t.friend_lv = 1;
            t.friend_nickname = Util.GetBytes(SingletonBehaviour<DBManager>.Instance.GetText("ui_tutorial_dumy_character"));
            t.friend_sid = 0;
            t.skill_lv = 1;
            t.country = Util.GetBytes(SingletonBehaviour<NetworkManager>.Instance.Country);

            friendList.Add(new FriendInfo(t));
        }

        int nSize = CNetConverter.GetSize<BasicFriendInfo>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.count * nSize))
            return;
        for (int i = 0; i < msg.count; i++) {
            BasicFriendInfo RecvFriend = CNetConverter.ByteArrayToObject<BasicFriendInfo>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            friendList.Add(new FriendInfo(RecvFriend));
        }

        Singleton<FriendListManager>.Instance.OnResponse(friendList, true);
    }

    /// <summary>
    /// Friend list version; OnResponse gets false here and true for the recommend list above.
    /// </summary>
    void OnRecv_SC_Friend(SC_Friend msg, int attachedInfoStartOffset) {
        List<FriendInfo> friendList = new List<FriendInfo>();

        int nSize = CNetConverter.GetSize<BasicFriendInfo>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.my_friend_count * nSize))
            return;
        for (int i = 0; i < msg.my_friend_count; i++) {
            BasicFriendInfo RecvFriend = CNetConverter.ByteArrayToObject<BasicFriendInfo>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            friendList.Add(new FriendInfo(RecvFriend));
        }
        
        Singleton<FriendListManager>.Instance.OnResponse(friendList, false);
    }

    /// <summary>
    /// result 0 with the friend panel open reloads the friend list and reopens the panel in its
    /// current state. Codes 1 to 4 show a notice, and other codes do nothing.
    /// </summary>
    void OnRecv_SC_FriendResponse(SC_FriendResponse msg) {
        if (msg.result == 0 && null != MenuMain.instance && MenuMain.instance.FriendListPanel.gameObject.activeSelf)
        {
            var friendListPanel = MenuMain.instance.FriendListPanel;
            Singleton<FriendListManager>.Instance.ReqFriendList(false, ()=>
            {
                FriendListPanelExt.OpenSafe(friendListPanel, true, friendListPanel.CurState, friendListPanel.CurSubState);
            });
        }
        else if (msg.result == 1 && null != MenuMain.instance)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "Fail");
        else if (msg.result == 2 && null != MenuMain.instance)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_server_error");
        else if (msg.result == 3 && null != MenuMain.instance)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_error");
        else if (msg.result == 4 && null != MenuMain.instance)
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_friend_friend", "ui_friend_full_list_error");
    }

    void OnRecv_SC_FriendDelete(SC_FriendDelete msg) {
        if (null != MenuMain.instance && MenuMain.instance.FriendListPanel != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf) {
            var friendListPanel = MenuMain.instance.FriendListPanel;
            Singleton<FriendListManager>.Instance.ReqFriendList(false,  ()=>
            {
                friendListPanel.Open(true, friendListPanel.CurState, friendListPanel.CurSubState);
            });        
        }
    }

    /// <summary>
    /// Error codes 1 and 2 show the specialize popup's notice and 3 its gold-shortage notice.
    /// Nothing shows while CardInfoPopup is closed.
    /// </summary>
    void OnRecv_SC_UpdatePassive(SC_UpdatePassive msg) {
        Debug.Log(string.Format("SC_UpdatePassive error code - {0}", msg.error_code));

        if (msg.error_code == 0) return;

        if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf) {
            string title = null;
            string desc = null;

            switch (msg.error_code) {
                case 1:
                    title = "ui_n_error_exist_title";
                    desc = "ui_n_error_exist";
                    break;
                case 2:
                    title = "ui_ch_specialization_reset_error_title";
                    desc = "ui_ch_specialization_reset_error";
                    break;
                case 3:
                    CardInfoPopup.Instance.m_SpecializePopup.OpenMsgBoxNoticeShortageGold();
                    return;
            }

            if (title != null && desc != null) {
                CardInfoPopup.Instance.m_SpecializePopup.m_MsgBoxNotice.Open(null, title, desc);
            }
        }
    }

    void OnRecv_SC_MyAllStar(SC_MyAllStar msg) {
        Singleton<MatchManager>.Instance.OnRev_SC_MyAllStar(msg);
    }

    void OnRecv_SC_AllStarCreate(SC_AllStarCreate msg) {
        Singleton<MatchManager>.Instance.OnRecv_SC_AllStarCreate(msg);
        MainBattleTeamFormationViewExt.setCloseSafe(MenuMain.instance.teamformationView);
        var gameListAllstar = MenuMain.instance.CurGameList as GameListALLSTAR;
        if (gameListAllstar != null)
        {
            gameListAllstar.RefreshGameListInfo();
        }
    }

    /// <summary>
    /// Stores the chosen default card. In the tutorial, result 0 moves on to the next step and
    /// result 1 ends the tutorial system.
    /// </summary>
    void OnRecv_SC_DefaultCard(SC_DefaultCard msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DefaultCard = (byte)msg.index;

        if (TutorialManager.CreateInstance) {
            SingletonBehaviour<TutorialManager>.Instance.SetDefaultCard();

            if (msg.result == 0) {
                SingletonBehaviour<TutorialManager>.Instance.ClearCurrentObject();
                SingletonBehaviour<TutorialManager>.Instance.SetNextStep();
            }
            else if (msg.result == 1) {
                SingletonBehaviour<TutorialManager>.Instance.AllClearTutorialSystem();
            }
        }

        if (MenuMain.instance != null) {
            MenuMain.instance.SetMainHeroinSprite();
        }
    }

    void OnRecv_SC_UpdateGP(SC_UpdateGP msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.GP = msg.GP;
    }

    void OnRecv_SC_TransferReload(SC_TransferReload msg) {
        if (null != MenuMain.instance) {
            if (msg.result == 0)
                return;

            string title = null;
            string desc = null;
            if (msg.result == 2) {
                MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_transfer_chronostone_shortage_reset_title", "ui_transfer_chronostone_shortage_reset");
            }
            else
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_transfer_reset_fail_title", "ui_transfer_reset_fail");
        }
    }

    /// <summary>
    /// result 0 shows the recruited card as a new level-1 card with handle 0, plays its appear
    /// sound and shows queued mission rewards. result 1 shows the GP-shortage notice, and any other
    /// code the recruit-failure notice.
    /// </summary>
    void OnRecv_SC_TransferBuy(SC_TransferBuy msg) {
        if (null != MenuMain.instance) {
            if (msg.result == 0) {
                if (null != MenuMain.instance) {
                    MsgBoxManager.Instance.CardInfoPopup.Open(new InvenCard(handle:0, id:msg.card_id, lv:1), msg.isnewcard == 1, true);
                    CSoundManager.Instance.PlayAppearSound(msg.card_id, true, MsgBoxManager.Instance.CardInfoPopup.CreateCardInfoSpeechBubble);
                    Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
                }
                return;
            }

            string title = null;
            string desc = null;
            if (msg.result == 1) {
                title = "ui_transfer_gp_shortage_title";
                desc = "ui_transfer_gp_shortage";
            }
            else {
                title = "ui_transfer_recruit_fail_title";
                desc = "ui_transfer_recruit_fail";
            }
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
        }
    }

    void OnRecv_SC_TransferSlotPlus(SC_TransferSlotPlus msg) {
        if (null != MenuMain.instance) {
            if (msg.result == 0)
                return;

            string title = null;
            string desc = null;
            if (msg.result == 1) {
                MsgBoxManager.Instance.MsgBoxNotice.OpenShortageCashNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_transfer_chronostone_shortage_title", "ui_transfer_chronostone_shortage_slot");
            }
            else
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_transfer_slot_fail_title", "ui_transfer_slot_fail");
        }
    }

    void OnRecv_SC_UpdateCost(SC_UpdateCost msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Cost = msg.cost;
    }

    /// <summary>
    /// Codes 0 to 3 each map to a notice; other codes show nothing.
    /// </summary>
    void OnRecv_SC_MailWrite(SC_MailWrite msg) {
        if (null != MenuMain.instance) {
            string title = null;
            string desc = null;
            switch (msg.result) {
                case 0:
                    title = "ui_mail_send_complete_title";
                    desc = "ui_mail_send_complete";
                    break;
                case 1:
                    title = "ui_mail_mail_send_error_title";
                    desc = "ui_mail_mail_send_error";
                    break;
                case 2:
                    title = "ui_mail_mail_delete_error_title";
                    desc = "ui_mail_mail_delete_error";
                    break;
                case 3:
                    title = "ui_mail_mail_storage_error_title";
                    desc = "ui_mail_mail_storage_error";
                    break;
            }

            if (title != null && desc != null) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
            }
        }
    }

    void OnRecv_SC_MailCount(SC_MailCount msg) {
        Singleton<MailManager>.Instance.NewMailCount = msg.count;
    }

    void OnRecv_SC_FriendRequestCount(SC_FriendRequestCount msg) {
        Singleton<FriendListManager>.Instance.FriendReqCnt = msg.count;
    }

    /// <summary>
    /// Title and message start as the generic server-error pair, so an unlisted result still shows
    /// that notice. The panel is reopened in its current state afterwards.
    /// </summary>
    void OnRecv_SC_FriendRequest(SC_FriendRequest msg) {
        if (null != MenuMain.instance && MenuMain.instance.FriendListPanel != null && MenuMain.instance.FriendListPanel.gameObject.activeSelf) {
            string title = "ui_friend_friend";
            string desc = "ui_friend_server_error";
            switch (msg.result) {
                case 0:
                    title = "ui_friend_requestnotice2";
                    desc = "ui_friend_requestnotice3";
                    break;
                case 1:
                    desc = "Fail";
                    break;
                case 2:
                    desc = "ui_friend_overlap_error";
                    break;
                case 3:
                    desc = "ui_friend_full_error";
                    break;

                case 4:
                    desc = "ui_friend_full_list_error";
                    break;
                case 5:
                    desc = "ui_friend_full_apply_error";
                    break;
            }
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);

            var friendListPanel = MenuMain.instance.FriendListPanel;
            friendListPanel.Open(true, friendListPanel.CurState, friendListPanel.CurSubState);
        }
    }

    /// <summary>
    /// Resets the cash price table, keeps the available package id and loads BasicCash records from
    /// the attached data.
    /// </summary>
    void OnRecv_SC_CashList(SC_CashList msg, int attachedInfoStartOffset) {
        Singleton<CashPriceManager>.Instance.Clear();
        Singleton<CashPriceManager>.Instance.AvailablePackageID = msg.package;

        int nSize = CNetConverter.GetSize<BasicCash>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.count * nSize))
            return;
        for (int i = 0; i < msg.count; i++) {
            BasicCash RecvBasicCash = CNetConverter.ByteArrayToObject<BasicCash>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            Singleton<CashPriceManager>.Instance.PutInData(RecvBasicCash);
        }
    }

    /// <summary>
    /// error_code 0 completes the transaction in the in-app purchase manager. Other codes show a
    /// failure notice on the main menu and log the code.
    /// </summary>
    void OnRecv_SC_PurchaseTransaction(SC_PurchaseTransaction msg)
    {
        if (msg.error_code == 0) 
        {
            SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.OnRecvTransaction(msg.transaction_id, msg.type);
        }
        else
        {
            if (null != MenuMain.instance)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "login_guest_purchase_fail_tiltle", "login_guest_purchase_fail");
            
            Debug.Log(string.Format("SC_PurchaseTransaction error code - {0}", msg.error_code));
        }
    }

    /// <summary>
    /// The confirmation waits until the in-app purchase manager reports it is initialized, then
    /// sends the selected-item message for this transaction id.
    /// </summary>
    void OnRecv_SC_PurchaseUnknown(SC_PurchaseUnknown msg)
    {
        SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.CheckInitialized(()=>
        {
            ConfrimRecvPurchaseUnknown(msg.transaction_id);
        });
    }

    void ConfrimRecvPurchaseUnknown(byte[] transaction_id)
    {
        SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.SendSelectedBuyItemMsg(transaction_id);
    }

    /// <summary>
    /// Purchase result. On success the branches are tried in order: a non-zero package id opens the
    /// package popup after the notice, then a package item, then a normal cash item or the beginner
    /// package. The selected purchase is cleared only on success.
    /// </summary>
    void OnRecv_SC_ShopBuyStone(SC_ShopBuyStone msg) {
        crystal cash = SingletonBehaviour<DBManager>.Instance.GetPurchaseCash(msg.id);
        bool isPackageItem = cash != null && cash.IsPackageItem;

        if (0 == msg.result) {
            Singleton<CashPriceManager>.Instance.AvailablePackageID = msg.package;

            CSoundManager.Instance.PlaySound("snd_cashshop_st");

            if (null != MenuMain.instance && 0 != msg.package) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(() => MsgBoxPurchasePackageExt.OpenSafe(MenuMain.instance.MsgBoxPurchasePackage, msg.package), "ui_event_premium_complete_title", "ui_event_premium_complete");
            }
            else if (null != MenuMain.instance && isPackageItem) {
                MsgBoxManager.Instance.MsgBoxNotice.Open(MsgBoxManager.Instance.MsgBoxFP.Open, "ui_event_premium_complete_title", "ui_event_premium_complete");
            }
            else if (null != MenuMain.instance && cash != null) {
                if (cash.IsNormalCashItem) {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_chrono_title", "ui_cashshop_chrono_complete");
                    MenuMain.instance.ShopSubMenu.RefreshNorritec(false);
                }
                else if (cash.IsBeginnerPackage) {
                    MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_novicebox_package_buy", "ui_event_premium_complete");
                    // Buying the beginner package turns off ShowBeginnerPack and hides its button.
                    SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.ShowBeginnerPack = false;
                    MenuMain.instance.BeginnerPackage.SetActive(false);
                }
            }

            //구매된 캐시 정보 클리어
            SingletonBehaviour<DRATADEXInAppPurchaseManager>.Instance.ClearSelectedItemInfo();
        }
        else if (1 == msg.result) {
            if (null != MenuMain.instance)
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_chrono_title", "ui_cashshop_chrono_fail");
        }
    }

    /// <summary>
    /// result 1 shows the gold-buy title with an empty message.
    /// </summary>
    void OnRecv_SC_BuyGold(SC_BuyGold msg) {
        if (msg.result == 0) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", "ui_cashshop_chrono_complete");
            CSoundManager.Instance.PlaySound("snd_cashshop_st");
        }
        else if (msg.result == 1) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", string.Empty);
        }
        else if (msg.result == 2) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_cashshop_gold_buy", "ui_cashshop_gold_buy_error");
        }
    }

    /// <summary>
    /// result 2 offers a jump to the cash purchase page through a yes/no popup, while results 0 and
    /// 1 show a plain notice. The LP and friend extension handlers below follow the same pattern.
    /// </summary>
    void OnRecv_SC_ShopST(SC_ShopST msg) {
        string title = "ui_cashshop_st_title";
        string desc = null;
        bool gotoShop = false;

        switch (msg.result) {
            case 0:
                desc = "ui_cashshop_st_complete";
                CSoundManager.Instance.PlaySound("snd_cashshop_st");
                break;
            case 1:
                desc = "ui_cashshop_st_fail";
                break;
            case 2:
                desc = "ui_cashshop_chrono_shortage";
                gotoShop = true;
                break;
        }

        if(gotoShop) {
            MsgBoxManager.Instance.MsgBoxYN.Open(()=>MenuMain.instance.OpenBuyCashPage(), title, desc);
        } else {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
        }
    }

    void OnRecv_SC_ShopLP(SC_ShopLP msg) {
        string title = "ui_cashshop_lp_title";
        string desc = null;
        bool gotoShop = false;

        switch (msg.result) {
            case 0:
                desc = "ui_cashshop_lp_complete";
                CSoundManager.Instance.PlaySound("snd_cashshop_st");
                break;
            case 1:
                desc = "ui_cashshop_lp_fail";
                break;
            case 2:
                desc = "ui_cashshop_chrono_shortage";
                gotoShop = true;
                break;
        }

        if(gotoShop) {
            MsgBoxManager.Instance.MsgBoxYN.Open(()=>MenuMain.instance.OpenBuyCashPage(), title, desc);
        } else {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
        }
    }

    /// <summary>
    /// On success MaxInven becomes limit, and the result popup shows the change as MaxInven minus 3
    /// to MaxInven, e.g. limit 53 shows 50 to 53, along with the absolute card limit. result 1
    /// shows the failure notice and returns.
    /// </summary>
    void OnRecv_SC_ShopExtendInven(SC_ShopExtendInven msg) {
        string title = "ui_cashshop_inn_title";
        string desc = null;
        bool gotoShop = false;
        int oldInven = 0;

        switch (msg.result) {
            case 0:
                desc = "ui_cashshop_inn_complete";

                oldInven = SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven;

                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven = (ushort)msg.limit;

                //숙소 가득찼을때 MsbBox 돌아간 후에 갱신됨
                if(null != MsgBoxLodgeLimitOver.Instance
                    && MsgBoxLodgeLimitOver.Instance.gameObject.activeSelf) {
                    // An open inventory-full popup is reopened so it reflects the new limit.
                    MsgBoxLodgeLimitOver.Instance.Open();
                }
                
                CSoundManager.Instance.PlaySound("snd_cashshop_st");

                break;
            case 1:
                desc = "ui_cashshop_inn_fail";
                MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
                return;
            case 2:
                desc = "ui_cashshop_chrono_shortage";
                gotoShop = true;
                break;
        }

        if(gotoShop) {
            MsgBoxManager.Instance.MsgBoxYN.OpenGotoShopForBuyCash(title, desc);
        } else {
            MsgBoxManager.Instance.MsgBoxIncResult.Open(null, "subMenu_shop_04", SingletonBehaviour<DBManager>.Instance.GetText(title), SingletonBehaviour<DBManager>.Instance.GetText(desc),
                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven - 3, SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven, 
                string.Format(SingletonBehaviour<DBManager>.Instance.GetText("ui_cashshop_inn_max"), Singleton<Inventory>.Instance.AbsoluteMaxCardCnt));
        }

    }

    void OnRecv_SC_ShopExtendFriend(SC_ShopExtendFriend msg) {
        string title = "ui_cashshop_friend_title";
        string desc = null;
        bool gotoShop = false;

        switch (msg.result) {
            case 0:
                desc = "ui_cashshop_friend_complete";
                SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend = (ushort)msg.limit;
                CSoundManager.Instance.PlaySound("snd_cashshop_st");
                break;
            case 1:
                desc = "ui_cashshop_friend_fail";
                break;
            case 2:
                desc = "ui_cashshop_chrono_shortage";
                gotoShop = true;
                break;
        }

        if(gotoShop) {
            MsgBoxManager.Instance.MsgBoxYN.Open(()=>MenuMain.instance.OpenBuyCashPage(), title, desc);
        } else {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, title, desc);
        }
    }

    void OnRecv_SC_UpdateBuddyPoint(SC_UpdateBuddyPoint msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.FP = msg.buddy_point;
    }

    /// <summary>
    /// Result 0 stores the nickname and, on the login screen, shows the event display and enables
    /// the screen button. Other results open the login error box with the code.
    /// </summary>
    void OnRecv_SC_SetNickName(SC_SetNickName msg) {
        if (0 == msg.result) {
            SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName = msg.nickname;

            if (null != LoginManager.Instance) {
                SingletonBehaviour<DRATADEXMercuryManager>.Instance.ShowEvent(false);
                LoginManager.Instance.m_ScreenBtnObj.SetActive(true);
            }
        }
        else {
            if (null != LoginManager.Instance) {
                LoginManager.Instance.OpenErrorBox(msg.result);
            }
        }
    }

    void OnRecv_SC_Review(SC_Review msg) {
    }

    void OnRecv_SC_MemoUpdate(SC_MemoUpdate msg) {
        if (0 == msg.result) {
            if (null != MenuMain.instance && null != MenuMain.instance.ProfileInfoPopup)
                MenuMain.instance.ProfileInfoPopup.MemoUpdate();
        }
    }

    void OnRecv_SC_Profile(SC_Profile msg) {
        if (null != MenuMain.instance)
        {
            ProfileInfoPopupExt.OpenSafe(MenuMain.instance.ProfileInfoPopup, msg.info, msg.info.accountinfo.sid);
        }
    }

    /// <summary>
    /// err_code 10000 on the main menu shows the profile notice; every other case shows the raw
    /// code in the text.
    /// </summary>
    void OnRecv_SC_Profile_Fail(SC_Profile_Fail msg) {
        if (msg.err_code == 10000 && null != MenuMain.instance) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_n_error_profile");
        } else {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, string.Format("error profile : {0}", msg.err_code));
        }
    }

    /// <summary>
    /// Rebuilds the collection list, then notifies an existing CardInfoPopup or, without one, opens
    /// the collection view on the main menu.
    /// </summary>
    void OnRecv_SC_CollectionList(SC_CollectionList msg, int attachedInfoStartOffset) {
        Singleton<CollectionManager>.Instance.Clear();

        int nSize = CNetConverter.GetSize<BasicCollection>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.count * nSize))
            return;
        for (int i = 0; i < msg.count; i++) {
            BasicCollection recvCollection = CNetConverter.ByteArrayToObject<BasicCollection>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            Singleton<CollectionManager>.Instance.AddInfo(recvCollection);
        }

        if (CardInfoPopup.Instance != null) {
            CardInfoPopup.Instance.OnRecvCollectionInfo();
        } else if (null != MenuMain.instance) {
            MenuMain.instance.ShowCollection(true);
        }
    }

    /// <summary>
    /// Sets reward to 1 on the entry found by id, shows the reward on the main menu and reopens the
    /// collection page.
    /// </summary>
    void OnRecv_SC_CollectionReward(SC_CollectionReward msg) {
        BasicCollection info = Singleton<CollectionManager>.Instance.GetInfo(msg.id);
        if (info != null) {
            info.reward = 1;
        }

        if (null != MenuMain.instance) {
            MsgBoxManager.Instance.MsgBoxReward.OpenCollectionReward(msg);
        }

        MenuMain.instance.CollectionPanel.OpenPage();

        Singleton<MissionRewardManager>.Instance.ShowMissionRewardPopup();
    }

    void OnRecv_SC_CollectionReward_Fail(SC_CollectionReward_Fail msg) {
        Debug.Log(string.Format("SC_CollectionReward_Fail - result {0}", msg.result));
    }

    void OnRecv_SC_Tutorial(SC_Tutorial msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.Tutorial = (ushort)msg.value;
    }

    /// <summary>
    /// The attached data holds the notice string then the news string, back to back: notice at the
    /// start offset, news size_notice bytes later. Example: size_notice 120 and size_news 80 need
    /// 200 bytes, and news starts 120 bytes in.
    /// </summary>
    void OnRecv_SC_Display(SC_Display msg, int attachedInfoStartOffset) {
        if (null != MenuMain.instance) {
            if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.size_notice + (long)msg.size_news))
                return;

            string notice = Util.GetStringTrimNull(m_RecvBuf, attachedInfoStartOffset, msg.size_notice);
            string news = Util.GetStringTrimNull(m_RecvBuf, attachedInfoStartOffset + (int)msg.size_notice, msg.size_news);

            MenuMain.instance.NoticeBubble.OnRecvDisplay(notice, news);
        }
    }

    /// <summary>
    /// ColosseumManager reads the attached data itself from the shared receive buffer at this
    /// offset.
    /// </summary>
    void OnRecv_SC_ColosseumInfo(SC_ColosseumInfo msg, int attachedInfoStartOffset) {
        Singleton<ColosseumManager>.Instance.SetColosseumInfo(msg, attachedInfoStartOffset);
    }

    /// <summary>
    /// Season end is now plus remain_second.
    /// </summary>
    void OnRecv_SC_Colosseum_RemainCount(SC_Colosseum_RemainCount msg) {
        Singleton<ColosseumManager>.Instance.EndSeason = DateTime.Now.AddSeconds(msg.remain_second);
    }

    /// <summary>
    /// A negative match_id shows the season-end notice instead of starting the game.
    /// </summary>
    void OnRecv_SC_ColosseumStart(SC_ColosseumStart msg) {
        if (msg.match_id < 0) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_arena_season_clear_end");
        }
        else {
            MenuMain.instance.teamformationView.OnGameStart();
        }
    }

    /// <summary>
    /// As for a normal match, InitSendFailCompleteMsg runs first, and match_id -1 stops there.
    /// Otherwise the listed fields are copied into a new message kept on ColosseumManager.
    /// </summary>
    void OnRecv_SC_ColosseumComplete(SC_ColosseumComplete msg) {
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        if (msg.match_id == -1)
            return;

        Singleton<ColosseumManager>.Instance.CompleteMsg = new SC_ColosseumComplete();

        Singleton<ColosseumManager>.Instance.CompleteMsg.get_type = msg.get_type;
        Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_id = msg.get_card_id;
        Singleton<ColosseumManager>.Instance.CompleteMsg.get_card_lv = msg.get_card_lv;
        Singleton<ColosseumManager>.Instance.CompleteMsg.get_exp = msg.get_exp;
        Singleton<ColosseumManager>.Instance.CompleteMsg.get_player_exp = msg.get_player_exp;
        Singleton<ColosseumManager>.Instance.CompleteMsg.isChamp = msg.isChamp;
        Singleton<ColosseumManager>.Instance.CompleteMsg.isnewcard = msg.isnewcard;
        Singleton<ColosseumManager>.Instance.CompleteMsg.match_id = msg.match_id;
    }

    void OnRecv_SC_UpdateGachaTicket(SC_UpdateGachaTicket msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.GachaTicket = msg.ticket;
    }

    /// <summary>
    /// Spawns the duplicate-login popup under the first active UIAnchor at localPosition (0, 0,
    /// -290) and unit scale; with no active anchor it stays unparented.
    /// </summary>
    void OnRecv_SC_Dup_Login(SC_Dup_Login msg) {
        GameObject newObj = GameObject.Instantiate(Resources.Load("Prefab/DupLoginPopup")) as GameObject;

        UIAnchor[] anchors = NGUITools.FindActive<UIAnchor>();
        if (anchors.Length != 0) {
            newObj.transform.parent = anchors[0].transform;
            newObj.transform.localPosition = Vector3.back * 290;
            newObj.transform.localScale = Vector3.one;
        }
    }

    void OnRecv_SC_UpdateInvenCount(SC_UpdateInvenCount msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxInven = (ushort)msg.inven;
    }

    /// <summary>
    /// Sets the status of the chain mission with this id. When the status is COMPLTE, a clear entry
    /// is queued for the reward popup and the search stops.
    /// </summary>
    void OnRecv_SC_UpdateChainMission(SC_UpdateChainMission msg) {
        for (int i = 0; i < Singleton<SponsorManager>.Instance.CMissionList.Count; i++) {
            BasicChainMission mission = Singleton<SponsorManager>.Instance.CMissionList[i];
            if (mission.mission_id == msg.chain_mission_id) {
                mission.status = msg.status;

                if (msg.status == (byte)eMissionStatus.COMPLTE) {
                    AchievementClear item = new AchievementClear();
                    item.MissionId = msg.chain_mission_id;
                    item.MissionIndex = 0;
                    item.Evolution = 0;

                    Singleton<MissionRewardManager>.Instance.MissionIdList.Add(item);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Copies each status entry of the matching sponsor mission. Entries that are COMPLTE with
    /// apply_index above 0 queue a clear entry with their index, e.g. COMPLTE at index 2 with
    /// apply_index[2] 1 queues MissionIndex 2.
    /// </summary>
    void OnRecv_SC_UpdateSponsorMission(SC_UpdateSponsorMission msg) {
        for (int i = 0; i < Singleton<SponsorManager>.Instance.SMissionList.Count; i++) {
            BasicSponsorMission mission = Singleton<SponsorManager>.Instance.SMissionList[i];
            if (mission.sponsor_id == msg.sponsor_mission_id) {
                for (int j = 0; j < msg.status.Length; j++) {
                    mission.status[j] = msg.status[j];

                    if (msg.status[j] == (byte)eMissionStatus.COMPLTE && msg.apply_index[j] > 0) {
                        AchievementClear item = new AchievementClear();
                        item.MissionId = msg.sponsor_mission_id;
                        item.MissionIndex = j;
                        item.Evolution = 0;

                        Singleton<MissionRewardManager>.Instance.MissionIdList.Add(item);
                    }
                }

                break;
            }
        }
    }

    void OnRecv_SC_UpdateGachaSavedPoint(SC_UpdateGachaSavedPoint msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.GachaSavedPoint = msg.point;
    }

    /// <summary>
    /// A server-initiated disconnect ends in the quit popup.
    /// </summary>
    void OnRecv_SC_Disconnect(SC_Disconnect msg) {
        AppBackButtonManager.Instance.OpenQuitMsgBox("ui_server_close");
    }

    /// <summary>
    /// Resets the saved tutorial step to 0, loads the login scene and resets this manager's
    /// connection and receivers.
    /// </summary>
    void OnRecv_SC_Tutorial_Reset(SC_Tutorial_Reset msg) {
        PlayerPrefs.SetInt("TS_Step", 0);

        SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
        Initialize();
    }

    void OnRecv_SC_UpdateFriendCount(SC_UpdateFriendCount msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.MaxFriend = (ushort)msg.fri;
    }

    /// <summary>
    /// Remaining seconds become absolute times from now, e.g. remain_second 3600 ends one hour
    /// after receipt. The gacha sub scene loads when the main menu exists.
    /// </summary>
    void OnRecv_SC_Gacha_Page(SC_Gacha_Page msg) {
        //GachaEvent에는 gachaid 가 있다.
        GachaScenePanel.GachaEventInfo = SingletonBehaviour<DBManager>.Instance.GetGachaEvent(msg.index);
        GachaScenePanel.GachaEventManagerID = msg.event_manager;
        GachaScenePanel.EventEndTime = System.DateTime.Now.AddSeconds(msg.remain_second);
        GachaScenePanel.FreeGachaTime = System.DateTime.Now.AddSeconds(msg.premium_free_remain_second);
        GachaScenePanel.FreeFriendGachaTime = System.DateTime.Now.AddSeconds(msg.buddypoint_free_remain_second);

        if (null != MenuMain.instance)
            SubSceneManager.Instance.LoadSubScene(eSUBSCENE.GACHA, MenuMain.instance.AnchorTrans, null, MenuMain.instance.MainSceneRootTrans.gameObject );
    }

    void OnRecv_SC_Gacha_Cooltime_Update(SC_Gacha_Cooltime_Update msg) {
        GachaScenePanel.FreeGachaTime = System.DateTime.Now.AddSeconds(msg.premium_free_remain_second);
        GachaScenePanel.FreeFriendGachaTime = System.DateTime.Now.AddSeconds(msg.buddypoint_free_remain_second);
    }

    void OnRecv_SC_RegisterSupport(SC_RegisterSupport msg) {
        string desc = string.Empty;

        if (msg.error_code == 1) {
            desc = string.Empty;
        }

        if (!string.IsNullOrEmpty(desc)) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, desc);
        }
    }

    /// <summary>
    /// Stores the league info and refreshes the PVP sub scene if it is loaded.
    /// </summary>
    void OnRecv_SC_GalaxyInfo(SC_GalaxyInfo msg) {
        Debug.Log("NetworkManaer SC_GalaxyInfo");
        Singleton<PVPLeagueManager>.Instance.SetPVPLeagueInfo(msg);

        // sub scene이 로드되어 있는 경우 갱신 처리
        if (SubSceneManager.Instance != null) {
            SubScene tempSubScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
            if (tempSubScene != null) {
                SubScene_PVP pvpPanel = (SubScene_PVP)tempSubScene;
                pvpPanel.UpdatePVPLeagueInfo();
            }
            else {
                Debug.Log("Unloaded PVP Scene");
            }
        }
    }

    /// <summary>
    /// Codes 1 to 3 show a settings error; other codes show nothing.
    /// </summary>
    void OnRecv_SC_GalaxyInfoError(SC_GalaxyInfoError msg) {
        string desc = string.Empty;

        if (msg.error_code == 1) {
            desc = "ui_pvp_setting_surpport_error";
        }
        else if (msg.error_code == 2) {
            desc = "ui_pvp_setting_deck_error";
        }
        else if (msg.error_code == 3) {
            desc = "ui_pvp_setting_tonerment_error";
        }

        if (!string.IsNullOrEmpty(desc)) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_setting_error_title", desc);
        }
    }

    /// <summary>
    /// Codes 1 and 3 offer a return to the PVP league screen, and 2 and 4 only show a notice. Any
    /// other code, including 0, sets the rewards and starts the game.
    /// </summary>
    void OnRecv_SC_GalaxyMatchStart(SC_GalaxyMatchStart msg) {
        if (msg.error_code == 1) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(BackPVPLeagueScene, "ui_pvp_reset_error_title", "ui_friend_server_error");
        }
        else if (msg.error_code == 2) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_pvp_battleball_shortage_error");
        }
        else if (msg.error_code == 3) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(BackPVPLeagueScene, "ui_pvp_reset_error_title", "ui_pvp_initialization_start_fail");
        }
        else if (msg.error_code == 4) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_reset_error_title", "ui_pvp_initialization_situation_fail");
        }
        else {
            Singleton<BattleInfo>.Instance.SetBattleRewardID(0, 1, msg.if_you_win_you_will_get_this_spirit_stone, 1, 0, 1);
            MenuMain.instance.teamformationView.OnGameStart();
        }
    }

    /// <summary>
    /// Goes back one screen and requests fresh league info with CS_GalaxyInfo.
    /// </summary>
    void BackPVPLeagueScene() {
        MenuMain.instance.onGotoBack();
        CS_GalaxyInfo sendData = new CS_GalaxyInfo();
        SingletonBehaviour<NetworkManager>.Instance.ReqSendMsg(sendData);
    }

    /// <summary>
    /// error_code 2 stores no result; otherwise a copy of the earned values is kept on
    /// PVPLeagueManager.
    /// </summary>
    void OnRecv_SC_GalaxyMatchComplete(SC_GalaxyMatchComplete msg) {
        Singleton<MatchManager>.Instance.InitSendFailCompleteMsg();

        if (msg.error_code == 2) {
            //쿨타임 경기는 보상이 없음....
            return;
        }

        Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg = new SC_GalaxyMatchComplete();
        Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_exp = msg.earn_exp;
        Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.earn_gp = msg.earn_gp;
        Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.match_reward_item_id = msg.match_reward_item_id;
        Singleton<PVPLeagueManager>.Instance.MatchCompleteMsg.error_code = msg.error_code;
    }

    /// <summary>
    /// Stores a copy of the league result, sets LeagueComplete and asks the loaded PVP sub scene to
    /// show the reward popup.
    /// </summary>
    void OnRecv_SC_GalaxyLeagueComplete(SC_GalaxyLeagueComplete msg) {
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg = new SC_GalaxyLeagueComplete();
        Singleton<PVPLeagueManager>.Instance.LeagueComplete = true;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_gold = msg.earn_gold;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_score = msg.earn_score;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.final_league = msg.final_league;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.league_reward_item_id = msg.league_reward_item_id;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.pvp_score = msg.pvp_score;
        Singleton<PVPLeagueManager>.Instance.LeagueCompleteMsg.earn_match_score = msg.earn_match_score;

        if (SubSceneManager.Instance != null) {
            SubScene tempSubScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
            if (tempSubScene != null) {
                SubScene_PVP pvpPanel = (SubScene_PVP)tempSubScene;
                pvpPanel.SetShowLeagueRewardPopup();
            }
        }
    }

    /// <summary>
    /// PrevEnterScore and PrevEnterStage are reset to -1 before the error check, so failure codes
    /// reset them too.
    /// </summary>
    void OnRecv_SC_GalaxyLeagueReset(SC_GalaxyLeagueReset msg) {
        Singleton<PVPLeagueManager>.Instance.RemainResetTime = msg.remain_reset_time;
        Singleton<PVPLeagueManager>.Instance.PrevEnterScore = -1;
        Singleton<PVPLeagueManager>.Instance.PrevEnterStage = -1;
        if (msg.error_code == 1) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, string.Empty, "ui_pvp_reset_error");
        }
        else if (msg.error_code == 2) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_pvp_reset_fail_title", "ui_pvp_reset_fail");
        }
    }

    /// <summary>
    /// Records the away result and asks the PVP sub scene, when loaded, to show it.
    /// </summary>
    void OnRecv_SC_GalaxyAwayReward(SC_GalaxyAwayReward msg) {
        Singleton<PVPLeagueManager>.Instance.AwayRewardMsg = new SC_GalaxyAwayReward();
        Singleton<PVPLeagueManager>.Instance.AwayReward = true;
        Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.away_win_cnt = msg.away_win_cnt;
        Singleton<PVPLeagueManager>.Instance.AwayRewardMsg.total_gold_reward = msg.total_gold_reward;

        SubScene tempSubScene = SubSceneManager.Instance.GetLoadedSubScene(eSUBSCENE.PVP);
        if (tempSubScene != null) {
            SubScene_PVP pvpPanel = (SubScene_PVP)tempSubScene;
            pvpPanel.SetShowAwayWinPopup();
        }
    }
    #region Enchant Spirit Stone
    void OnRecv_SC_Item_Add(SC_Item_Add msg) {
        Singleton<SpiritStoneInventory>.Instance.AddSpiritStone(new SpiritStone(msg.item));
    }

    /// <summary>
    /// Updates the stone with the same sid in place; an unknown sid is ignored.
    /// </summary>
    void OnRecv_SC_Item_Update(SC_Item_Update msg) {
        SpiritStone spiritStone = Singleton<SpiritStoneInventory>.Instance.GetSpiritStone(msg.item.sid);

        if (spiritStone != null) {
            spiritStone.SetData(msg.item);
        }
    }

    void OnRecv_SC_Item_Remove(SC_Item_Remove msg) {
        Singleton<SpiritStoneInventory>.Instance.RemoveSpiritStone(msg.sid);
    }

    /// <summary>
    /// Rebuilds the spirit stone inventory from attached BasicItem records and marks it
    /// initialised. IsInit stays unset when the count does not fit.
    /// </summary>
    void OnRecv_SC_Item_List(SC_Item_List msg, int attachedInfoStartOffset) {
        Singleton<SpiritStoneInventory>.Instance.Clear();

        int nSize = CNetConverter.GetSize<BasicItem>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.count * nSize))
            return;
        for (int i = 0; i < msg.count; i++) {
            BasicItem recvItem = CNetConverter.ByteArrayToObject<BasicItem>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            Singleton<SpiritStoneInventory>.Instance.AddSpiritStone(new SpiritStone(recvItem));
        }

        Singleton<SpiritStoneInventory>.Instance.IsInit = true;

        if(SpiritStonePopup.Instance != null) {
            SpiritStonePopup.Instance.OnRecvSpiritStoneList();
        }
    }

    /// <summary>
    /// result 0 refreshes the open spirit stone popup and shows the gold gained; other results are
    /// only logged.
    /// </summary>
    void OnRecv_SC_Item_Sell(SC_Item_Sell msg) {
        if (msg.result != 0) {
            Debug.Log(string.Format("Error Code - {0}", msg.result));
        } else {
            if (SpiritStonePopup.Instance != null) {
                SpiritStonePopup.Instance.OnRecvSpiritStoneList();
                SpiritStonePopup.Instance.StartGetGoldGpDisplay(msg.get_gold, 0);
            }
        }
    }

    /// <summary>
    /// Result 4 also opens the gold-shortage notice before logging.
    /// </summary>
    void OnRecv_SC_Item_Enchant(SC_Item_Enchant msg) {
        if (msg.result != 0) {
            if (msg.result == 4) {
                //enumSpiritStoneResultCode.NOT_ENOUGH_GOLD
                MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_none_gold_enc_caution");
            }
            Debug.Log(string.Format("Error Code - {0}", msg.result));
        } else {
            if(SpiritStonePopup.Instance != null) {
                SpiritStonePopup.Instance.OnRecvEnchant();
            }
        }
    }

    void OnRecv_SC_Item_Equip(SC_Item_Equip msg) {
        if(msg.result != 0) {
            Debug.Log(string.Format("Error Code - {0}", msg.result));
        } else {
            if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf) {
                CardInfoPopup.Instance.RefreshSpiritStone(true);
            }
        }
    }

    /// <summary>
    /// On success, shows the evolved stone and refreshes an open CardInfoPopup; result 4 first
    /// opens the gold-shortage notice.
    /// </summary>
    void OnRecv_SC_Item_Evol(SC_Item_Evol msg) {
        if(msg.result != 0) {
            if(msg.result == 4) {
                MsgBoxManager.Instance.MsgBoxNotice.OpenShortageGoldNotice(MsgBoxManager.Instance.MsgBoxYN, "ui_item_none_gold", "ui_item_none_gold_evol_caution");
            }
            Debug.Log(string.Format("Error Code - {0}", msg.result));
        } else {
            MsgBoxManager.Instance.MsgBoxReward.OpenSpiritStoneEvolution(Singleton<SpiritStoneInventory>.Instance.GetSpiritStone(msg.item_sid));

            if (CardInfoPopup.Instance != null && CardInfoPopup.Instance.gameObject.activeSelf) {
                CardInfoPopup.Instance.RefreshSpiritStone(true);
            }
        }
    }

    void OnRecv_SC_Item_Count(SC_Item_Count msg) {
        Singleton<SpiritStoneInventory>.Instance.CurSpiritStoneCnt = msg.count;
    }
    #endregion

    #region Daily LoginData
    void OnRecv_SC_PrepareDailyEvent(SC_PrepareDailyEvent msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLogin = msg.turn;
        SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.DailyLoginXml = msg.using_resource;
    }
    #endregion

    void OnRecv_SC_UpdateGlobe(SC_UpdateGlobe msg) {
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe = msg.globe;
        SingletonBehaviour<PlayerAssetManager>.Instance.Globe_RemainRefill_Time = msg.remain_next_refill_time;
    }

    /// <summary>
    /// The gift box display refreshes only on the main page.
    /// </summary>
    void OnRecv_SC_UpdateGiftBox(SC_UpdateGiftBox msg) {

        Singleton<CashPriceManager>.Instance.OnUpdateGiftBox(msg);

        if (MenuMain.instance != null && MenuMain.instance.CurPage == eMAINPAGE.MAIN) {
            MenuMain.instance.GiftBox.Refresh();
        }
    }
    /// <summary>
    /// Result 0 opens the gift result, with the type converted through byte to eRewardType.
    /// </summary>
    void OnRecv_SC_UseGiftBox(SC_UseGiftBox msg) {
        if(msg.result == 0 && MsgBoxManager.Instance != null) {
            MsgBoxManager.Instance.MsgBoxReward.OpenGiftResult((eRewardType)(byte)msg.type, msg.value);
        }
    }

    /// <summary>
    /// type 0 adds the buff, first dropping any entry with the same buff_id so each id appears
    /// once; 1 updates an existing entry in place; 2 removes it. End times are now plus remain_time
    /// seconds, and UpdateBuffItem runs after every case.
    /// </summary>
    void OnRecv_SC_Buff(SC_Buff msg) {      
        if (msg.type == 0) {
            BasicBuffInfo curBuffInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);
            if (curBuffInfo != null) {
                SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Remove(curBuffInfo);
            }

            BasicBuffInfo buffInfo = new BasicBuffInfo();
            buffInfo.BuffInfo = msg.buff;
            buffInfo.EndTime = DateTime.Now.AddSeconds(msg.buff.remain_time);

            SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Add(buffInfo);
        } else if (msg.type == 1) {
            BasicBuffInfo replaceBuffInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);

            if (replaceBuffInfo != null) {
                replaceBuffInfo.BuffInfo = msg.buff;
                replaceBuffInfo.EndTime = DateTime.Now.AddSeconds(msg.buff.remain_time);
            }
        } else if (msg.type == 2) {
            BasicBuffInfo removeBuffInfo = SingletonBehaviour<PlayerAssetManager>.Instance.GetBasicBuffInfo(msg.buff.buff_id);
            if (removeBuffInfo != null) {
                SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Remove(removeBuffInfo);
            }
        }

        SingletonBehaviour<PlayerAssetManager>.Instance.UpdateBuffItem();
    }

    /// <summary>
    /// Replaces the buff list, turning each entry's remain_time into an absolute end time as in
    /// OnRecv_SC_Buff.
    /// </summary>
    void OnRecv_SC_BuffList(SC_BuffList msg, int attachedInfoStartOffset) {
        SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Clear();

        int nSize = CNetConverter.GetSize<BasicBuff>();
        if (!IsInCurMsg(attachedInfoStartOffset, (long)msg.buff_count * nSize))
            return;
        for (int i = 0; i < msg.buff_count; i++) {
            BasicBuff TempInfo = CNetConverter.ByteArrayToObject<BasicBuff>(m_RecvBuf, attachedInfoStartOffset + (i * nSize));

            BasicBuffInfo buffInfo = new BasicBuffInfo();
            buffInfo.BuffInfo = TempInfo;
            buffInfo.EndTime = DateTime.Now.AddSeconds(TempInfo.remain_time);

            SingletonBehaviour<PlayerAssetManager>.Instance.BuffList.Add(buffInfo);
        }

        SingletonBehaviour<PlayerAssetManager>.Instance.UpdateBuffItem();
    }

    #region Guest Bind
    /// <summary>
    /// Guest bind state: the guest UID at the start, the bind user/me reply, its failure flag and
    /// the user's account choice.
    /// </summary>
    string guestUid;
    JSONObject m_jsonBind;
    bool m_bBindUserMeFailed;
    bool saveUseGuest;

    /// <summary>
    /// Starts linking a guest account. It shows the spinner, remembers the guest UID and asks the
    /// hub manager for a candidate UID, continuing in AcquireUidDone.
    /// </summary>
    public void HubGuestBind() {
        TurnOnWaitUI(true);
        guestUid = SingletonBehaviour<DRATADEXHubManager>.Instance.GuestUID;
        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestAcquireUid(AcquireUidDone);
    }

    /// <summary>
    /// Asks the server whether data already exists for the candidate UID; the answer comes back as
    /// SC_GuestExistData.
    /// </summary>
    void AcquireUidDone() {
        CS_GuestExistData sendData = new CS_GuestExistData();
        byte[] uid_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.CandidateUID);
        CNetConverter.ByteCopy(uid_data, sendData.new_uid, uid_data.Length);
        ReqSendMsg(sendData);
    }

    /// <summary>
    /// error_code 0 lets the user pick between the current guest data and the existing account, and
    /// 2 binds with the guest data directly. 1 and any other code show the data error notice.
    /// </summary>
    void OnRecv_SC_GuestExistData(SC_GuestExistData msg) {
        TurnOnWaitUI(false);
        Debug.Log(string.Format("SC_GuestExistData {0},{1},{2}", msg.error_code, Util.GetStringTrimNull(msg.new_uid), Util.GetStringTrimNull(msg.exist_nickname)));

        if (msg.error_code == 0) {
            MsgBoxManager.Instance.MsgBox2Btn_hub.Open(
                SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents_title"),
                SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_contents"),
                string.Format("{0}\n{1}", Util.GetStringTrimNull(SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.NickName), SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_present")),
                string.Format("{0}\n{1}", Util.GetStringTrimNull(msg.exist_nickname), SingletonBehaviour<DBManager>.Instance.GetText("ui_hub_select_existing")),
                () => GuestBindData(true),
                () => GuestBindData(false),
                null);
        }
        else if (msg.error_code == 1) {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "G_ui_ios_data_error_title_2", "G_ui_ios_data_error_content_2");
        }
        else if (msg.error_code == 2) {
            GuestBindData(true);
        }
        else {
            MsgBoxManager.Instance.MsgBoxNotice.Open(null, "G_ui_ios_data_error_title_2", "G_ui_ios_data_error_content_2");
        }
    }

    /// <summary>
    /// Stores the choice for GuestBindDone and starts the hub bind. Choosing the existing account
    /// first resets several local progress keys in PlayerPrefs to 0.
    /// </summary>
    void GuestBindData(bool useGuest) {
        saveUseGuest = useGuest;
        TurnOnWaitUI(true);

        // 기존 계정 데이터를 선택한 경우 로컬 진행 정보 초기화
        if (!useGuest) {
            PlayerPrefs.SetInt("ShowHLeaguePopup", 0);
            PlayerPrefs.SetInt("MCNewLeague", 0);
            PlayerPrefs.SetInt("MCNewLeagueChallenge", 0);
            PlayerPrefs.SetInt("LastPlayerChapter", 0);
            PlayerPrefs.SetInt("PrevLeague", 0);
        }

        SingletonBehaviour<DRATADEXHubManager>.Instance.GuestBind(GuestBindDone);
    }

    void GuestBindDone() {
        // The first call fetches user/me. The callback calls this method again. If the fetch
        // fails, m_jsonBind stays null and the bind is sent without it.
        if (m_jsonBind == null && !m_bBindUserMeFailed) {
            DRATADEXHub2Plugin.DRATADEXHub.plugin.AsyncRequest("user/me", string.Empty, gameObject, "BindHubUserCallback");
            return;
        }
        // Cleared so a later bind tries the user/me fetch again.
        m_bBindUserMeFailed = false;

        // choice_another_account is 0 to keep the guest data and 1 to take the existing account.
        TurnOnWaitUI(false);

        CS_GuestBind sendData = new CS_GuestBind();
        sendData.game_index = int.Parse(DRATADEXHub2Plugin.DRATADEXHub.GAME_INDEX);
        sendData.choice_another_account = (byte)(saveUseGuest ? 0 : 1);
        // The UID sent is the hub manager's UID after GuestBind.
        byte[] uid_data = System.Text.Encoding.ASCII.GetBytes(SingletonBehaviour<DRATADEXHubManager>.Instance.UID);
        CNetConverter.ByteCopy(uid_data, sendData.new_uid, uid_data.Length);
        ReqSendMsg(sendData);
    }

    /// <summary>
    /// Stores the bind user/me reply, or sets the failure flag on an error code. Either way
    /// GuestBindDone runs again and now sends the bind.
    /// </summary>
    void BindHubUserCallback(string strJSON) {
        m_jsonBind = new JSONObject(strJSON);

        if (!m_jsonBind.IsErrorCodeSuccess()) {
            m_jsonBind = null;
            m_bBindUserMeFailed = true;
        }

        GuestBindDone();
    }

    /// <summary>
    /// Codes 0 and 1 mean success: the account stops being a guest, this manager is reset, flags
    /// are cleared and the login scene reloads. Other codes show the content-select notice.
    /// </summary>
    void OnRecv_SC_GuestBind(SC_GuestBind msg) {
        if (msg.error_code == 0 || msg.error_code == 1) {
            SingletonBehaviour<PlayerAssetManager>.Instance.AssetInfo.IsGuest = false;
            SingletonBehaviour<NetworkManager>.Instance.Initialize();
            Singleton<FlagManager>.Instance.Clear();
            SingletonBehaviour<LoadSceneManager>.Instance.LoadScene(eSCENE.LOGIN);
            return;
        }

        MsgBoxManager.Instance.MsgBoxNotice.Open(null, "ui_hub_select_contents_title", "ui_hub_select_contents");
    }
    #endregion
    #endregion
}
