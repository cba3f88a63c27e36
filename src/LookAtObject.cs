/*
 * Turns the object every Update to face targetObject, aiming from the object's position plus
 * positionAdjust. It also runs in the editor when enableInEditor is set, and in play mode it can
 * ease toward the target with Lerp. It can also scrub an Animator's current state by distance.
 * OnEnable freezes the animator at speed zero, and UpdateRot then plays that state at a normalized
 * time taken from the target's distance within the From–To range.
 */
using UnityEngine;
using Unity.JalvoDor.Utils;

[ExecuteInEditMode]
public class LookAtObject : MonoBehaviour 
{
    public bool enableInEditor = false;
    public Transform targetObject;
    /// <summary>
    /// Cached in OnEnable; in edit mode UpdateRot rechecks it so a target assigned later is picked
    /// up, while in play mode only OnEnable refreshes it.
    /// </summary>
    private bool hasTargetObject = false;

    [HideInInspector]
    [System.NonSerialized]
    public Quaternion cRot = Quaternion.identity;
    
    public bool doLerp;

    [Range(0, 30)]
    public float lerpTime = 1.0f;

    public Vector3 positionAdjust = Vector3.zero;

    [HideInInspector]
    [System.NonSerialized]
    public Vector3 dir = Vector3.zero;


    public bool animationByDistance = false;


    public Animator distanceAnimationController;
    /// <summary>
    /// Name hash of the layer 0 state captured when scrubbing is set up; every later Play call
    /// reuses it.
    /// </summary>
    private int animationByDistanceState = -1;
    
    [Range(0, 200)]
    public float animationDistanceRangeFrom = 0;

    [Range(0, 200)]
    public float animationDistanceRangeTo = 0;

    [HideInInspector]
    [System.NonSerialized]
    public float animationDistanceRange = 0;

    [HideInInspector]
    [System.NonSerialized]
    public float cDist = 0.0f;
    
    // Use this for initialization
    private void OnEnable()
    {
        hasTargetObject = targetObject != null;

        if (!hasTargetObject)
            return;

        dir = (targetObject.transform.position - (transform.position + positionAdjust));
        cRot = Quaternion.LookRotation(dir);

        if (animationByDistance && distanceAnimationController == null)
            distanceAnimationController = GetComponent<Animator>();

        // Distance animation is switched off when no Animator is found, whether assigned or on
        // this object.
        animationByDistance &= distanceAnimationController != null;

        if (animationByDistance)
        {
            animationByDistanceState = distanceAnimationController.GetCurrentAnimatorStateInfo(0).nameHash;
            // Speed zero stops the animator from advancing by itself, so only the normalized times
            // passed to Play move it.
            distanceAnimationController.speed = 0;
            distanceAnimationController.StartPlayback();
        }

        animationDistanceRange = Mathf.Abs(animationDistanceRangeTo-animationDistanceRangeFrom);
    }


    private void OnDisable()
    {
    }

    public void UpdateRot()
    {
        if (!hasTargetObject)
        {
            if (Application.isEditor && !Application.isPlaying)
            {
                hasTargetObject = targetObject != null;
            }

            return;
        }

        if (Application.isEditor && !Application.isPlaying && !enableInEditor)
            return;

        dir = (targetObject.transform.position - (transform.position + positionAdjust));
        // Lerp moves cRot a fraction deltaTime*lerpTime of the way toward the target rotation;
        // with lerpTime 1 at 60 fps that is about 1/60 of the remaining turn per frame. Outside
        // play mode the rotation snaps.
        if (doLerp && Application.isPlaying)
            cRot = Quaternion.Lerp(cRot, Quaternion.LookRotation(dir), Time.deltaTime * lerpTime);
        else
            cRot = Quaternion.LookRotation(dir);

        transform.rotation = cRot;

        if (animationByDistance)
        {
            // Outside play mode OnEnable may not have prepared the animator and the span, so they
            // are set up again here.
            if (!Application.isPlaying)
            {
                if (animationByDistance && distanceAnimationController == null)
                    distanceAnimationController = GetComponent<Animator>();

                animationByDistance &= distanceAnimationController != null;

                if (animationByDistance)
                {
                    animationByDistanceState = distanceAnimationController.GetCurrentAnimatorStateInfo(0).nameHash;
                    distanceAnimationController.speed = 0;
                    distanceAnimationController.Play(animationByDistanceState, 0, 0);
                }
                animationDistanceRange = Mathf.Abs(animationDistanceRangeTo-animationDistanceRangeFrom);
            }

            // The distance runs from the object's own position, without positionAdjust.
            cDist = Vector3.Distance(gameObject.transform.position, targetObject.transform.position);
            // Distance is clamped to the range, then its offset from From is divided by the span;
            // with From 5 and To 25, a distance of 15 gives 0.5 normalized time. From and To must
            // differ.
            cDist = (Misc.LimitValue(cDist, animationDistanceRangeFrom, animationDistanceRangeTo) - animationDistanceRangeFrom) / animationDistanceRange;
            distanceAnimationController.Play(animationByDistanceState, 0, cDist);
        }
    }

    private void Update()
    {
        UpdateRot();
    }
}
