/*
 * Pumps scale without tweens: every DelayTime seconds it snaps the transform between EndScale and
 * StartScale, and each snap counts once toward TotalCount. After the last snap it holds PauseScale
 * and calls the end action once. When TotalTime has passed since enabling, it calls the total end
 * action and removes this component. OnEnable resets the scale and timers; the setters only store
 * values.
 */
using UnityEngine;


public class CScalePumping2 : MonoBehaviour
{
    public Vector3 StartScale = Vector3.one;
    public Vector3 EndScale = Vector3.one;
    public Vector3 PauseScale = Vector3.one;

    Transform m_transform;

    public int TotalCount;
    public float TotalTime;
    public float DelayTime;

    float LocalTime;
    float LocalTotalTime;

    int nPumpingCount;
    bool bScale;

    float DebugTime;

    System.Action PumpingEndAction;
    System.Action PumpingTotalEndAction;

    void Awake()
    {
        m_transform = transform;
    }

    void OnEnable()
    {
        m_transform.localScale = StartScale;
        LocalTime = 0;
        LocalTotalTime = 0;
        nPumpingCount = 0;
    }

    public void SetScalePumpingParam(Vector3 startScale, Vector3 endScale, Vector3 pauseScale)
    {
        StartScale  = startScale;
        EndScale    = endScale;
        PauseScale  = pauseScale;
    }

    public void SetPumpingOption( int totalCount, float delayTime, float totalTime, System.Action EndAction = null, System.Action TotalEndAction = null)
    {
        TotalCount = totalCount;
        DelayTime = delayTime;
        TotalTime = totalTime;          //총 연출 시간

        PumpingEndAction = EndAction;
        PumpingTotalEndAction = TotalEndAction;
    }

    void FixedUpdate()
    {
        LocalTime += Time.fixedDeltaTime;
        LocalTotalTime += Time.fixedDeltaTime;

        if (LocalTime >= DelayTime && nPumpingCount < TotalCount)
        {
            // bScale is not reset by OnEnable; on a fresh component it starts false, so the first
            // snap goes to EndScale.
            Vector3 vScale = (bScale == true) ? StartScale : EndScale;
            m_transform.localScale = vScale;

            DebugTime += LocalTime;

            LocalTime = 0;
            bScale = !bScale;

            nPumpingCount++;
        }

        // Example: with TotalCount 4 and DelayTime 0.1, the snaps come at about 0.1, 0.2, 0.3 and
        // 0.4s to End, Start, End and Start, and then PauseScale is held.
        if (nPumpingCount >= TotalCount)
        {
            m_transform.localScale = PauseScale;

            if (PumpingEndAction != null)
            {
                PumpingEndAction();
                PumpingEndAction = null;
            }

            if (LocalTotalTime >= TotalTime)
            {
                if (PumpingTotalEndAction != null)
                    PumpingTotalEndAction();

                Destroy(this);
            }
        }
    }
}
