/*
 * Shows a partner's status as an icon and a label that alternates between the status name and the
 * points earned. Friends get the friend icon and +10; everyone else gets the adventurer icon and
 * +5. SetInfo fills both strings, sets the colour and starts the label's alpha ping-pong tween.
 * Each time that tween completes a ping-pong, OnPingPonged swaps the label text.
 */
using UnityEngine;

public class PartnerInfoBehaviour : MonoBehaviour
{
    //---------------------------------------------------------------------------------------

    #region // inspecter field

    public UISprite m_Icon;         // パートナー状態表示用のスプライト
    public UILabel m_Label;         // パートナー状態表示用のラベル

    #endregion

    #region // non-inspector field

    string m_StateStr;              // パートナー状態の文字列
    string m_FPStr;                 // 獲得ポイントの文字列

    bool m_PingPongFlag;            // 表示を切り替えるのに使用するフラグ

    #endregion

    //---------------------------------------------------------------------------------------

    /// <summary>
    /// パートナー情報表示
    /// </summary>
    /// <param name="isFriend">フレンドかどうか</param>
    public void SetInfo(bool isFriend)
    {
        // 状態に応じて処理を切り替える
        if (isFriend)
        {
            m_Icon.spriteName = "global_icon_friend";                               // アイコン変更
            m_StateStr = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_friend");        // ステータス変更
            m_FPStr = "+10 Point";                                                                   // 獲得ポイント
            m_Label.color = new Color(0.99607843f, 0.78039217f, 0.26666667f);       // 文字色：金？

        }
        else
        {
            m_Icon.spriteName = "global_icon_adventurer";                           // アイコン変更
            m_StateStr = SingletonBehaviour<DBManager>.Instance.GetText("ui_friend_adventurer");    // ステータス変更
            m_FPStr = "+5 Point";                                                                    // 獲得ポイント
            m_Label.color = new Color(0.84313726f, 0.84313726f, 0.84313726f);       // 文字色：銀？
        }

        // ラベルに状態の文字列を入れる
        m_Label.text = m_StateStr;

        // ラベルにアタッチされているコンポーネントを取得
        TweenAlpha tw_alpha = m_Label.GetComponent<TweenAlpha>();

        // ピンポン再生完了時のデリゲートを設定
        tw_alpha.onPingPonged = OnPingPonged;
        // The label starts on the status text, so clearing the flag makes the first swap show the
        // points. Trace: flag false shows the points and sets the flag true; the next swap shows
        // the status and clears it again. Calling SetInfo a second time restarts this cycle from
        // the status text.
        m_PingPongFlag = false;

        // ピンポン再生
        tw_alpha.Play(true);

        // 念のためリセット
        tw_alpha.Reset();
    }

    /// <summary>
    /// ピンポン再生完了時に呼ばれるメソッド
    /// </summary>
    /// <param name="tween"></param>
    private void OnPingPonged(UITweener tween)
    {
        // ラベルの文字列を入れ替える
        m_Label.text = (m_PingPongFlag) ? m_StateStr : m_FPStr;

        // フラグを入れ替えておく
        m_PingPongFlag = !(m_PingPongFlag);
    }
}
