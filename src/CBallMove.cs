/*
 * Animates the ball between cards with TweenPosition. SetBallMove tweens from an offset beside the
 * passing card to the receiving card. PlayPutGround then drops the ball in two steps, and the end
 * of the second step deactivates its object and calls the stored end action.
 * SetPlayLongPassPutGround runs the same two-step drop from a given position.
 */
using UnityEngine;
using System;

    public class CBallMove : MonoBehaviour
    {
        private const float c_fGoalPosX = 70f;
        private const float c_fGoalPosY = -100f;
        private const float c_fMoveTime = 0.3f;

        private Transform m_transform = null;
        public TweenPosition TwPosCardToCard = null;
        public TweenPosition TwPosPutGround1 = null;
        public TweenPosition TwPosPutGround2 = null;

        /// <summary>
        /// Row 0 is the first drop offset (50, -50). Row 1, (70, -100), is both the start offset
        /// beside the passing card and the total drop from the receive point.
        /// </summary>
        float[,] ar_RevisionPos = new float[2, 2] { { 50f, -50f }, { 70f, -100f } };

        private BattleCard m_PassCard = null;
        private BattleCard m_ReceiveCard = null;
        /// <summary>
        /// Stored end action; replaced on each SetBallMove or SetPlayLongPassPutGround call and
        /// invoked from EndBallMove.
        /// </summary>
        private System.Action m_ActionEndBallMove;

        void Awake()
        {
            m_transform = transform;
            this.gameObject.SetActive(false);
        }

        public void SetBallMove(BattleCard PassCard, BattleCard ReceiveCard, UITweener.OnFinished EndMoveCardToCard, System.Action ActionEndBallMove)
        {
            this.gameObject.SetActive(true);

            m_PassCard = PassCard;
            m_ReceiveCard = ReceiveCard;

            Vector3 vStartPos = (Vector3.right * ar_RevisionPos[1, 0]) + (Vector3.up * ar_RevisionPos[1, 1]);
            TwPosCardToCard.Reset();
            TwPosCardToCard.enabled = true;
            TwPosCardToCard.from = m_PassCard.transform.localPosition + vStartPos;
            TwPosCardToCard.to = m_ReceiveCard.transform.localPosition;
            // Duration scales with distance: a 500-unit pass gives 500 / 1000 × 0.3 = 0.15 s.
            TwPosCardToCard.duration = (TwPosCardToCard.to - TwPosCardToCard.from).magnitude / 1000f;
            TwPosCardToCard.duration *= c_fMoveTime;
            TwPosCardToCard.onFinished = EndMoveCardToCard;

            // Both drop tweens are disabled so only the card-to-card move plays; PlayPutGround
            // starts them.
            TwPosPutGround1.enabled = false;
            TwPosPutGround2.enabled = false;

            m_ActionEndBallMove = ActionEndBallMove;
        }

        public void PlayPutGround()
        {
            TwPosPutGround1.Reset();
            TwPosPutGround1.enabled = true;
            // Starts from the receive point, not from the ball's current position.
            TwPosPutGround1.from = TwPosCardToCard.to;
            TwPosPutGround1.to = TwPosCardToCard.to + (Vector3.right * ar_RevisionPos[0, 0]) + (Vector3.up * ar_RevisionPos[0, 1]);
            TwPosPutGround1.onFinished = EndMovePutGround1;
        }

        private void EndMovePutGround1(UITweener tween)
        {
            tween.enabled = false;
            TwPosPutGround2.Reset();
            TwPosPutGround2.enabled = true;
            TwPosPutGround2.from = TwPosPutGround1.to;
            // The second step moves the remaining (70 - 50, -100 - (-50)) = (20, -50), ending at
            // the receive point plus (70, -100).
            TwPosPutGround2.to = TwPosPutGround1.to + (Vector3.right * (ar_RevisionPos[1, 0] - ar_RevisionPos[0, 0])) + (Vector3.up * (ar_RevisionPos[1, 1] - ar_RevisionPos[0, 1]));
            TwPosPutGround2.onFinished = EndBallMove;
        }

        private void EndBallMove(UITweener tween)
        {
            // Deactivates whichever object carries the finishing tween.
            tween.gameObject.SetActive(false);
            if (m_ActionEndBallMove != null) m_ActionEndBallMove();
        }

        public void SetPlayLongPassPutGround(Vector3 BallStartPos, System.Action ActionEndBallMove)
        {
            this.gameObject.SetActive(true);
            TwPosPutGround1.Reset();
            TwPosPutGround1.enabled = true;
            TwPosPutGround1.from = BallStartPos;
            TwPosPutGround1.to = BallStartPos + (Vector3.right * ar_RevisionPos[0, 0]) + (Vector3.up * ar_RevisionPos[0, 1]);
            TwPosPutGround1.onFinished = EndMovePutGround1;
            m_ActionEndBallMove = ActionEndBallMove;
        }
    }
