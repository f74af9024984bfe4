/*
 * Displays one all-star room in a list. Init maps the server's room status and join status onto
 * RoomState. That state then drives the name colour, background sprite, join-slot dots, the
 * visible state child named after the state and, for joined rooms, the card thumbnail. A click is
 * forwarded to the current game list only when it is an all-star list.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuAllStarRoomListItem : MonoBehaviour
{
    public enum RoomState : byte
    {
        NONE_JOIN,
        JOIN_COMPLETE,
        WIN,
        LOSE,
        CANCEL,
    }

    public UISprite m_Background;
    public List<UISprite> m_JoinSlots;
    public UILabel m_NameLabel;
    public GameObject m_StateCtrlsObj;
    public UISprite m_CardImg;

    public RoomState CurState { get; private set; }
    public BasicAllStarRoomInfo RoomInfo { get; private set; }

    private Color m_NormalNameColor = new Color(0.8039216f, 0.9607843f, 0.19215687f);
    private Color m_CancelNameColor = new Color(0.99607843f, 0.5647059f, 0.1254902f);

    public void Init(BasicAllStarRoomInfo roomInfo)
    {
        this.RoomInfo = roomInfo;
        // Statuses 2, 3 and 4 become WIN, LOSE and CANCEL. Any other value is decided by
        // my_join_status: 0 gives NONE_JOIN and anything else gives JOIN_COMPLETE.
        switch (roomInfo.room_status)
        {
            case 2:
                this.CurState = RoomState.WIN;
                break;
            case 3:
                this.CurState = RoomState.LOSE;
                break;
            case 4:
                this.CurState = RoomState.CANCEL;
                break;
            default:
                this.CurState = roomInfo.my_join_status == 0 ? RoomState.NONE_JOIN : RoomState.JOIN_COMPLETE;
                break;
        }

        var matchInfo = SingletonBehaviour<DBManager>.Instance.GetGameMatch(roomInfo.match_id);
        // With no match found, the label keeps the text it had before.
        if (matchInfo != null)
        {
            this.m_NameLabel.text = SingletonBehaviour<DBManager>.Instance.GetText(matchInfo.match_na_id_Symbol);
        }
        this.m_NameLabel.color = this.CurState == RoomState.CANCEL ? this.m_CancelNameColor : this.m_NormalNameColor ;
        this.m_Background.spriteName = this.GetBackgroundSprName(this.CurState);

        var idx = 0;
        foreach (var item in this.m_JoinSlots)
        {
            // The first join_count slots get the filled point sprite, e.g. join_count 2 over four
            // slots fills two and leaves two empty.
            item.spriteName = idx++ < roomInfo.join_count ? "global_list_point" : "global_list_pointBg";
        }

        var stateTr = this.m_StateCtrlsObj.transform;
        var state = default(GameObject);
        for (int i = 0; i < stateTr.childCount; i++)
        {
            var child = stateTr.GetChild(i);
            // Children are matched by name against the enum's text, so the child for a won room
            // must be named "WIN". Every other child is hidden.
            var isFind = child.name == this.CurState.ToString();
            child.gameObject.SetActive(isFind);
            if (isFind)
            {
                state = child.gameObject;
            }
        }

        if (state != null)
        {
            var tweens = state.GetComponentsInChildren<TweenAlpha>();
            foreach (var tween in tweens)
            {
                // Alpha tweens under the shown state restart each time Init runs.
                tween.Play(true);
                tween.Reset();
            }

            if (this.CurState == RoomState.JOIN_COMPLETE)
            {
                Singleton<ResourceManager>.Instance.SetCharThumbnailImgSpr(this.m_CardImg, SingletonBehaviour<DBManager>.Instance.GetCharacter(roomInfo.my_card_id), true);
            }
        }
    }

    string GetBackgroundSprName(RoomState state)
    {
        switch (state)
        {
            case RoomState.NONE_JOIN: return "global_list2-1";
            case RoomState.JOIN_COMPLETE: return "global_list2-3";
            case RoomState.WIN: return "global_list2-4";
            case RoomState.LOSE: return "global_list2-2";
            // CANCEL reuses the JOIN_COMPLETE background; the name colour set in Init tells them
            // apart.
            case RoomState.CANCEL: return "global_list2-3";
            default: return null;
        }
    }

    void ItemClick()
    {
        var allStarMatch = MenuMain.instance.CurGameList as GameListALLSTAR;
        if (allStarMatch != null)
        {
            allStarMatch.ItemClick(this);
        }
    }
}
