/*
 * Exercises the small behaviour scripts, each on fresh objects after an engine reset. Each test
 * runs one or more frames, then checks transforms, rigidbodies, animator values or spawned
 * objects. AssertNear compares vectors within 0.001 and is shared with the other test classes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    public ScriptTests()
    {
        Engine.Reset();
    }

    internal static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", got " + actual);
    }

    [Fact]
    public void AnimatorParameterBoolWritesTheAnimatorOnlyOnChange()
    {
        var obj = new GameObject("Door");
        var script = obj.AddComponent<AnimatorParameterBool>();
        script.anim = obj.AddComponent<Animator>();
        script.parameterName = "Open";
        int open = Animator.StringToHash("Open");

        script.value = true;
        Engine.Frame(0.02f);
        Assert.True(script.anim.GetBool(open));

        // An unchanged value is not sent again.
        script.anim.SetBool(open, false);
        Engine.Frame(0.02f);
        Assert.False(script.anim.GetBool(open));
    }

    [Fact]
    public void DestroyAtLifetimeDestroysAfterItsTimeAndMinusOneKeeps()
    {
        var timed = new GameObject("Timed");
        timed.AddComponent<DestroyAtLifetime>().time = 1;
        var kept = new GameObject("Kept");
        kept.AddComponent<DestroyAtLifetime>();

        // 50 frames of 0.02 s make 1 s, exactly the lifetime, and the object still exists; 100
        // more frames end it, while kept, with no time set, survives all 3 s.
        for (int i = 0; i < 50; i++)
            Engine.Frame(0.02f);
        Assert.True(timed);

        for (int i = 0; i < 100; i++)
            Engine.Frame(0.02f);
        // The test compares with == rather than Assert.Null because a destroyed engine object
        // reads as null only through that comparison, while the variable still holds the
        // reference.
        Assert.True(timed == null);
        Assert.DoesNotContain(timed, Engine.Objects);
        Assert.True(kept);
    }

    [Fact]
    public void LockToParentFollowsTheParentWithItsOffset()
    {
        var parent = new GameObject("Parent");
        var child = new GameObject("Child");
        child.transform.parent = parent.transform;
        child.AddComponent<LockToParent>().posAdjust = new Vector3(0, 2, 0);

        // The child takes the parent's position plus (0,2,0): (3,0,-1) gives (3,2,-1), and after
        // the move (-4,1,0) gives (-4,3,0).
        parent.transform.position = new Vector3(3, 0, -1);
        Engine.Frame(0.02f);
        AssertNear(new Vector3(3, 2, -1), child.transform.position);

        parent.transform.position = new Vector3(-4, 1, 0);
        Engine.Frame(0.02f);
        AssertNear(new Vector3(-4, 3, 0), child.transform.position);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LockTransformReturnsToTheStartingRotationWhenLocked(bool lockRotation)
    {
        var obj = new GameObject("Locked");
        obj.transform.rotation = Quaternion.Euler(new Vector3(10, 30, 0));
        Vector3 start = obj.transform.rotation * Vector3.forward;
        obj.AddComponent<LockTransform>().lockRotation = lockRotation;
        // The first frame records the starting rotation. After the object is turned to a yaw of
        // 120, a locked transform is back at the start, while an unlocked one keeps the turn.
        // Facing directions are compared instead of quaternions, since one rotation has two
        // quaternion signs.
        Engine.Frame(0.02f);

        obj.transform.rotation = Quaternion.Euler(new Vector3(0, 120, 0));
        Engine.Frame(0.02f);
        Vector3 turned = Quaternion.Euler(new Vector3(0, 120, 0)) * Vector3.forward;
        AssertNear(lockRotation ? start : turned, obj.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void RigidBodySleepAddsItsBodyAsleep()
    {
        var obj = new GameObject("Sleeper");
        obj.AddComponent<RigidBodySleep>();
        Engine.Frame(0.02f);
        Assert.True(obj.GetComponent<Rigidbody>().IsSleeping());
    }

    [Fact]
    public void RotationLockHoldsTheWorldRotationUnderATurnedParent()
    {
        var parent = new GameObject("Turned");
        // The parent's yaw of 90 and roll of 20 would carry a child's world rotation with them,
        // yet the lock must still give world Euler angles (0,45,0).
        parent.transform.rotation = Quaternion.Euler(new Vector3(0, 90, 20));
        var obj = new GameObject("Held");
        obj.transform.parent = parent.transform;
        obj.AddComponent<RotationLock>().rotation = new Vector3(0, 45, 0);

        Engine.Frame(0.02f);
        AssertNear(new Vector3(0, 45, 0), obj.transform.rotation.eulerAngles);
    }

    /// <summary>
    /// Builds the other party for Engine.Collide; its mass and velocity together set how hard the
    /// hit is.
    /// </summary>
    private static Rigidbody Ball(float mass, Vector3 velocity)
    {
        var ball = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        Rigidbody rb = ball.AddComponent<Rigidbody>();
        rb.mass = mass;
        rb.velocity = velocity;
        return rb;
    }

    [Fact]
    public void SleepExWakesOnlyOnAStrongEnoughHit()
    {
        var body = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        body.AddComponent<SleepEx>().wakeImpactStrength = 2;
        Engine.Frame(0.02f);
        Rigidbody rb = body.GetComponent<Rigidbody>();
        // 126 is all six freeze flags, 2+4+8+16+32+64, so the body is fully frozen and asleep
        // after its first frame.
        Assert.Equal((RigidbodyConstraints)126, rb.constraints);
        Assert.True(rb.IsSleeping());

        // 0.5 times a speed of 3 is under the threshold.
        Engine.Collide(body, Ball(0.5f, new Vector3(0, 0, 3)).gameObject);
        Assert.Equal((RigidbodyConstraints)126, rb.constraints);
        Assert.True(rb.IsSleeping());

        // 0.5 times a speed of 4 is 2, which reaches wakeImpactStrength 2, so the body is unfrozen
        // and woken; the earlier 1.5 stayed below it.
        Engine.Collide(body, Ball(0.5f, new Vector3(0, 4, 0)).gameObject);
        Assert.Equal(RigidbodyConstraints.None, rb.constraints);
        Assert.False(rb.IsSleeping());
    }

    [Fact]
    public void SleepExIsFreedByAnActivateColliderWithItsForce()
    {
        var body = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        body.AddComponent<Rigidbody>().mass = 2;
        // On touching an object tagged Activate, the constraints are cleared and collitsionForce
        // is applied as an impulse, so (0,6,0) divided by mass 2 gives a velocity of (0,3,0).
        body.AddComponent<SleepEx>().collitsionForce = new Vector3(0, 6, 0);
        Engine.Frame(0.02f);

        var trigger = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        trigger.tag = "Activate";
        Engine.Collide(body, trigger);
        Rigidbody rb = body.GetComponent<Rigidbody>();
        Assert.Equal(RigidbodyConstraints.None, rb.constraints);
        AssertNear(new Vector3(0, 3, 0), rb.velocity);
    }

    [Fact]
    public void TentaclesPlaysItsParticleSystem()
    {
        var obj = new GameObject("Tentacles");
        obj.AddComponent<Tentacles>();
        Engine.Frame(0.02f);
        Assert.True(obj.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void WaveSpreadsALiftedSphereOutward()
    {
        new GameObject("Wave").AddComponent<Wave>();
        Engine.Frame(0.02f);
        // The Wave spawns 200 spheres named Sphere in a row; sorting by x gives their order, so
        // index 100 is in the middle.
        GameObject[] spheres = Engine.Objects.Where(o => o.name == "Sphere").OrderBy(o => o.transform.position.x).ToArray();
        Assert.Equal(200, spheres.Length);
        spheres[100].transform.position = new Vector3(0, 1, 0);

        // The wave front moves one sphere a frame, on both sides.
        for (int frame = 1; frame <= 10; frame++)
        {
            Engine.Frame(0.02f);
            Assert.NotEqual(0, spheres[100 - frame].transform.position.y);
            Assert.NotEqual(0, spheres[100 + frame].transform.position.y);
            Assert.Equal(0, spheres[100 + frame + 1].transform.position.y);
        }
        // After ten frames the lifted middle sphere has come down below its height of 1.
        Assert.True(spheres[100].transform.position.y < 1);
    }
}
