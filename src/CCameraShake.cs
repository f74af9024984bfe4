/*
 * Jitters this transform around a saved pose. StartShake or Shake record the current position and
 * rotation and set an intensity. FixedUpdate then offsets the transform randomly each physics step
 * while lowering the intensity. Once the intensity drops below zero, the component disables itself
 * and a coroutine restores the pose a frame later and runs the end callback. Neither shake method
 * re-enables the component, so it must be enabled for a shake to run.
 */
using UnityEngine;
using System.Collections;
using System;

public class CCameraShake : MonoBehaviour
{
    private Vector3 OriginPosition;
    private Quaternion OriginRotation;
    private float ShakeDecay;
    private float ShakeIntensity;
    private bool bCritical;
    public System.Action EndAcitionShake = null;
    private float DepthZ;
    public float CriticalShake = 0.2f;
    public float NormalShake = 0.15f;

    void Awake()
    {
        OriginPosition = transform.position;
        OriginRotation = transform.rotation;
        DepthZ = transform.localPosition.z;
        ShakeDecay = 0.35f;
    }

    void FixedUpdate()
    {
        if (ShakeIntensity > 0)
        {
            // This local shadows the DepthZ field and keeps the current world z, so the next two
            // lines move only x and y.
            float DepthZ = transform.position.z;
            transform.position = OriginPosition + (UnityEngine.Random.insideUnitSphere * ShakeIntensity);
            transform.position = (Vector3.right * transform.position.x) + (Vector3.up * transform.position.y) + (Vector3.forward * DepthZ);
            transform.rotation = new Quaternion(OriginRotation.x, OriginRotation.y, OriginRotation.z + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f, OriginRotation.w + UnityEngine.Random.Range(-ShakeIntensity, ShakeIntensity) * 0.2f);
            transform.rotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, 0);
            // At 0.35 per second, a critical shake of 0.2 lasts about 0.57 s and a normal one of
            // 0.15 about 0.43 s.
            ShakeIntensity -= ShakeDecay * Time.fixedDeltaTime;
        }
        else if (ShakeIntensity < 0)
        {
            // Only a negative intensity gets here; exactly zero leaves the transform as it is,
            // with no restore and no callback.
            this.enabled = false;
            StartCoroutine(BackToOrigin());
        }
    }

    public void SetEndCameraShakeAction(Action EndAction)
    {
        EndAcitionShake = EndAction;
    }

    IEnumerator BackToOrigin()
    {
        yield return null;
        transform.position = OriginPosition;
        transform.rotation = OriginRotation;
        if (EndAcitionShake != null)
            EndAcitionShake();
    }

    /// <summary>
    /// Uses the pose at the moment of the call as the origin, so the shake and the restore are
    /// relative to where the transform is now.
    /// </summary>
    public void StartShake(float fShake)
    {
        OriginPosition = transform.position;
        OriginRotation = transform.rotation;
        ShakeIntensity = fShake;
    }

    public void Shake(bool IsCritical)
    {
        OriginPosition = transform.position;
        OriginRotation = transform.rotation;
        ShakeIntensity = IsCritical ? CriticalShake : NormalShake;
    }
}
