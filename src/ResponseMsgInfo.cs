/*
 * Tracks, for one request command sent to the server, which response commands must arrive before
 * that request counts as answered. Create picks the expected responses, and each argument after
 * the sent command becomes its own group, held as a set. OnRecv removes each received command from
 * the groups that hold it and reports completion as soon as any one group is emptied. So the
 * members of one group must all arrive, while separate groups are alternative outcomes such as
 * success or failure. Matched commands are removed from the sets, so one instance tracks a single
 * send.
 */
using System.Collections.Generic;

public class ResponseMsgInfo
{
    /// <summary>
    /// The request command this instance was built for; it is set once in the constructor.
    /// </summary>
    public MSG_COMMAND SendMsgCmd { get; private set; }

    /// <summary>
    /// One set per alternative outcome. Emptying any one set finishes the request; sets only shrink
    /// as OnRecv matches commands and are never refilled.
    /// </summary>
    private List<HashSet<MSG_COMMAND>> m_ResponseMsgCmds = new List<HashSet<MSG_COMMAND>>();

    /// <summary>
    /// Turns each argument into one group. A bare MSG_COMMAND becomes a group of one, and a
    /// MSG_COMMAND array becomes one group holding all its members, with duplicates collapsed by
    /// the HashSet. MSG_COMMAND is an enum, so a MSG_COMMAND[] cannot stand in for the params
    /// object array and always arrives as a single element. Null and arguments of any other type
    /// match neither test and are skipped. With no usable argument the instance has no groups, and
    /// OnRecv can never report completion.
    /// </summary>
    private ResponseMsgInfo(MSG_COMMAND sendMsgCmd, params object[] args)
    {
        SendMsgCmd = sendMsgCmd;

        foreach (var arg in args)
        {
            // A boxed enum value passes this test and is unboxed into a fresh single-member set.
            if (arg is MSG_COMMAND)
            {
                var hashSet = new HashSet<MSG_COMMAND>();
                hashSet.Add((MSG_COMMAND)arg);
                m_ResponseMsgCmds.Add(hashSet);
                continue;
            }
            else if (arg is IEnumerable<MSG_COMMAND>)
            {
                // The sequence is copied into a new set, so later removals never touch the
                // caller's array.
                m_ResponseMsgCmds.Add(new HashSet<MSG_COMMAND>(arg as IEnumerable<MSG_COMMAND>));
                continue;
            }
        }
	}
    
