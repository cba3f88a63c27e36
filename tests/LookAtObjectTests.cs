/*
 * Tests LookAtObject: turning an object to face a target from its position plus an offset,
 * optional gradual turning, driving an Animator's time from the distance, and when it runs in the
 * editor. The looker starts inactive so each test can set its fields before the first frame.
 * Forward reads its facing as its rotation times the forward axis.
 */
using UnityEngine;
using Xunit;

public class LookAtObjectTests
{
    private readonly GameObject target;
    private readonly GameObject obj;
    private readonly LookAtObject look;

    public LookAtObjectTests()
    {
        Engine.Reset();
        this.target = new GameObject("Target");
        this.obj = new GameObject("Looker");
        this.obj.SetActive(false);
        this.look = this.obj.AddComponent<LookAtObject>();
        this.look.targetObject = this.target.transform;
        this.look.positionAdjust = new Vector3(0, 1, 0);
    }

    private Vector3 Forward
    {
        get { return this.obj.transform.rotation * Vector3.forward; }
    }

    [Fact]
    public void FacesTheTargetFromTheAdjustedPositionAndLerpsGradually()
    {
        // The adjusted position (0,1,0) and the target at (10,1,0) lie level, so the facing must
        // be exactly +x.
        this.target.transform.position = new Vector3(10, 1, 0);
        this.obj.SetActive(true);
        Engine.Frame(0.02f);
        ScriptTests.AssertNear(new Vector3(1, 0, 0), this.Forward);

        this.look.doLerp = true;
        this.target.transform.position = new Vector3(0, 1, 10);
        Engine.Frame(0.02f);
        // With lerping on, one frame turns only slightly toward +z, while 400 frames (8 s) end
        // facing it fully.
        Assert.InRange(this.Forward.z, 0.01f, 0.1f);
        for (int i = 0; i < 400; i++)
            Engine.Frame(0.02f);
        ScriptTests.AssertNear(new Vector3(0, 0, 1), this.Forward);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(10, 0.3333f)]
    [InlineData(30, 1)]
    public void DistanceClampedToTheRangeAndMappedOverItIsTheAnimatorTime(float distance, float time)
    {
        Animator animator = this.obj.AddComponent<Animator>();
        this.look.animationByDistance = true;
        this.look.animationDistanceRangeFrom = 5;
        this.look.animationDistanceRangeTo = 20;
        this.target.transform.position = new Vector3(distance, 0, 0);
        this.obj.SetActive(true);
        Engine.Frame(0.02f);

        Assert.Equal(0, animator.speed);
        // Distance is clamped to 5..20 and mapped to 0..1: 2 clamps to 5 and gives 0, 10 gives (10
        // - 5) / 15 = 0.3333, and 30 clamps to 20 and gives 1. A speed of 0 stops the animator
        // from advancing by itself.
        Assert.Equal(time, animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 4);
    }

    [Fact]
    public void WithNoTargetNothingTurns()
    {
        this.look.targetObject = null;
        this.obj.SetActive(true);
        this.target.transform.position = new Vector3(10, 1, 0);
        Engine.Frame(0.02f);
        ScriptTests.AssertNear(Vector3.forward, this.Forward);
    }

    [Theory]
    [InlineData(false, false)]
    [InlineData(true, false)]
    [InlineData(false, true)]
    public void EnableInEditorGovernsItInTheEditorOutsidePlayMode(bool enableInEditor, bool playing)
    {
        Application.isEditor = true;
        Application.isPlaying = playing;
        this.look.enableInEditor = enableInEditor;
        this.target.transform.position = new Vector3(-10, 1, 0);
        this.obj.SetActive(true);
        Engine.Frame(0.02f);
        ScriptTests.AssertNear(enableInEditor || playing ? new Vector3(-1, 0, 0) : Vector3.forward, this.Forward);
    }
}