    /// <summary>
    /// Maps a request command to its expected responses. Every call builds a new instance with
    /// fresh sets, so it is called again for every send. For a command not listed in the switch,
    /// info stays null and null is returned, so callers must handle a request with no tracked
    /// response.
    /// </summary>
    public static ResponseMsgInfo Create(MSG_COMMAND sendMsgCmd)
    {
        ResponseMsgInfo info = null;

        switch (sendMsgCmd)
        {
            // One group of seven: login finishes only after all seven responses have arrived, in
            // any order. After six of them, each has been reported as expected, but no clear has
            // been asked for yet.
            case MSG_COMMAND.CS_LOGIN:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_LOGIN, MSG_COMMAND.SC_ALL_BASIC_DATA, MSG_COMMAND.SC_ALL_TEAM_DATA, MSG_COMMAND.SC_ALL_NORMAL_MATCH, MSG_COMMAND.SC_UPDATE_MANAGER, MSG_COMMAND.SC_CASH_LIST, MSG_COMMAND.SC_CHAIN_MISSION_LIST });
				break;
            // Both SC_BOX and SC_CARD are needed before the box request completes.
            case MSG_COMMAND.CS_BOX:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_BOX, MSG_COMMAND.SC_CARD });
                break;
            // A single bare command, so the first SC_UPDATE_TEAM received completes the request.
            case MSG_COMMAND.CS_UPDATE_TEAM:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_UPDATE_TEAM);
                break;
            case MSG_COMMAND.CS_MATCH_COMPLETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MATCH_COMPLETE);
                break;
            case MSG_COMMAND.CS_MATCH_START:
                // Three alternative groups. Trace on receiving SC_MATCH_START first: it is removed
                // from the first group, which still holds SC_UPDATE_STSP and stays open. The
                // second group does not hold it. The third group loses its only member and
                // empties, so OnRecv reports completion. SC_MATCHSTART_FAIL alone also completes
                // the request, while SC_UPDATE_STSP alone only shrinks the first group.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MATCH_START, MSG_COMMAND.SC_UPDATE_STSP },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MATCHSTART_FAIL},
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MATCH_START });
                break;
            case MSG_COMMAND.CS_ENCHANT:
                // An array and a bare command can be mixed. Both become one-member groups here, so
                // either SC_ENCHANT or SC_ENCHANT_FAIL ends the request.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_ENCHANT},
                    MSG_COMMAND.SC_ENCHANT_FAIL);
                break;
            case MSG_COMMAND.CS_UPDATE_MANAGER:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_UPDATE_MANAGER);
                break;
            case MSG_COMMAND.CS_USE_SKILL:
                // Two bare commands form two separate groups. Either the success or the failure
                // response completes the request; both are not required.
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_USE_SKILL,
                    MSG_COMMAND.SC_USE_SKILL_FAIL);
                break;
            case MSG_COMMAND.CS_SELL_CARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SELL_CARD, MSG_COMMAND.SC_UPDATE_MONEY, MSG_COMMAND.SC_CARD });
                break;
            case MSG_COMMAND.CS_EVOLUTION:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_EVOLUTION,
                    MSG_COMMAND.SC_EVOLUTION_FAIL);
                break;
			case MSG_COMMAND.CS_DUMMY_LOGIN:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_DUMMY_LOGIN);
                break;
            case MSG_COMMAND.CS_REQUEST_STSP:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_REQUEST_STSP);
                break;
            case MSG_COMMAND.CS_MISSION_REWARD:
                // Single-element arrays behave exactly like bare commands: each is its own group,
                // so either response completes the request.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_FAIL });
                break;
            case MSG_COMMAND.CS_MISSION_REWARD_ALL:
                // The failure response is the same one CS_MISSION_REWARD expects. Every instance
                // has its own sets, so matching it in one instance leaves other instances
                // unchanged.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_ALL },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_MISSION_REWARD_FAIL });
                break;
            // The response name differs from the request name; matching is done only on the enum
            // value listed here.
            case MSG_COMMAND.CS_REFRESH_SPECIAL_MATCH:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALL_SPECIAL_MATCH);
                break;
            case MSG_COMMAND.CS_CHAIN_MISSION_LIST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_CHAIN_MISSION_LIST);
                break;
            case MSG_COMMAND.CS_SPONSOR_LIST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SPONSOR_LIST);
                break;
            case MSG_COMMAND.CS_SPONSOR_CHANGE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_CHANGE },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_CHANGE_FAIL });
                break;
            case MSG_COMMAND.CS_SPONSOR_ADD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SPONSOR_ADD);
                break;
            case MSG_COMMAND.CS_SPONSOR_MISSION_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL });
                break;
            case MSG_COMMAND.CS_SPONSOR_MISSION_REWARD_ALL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_ALL },
                    new MSG_COMMAND[] { MSG_COMMAND.SC_SPONSOR_MISSION_REWARD_FAIL });
                break;
            case MSG_COMMAND.CS_FRIEND_AND_RECOMMEND:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND_AND_RECOMMEND);
                break;
            case MSG_COMMAND.CS_FRIEND:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND);
                break;
            case MSG_COMMAND.CS_FRIEND_REQUEST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND_REQUEST);
                break;
            case MSG_COMMAND.CS_FRIEND_RESPONSE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND_RESPONSE);
                break;
            case MSG_COMMAND.CS_FRIEND_DELETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND_DELETE);
                break;
            case MSG_COMMAND.CS_UPDATE_PASSIVE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_UPDATE_PASSIVE);
                break;
            case MSG_COMMAND.CS_ALLSTAR_CREATE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_CREATE);
                break;
            case MSG_COMMAND.CS_ALLSTAR_LIST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_LIST);
                break;
            case MSG_COMMAND.CS_MY_ALLSTAR:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MY_ALLSTAR);
                break;
            case MSG_COMMAND.CS_ALLSTAR_JOIN:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_JOIN,
                    MSG_COMMAND.SC_ALLSTAR_JOIN_FAIL);
                break;
            case MSG_COMMAND.CS_ENTER_ROOM:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ENTER_ROOM);
                break;
            case MSG_COMMAND.CS_ALLSTAR_MATCH_START:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_MATCH_START,
                    MSG_COMMAND.SC_ALLSTAR_MATCH_START_FAIL);
                break;
            case MSG_COMMAND.CS_ALLSTAR_MATCH_COMPLETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_MATCH_COMPLETE);
                break;
            case MSG_COMMAND.CS_ALLSTAR_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_REWARD);
                break;
            case MSG_COMMAND.CS_ALLSTAR_GET_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ALLSTAR_GET_REWARD);
                break;
            case MSG_COMMAND.CS_DEFAULT_CARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_DEFAULT_CARD);
                break;
            case MSG_COMMAND.CS_TRANSFER_MARKET:
                // Needs both the market response and the update response before completing.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_TRANSFER_MARKET, MSG_COMMAND.SC_TRANSFER_UPDATE });
                break;
            case MSG_COMMAND.CS_TRANSFER_RELOAD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_TRANSFER_RELOAD);
                break;
            case MSG_COMMAND.CS_TRANSFER_SLOT_PLUS:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_TRANSFER_SLOT_PLUS);
                break;
            case MSG_COMMAND.CS_TRANSFER_BUY:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_TRANSFER_BUY);
                break;
            case MSG_COMMAND.CS_MAIL_LOAD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_LOAD);
                break;
            case MSG_COMMAND.CS_MAIL_OPEN:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_OPEN);
                break;
            case MSG_COMMAND.CS_MAIL_DELETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_DELETE);
                break;
            case MSG_COMMAND.CS_MAIL_ITEM_RECEIVE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_ITEM_RECEIVE);
                break;
            case MSG_COMMAND.CS_MAIL_ITEM_RECEIVE_ALL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_ITEM_RECEIVE_ALL);
                break;
            case MSG_COMMAND.CS_MAIL_DELETE_ALL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_DELETE_ALL);
                break;
            case MSG_COMMAND.CS_MAIL_WRITE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_MAIL_WRITE);
                break;
            case MSG_COMMAND.CS_FRIEND_FIND:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_FRIEND_FIND);
                break;
            case MSG_COMMAND.CS_SHOP_ST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SHOP_ST);
                break;
            case MSG_COMMAND.CS_SHOP_LP:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SHOP_LP);
                break;
            case MSG_COMMAND.CS_EXTEND_INVEN:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_EXTEND_INVEN);
                break;
            case MSG_COMMAND.CS_EXTEND_FRIEND:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_EXTEND_FRIEND);
                break;
            case MSG_COMMAND.CS_PURCHASE_TRANSACTION:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_PURCHASE_TRANSACTION);
                break;
            case MSG_COMMAND.CS_BUY_STONE:
            // Both request commands fall through to the same expectation, so each is answered by
            // SC_BUY_STONE, while SendMsgCmd keeps whichever of the two was sent.
            case MSG_COMMAND.CS_BUY_STONE_FOR_NORRITEC:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_BUY_STONE);
                break;
            case MSG_COMMAND.CS_SET_NICKNAME:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SET_NICKNAME);
                break;
            case MSG_COMMAND.CS_REVIEW:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_REVIEW);
                break;
            case MSG_COMMAND.CS_PROFILE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_PROFILE,
                    MSG_COMMAND.SC_PROFILE_FAIL);
                break;
            case MSG_COMMAND.CS_RECOMMEND_COUNT:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_RECOMMEND_COUNT);
                break;
            case MSG_COMMAND.CS_GACHA:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GACHA,
                    MSG_COMMAND.SC_GACHA_FAIL);
                break;
            case MSG_COMMAND.CS_COLLECTION_LIST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLLECTION_LIST);
                break;
            case MSG_COMMAND.CS_COLLECTION_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLLECTION_REWARD,
                    MSG_COMMAND.SC_COLLECTION_REWARD_FAIL);
                break;
            case MSG_COMMAND.CS_TUTORIAL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_TUTORIAL);
                break;
            case MSG_COMMAND.CS_DISPLAY:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_DISPLAY);
                break;
            case MSG_COMMAND.CS_COLOSSEUM_INFO:
                // Both colosseum responses are required. Their order of arrival does not matter,
                // because each is removed from the set independently.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_COLOSSEUM_REMAIN_COUNT, MSG_COMMAND.SC_COLOSSEUM_INFO });
                break;
            case MSG_COMMAND.CS_COLOSSEUM_START:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLOSSEUM_START);
                break;
            case MSG_COMMAND.CS_COLOSSEUM_COMPLETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLOSSEUM_COMPLETE);
                break;
            case MSG_COMMAND.CS_COLOSSEUM_RESET:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLOSSEUM_RESET);
                break;
            case MSG_COMMAND.CS_COLOSSEUM_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLOSSEUM_REWARD);
                break;
            case MSG_COMMAND.CS_COLOSSEUM_CHANGE_RANK_PAGE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_COLOSSEUM_CHANGE_RANK_PAGE);
                break;
            case MSG_COMMAND.CS_CARD_LOCK:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_CARD_LOCK);
                break;
            case MSG_COMMAND.CS_TUTORIAL_RESET:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_TUTORIAL_RESET);
                break;
            case MSG_COMMAND.CS_GACHA_PAGE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GACHA_PAGE);
                break;
            case MSG_COMMAND.CS_ITEM_LIST:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ITEM_LIST);
                break;
            case MSG_COMMAND.CS_ITEM_ENCHANT:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ITEM_ENCHANT);
                break;
            case MSG_COMMAND.CS_ITEM_SELL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ITEM_SELL);
                break;
            case MSG_COMMAND.CS_ITEM_EVOL:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ITEM_EVOL);
                break;
            case MSG_COMMAND.CS_ITEM_EQUIP:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_ITEM_EQUIP);
                break;
            case MSG_COMMAND.CS_REGISTER_SUPPORT:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_REGISTER_SUPPORT);
                break;
            case MSG_COMMAND.CS_GALAXY_INFO:
                // Here the alternative outcome is an error response rather than a failure
                // response; either one ends the request.
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_INFO,
                    MSG_COMMAND.SC_GALAXY_INFO_ERROR);
                break;
            case MSG_COMMAND.CS_GALAXY_MATCH_TARGET:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_MATCH_TARGET);
                break;
            case MSG_COMMAND.CS_GALAXY_MATCH_START:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_MATCH_START);
                break;
            case MSG_COMMAND.CS_GALAXY_MATCH_COMPLETE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_MATCH_COMPLETE);
                break;
            case MSG_COMMAND.CS_GALAXY_LEAGUE_REWARD:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_LEAGUE_REWARD);
                break;
            case MSG_COMMAND.CS_GALAXY_LEAGUE_RESET:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_LEAGUE_RESET);
                break;
            case MSG_COMMAND.CS_GALAXY_RANK:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_GALAXY_RANK);
                break;
            case MSG_COMMAND.CS_SHOP_GLOBE:
                info = new ResponseMsgInfo(sendMsgCmd,
                    MSG_COMMAND.SC_SHOP_GLOBE);
                break;
            case MSG_COMMAND.CS_USE_GIFTBOX:
                // Requires both the giftbox update response and the use response.
                info = new ResponseMsgInfo(sendMsgCmd,
                    new MSG_COMMAND[] { MSG_COMMAND.SC_UPDATE_GIFTBOX, MSG_COMMAND.SC_USE_GIFTBOX });
                break;
        }

        return info;
    }

    /// <summary>
    /// Feeds one received command into this tracker. outHasThisCmd becomes true when any group
    /// checked still held the command. outNeedClear becomes true when removing it emptied a group,
    /// which means the request is finished. A command that no remaining group holds leaves both
    /// false, so a repeated response is not counted again once consumed.
    /// </summary>
    public void OnRecv(MSG_COMMAND recvMsgCmd, out bool outHasThisCmd, out bool outNeedClear)
    {
        // Both outputs start false, so every exit path has assigned them.
        outHasThisCmd = false;
        outNeedClear = false;

        // Groups are checked in constructor order, and the command is removed from each group
        // holding it until one group empties.
        foreach (var msgCmds in m_ResponseMsgCmds)
        {
            // HashSet.Remove returns true only if the command was present, so one call both tests
            // membership and consumes the match. Only the inner set is modified, never the list,
            // so the foreach over the list stays valid.
            if (msgCmds.Remove(recvMsgCmd))
            {
                outHasThisCmd = true;

                // An empty group means all of its responses have now arrived.
                if (msgCmds.Count == 0)
                {
                    outNeedClear = true;
                    // Returning here skips the later groups, so they keep any copy of this
                    // command.
                    return;
                }
            }
        }
    }
}
