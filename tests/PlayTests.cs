/*
 * Each test drives a course scene through the shared World harness and checks what the game does
 * in response. Course stores the car choice in PlayerPrefs, loads the scene and runs one short
 * step so the Player-tagged car exists before it is looked up. Input is given as screen points:
 * Hold projects a world point through the main camera and presses there, and Click adds a frame
 * and a release. Visit sets the car onto an object for one step and then onto a side point for
 * another, so contacts both begin and end. The tool tests read MainPlay's private fields
 * it_RanToolsNum, bl_Playing, bl_Played and it_Random* through Host.Get.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Playing a course (TeachPlay, MainPlay1, MainPlay2), and the rules they rest on.
public class PlayTests : World
{
    // Loads the course with that car chosen and runs its first frame; returns the Player car.
    static GameObject Course(string scene, int car = 0)
    {
        // The choice is stored before the load so the spawned car follows it; the first test shows
        // that 2 gives Car2(Clone) and that 7 falls back to Car0(Clone).
        PlayerPrefs.SetInt("SelectCarNum", car);
        Load(scene);
        // 0.02 seconds is the same per-step time the spin test multiplies by, so this runs one
        // frame before the tag lookup.
        Play("wait 0.02");
        return GameObject.FindGameObjectWithTag("Player");
    }

    // Holds the mouse where that world point is seen.
    static void Hold(Vector3 world)
    {
        // Only x and y reach Host.Press, so the press stays on that screen pixel; as the following
        // camera moves, the ground point under the pointer moves with it.
        Vector3 s = Camera.main.WorldToScreenPoint(world);
        Host.Press(s.x, s.y);
    }

    // A press and release on an object.
    static void Click(string name)
    {
        // The press lands on the projection of the object's pivot, not on any particular edge of
        // its mesh.
        Hold(Find(name).transform.position);
        // The one-frame gap lets the press be seen on its own before the release arrives.
        Play("wait 0.02", "release");
    }

    // The car passes through an object: one frame on it, then one off to the side.
    static void Visit(GameObject car, string name)
    {
        // One step with the car on the object's position lets that object's contact code run.
        car.transform.position = Find(name).transform.position;
        Host.Step();
        // The second step at a fixed side point ends the contact, so a later Visit to the same
        // object starts a new one; the repeat visits in the tool and CallNewAni tests depend on
        // this.
        car.transform.position = new Vector3(15, 0.5f, 0);
        Host.Step();
    }

    // The car's height with its collider resting on the ground.
    const float OnGround = 0.4f;

    /// <summary>
    /// Looked up on every use, so after a reload it returns the new scene's component.
    /// </summary>
    static MainPlay Control => Script<MainPlay>("UIControl");
    /// <summary>
    /// The drawn tool numbers, one for each slot: slot i matches the object "Tool" + Slots[i] and
    /// the sprites built from that number.
    /// </summary>
    static int[] Slots => Host.Get<int[]>(Control, "it_RanToolsNum");
    /// <summary>
    /// With set "ToFind" and tool 3 this gives Texture/UI/MainPlay/ToFind1/003; the fixed "00"
    /// gives the three-digit name only for single-digit tool numbers.
    /// </summary>
    static Sprite Sprite(string set, int tool) => Resources.Load<Sprite>("Texture/UI/MainPlay/" + set + "1/00" + tool);
    /// <summary>
    /// Matches exact names across all host objects, so clones are counted by their "(Clone)" name.
    /// </summary>
    static int Count(string name) => Host.Objects.Count(o => o.name == name);

    static void CollectAll(GameObject car)
    {
        // The 3-second wait lets the opening cards finish flying before the first visit, because a
        // visit made during an animation is ignored.
        Play("wait 3");
        foreach (int tool in Slots)
        {
            Visit(car, "Tool" + tool);
            // Each 4.1-second wait outlasts one pickup animation, so the next visit is counted.
            Play("wait 4.1");
        }
    }

    [Fact]
    public void NewThingSpawnsTheChosenCarForTheCameraToFollow()
    {
        GameObject car = Course("MainPlay1", 2);
        Assert.Equal("Car2(Clone)", car.name);
        Assert.NotNull(car.GetComponent<PointMove>());
        Assert.Same(car.transform, Script<CameraNoRotateFollow>("Main Camera").GetTarget());
        // A car number with no matching car still spawns Car0.
        Assert.Equal("Car0(Clone)", Course("MainPlay1", 7).name);
    }

    [Fact]
    public void HoldingAheadRightDrivesCarZeroForwardTurningRightUntilRelease()
    {
        GameObject car = Course("MainPlay1");
        Hold(new Vector3(4, 0, 8));
        Play("wait 1");
        // The target lies ahead and to the right, so both z and x grow, and the yaw stays between
        // 1 and 90 degrees.
        Assert.True(car.transform.position.z > 3 && car.transform.position.x > 0);
        Assert.InRange(car.transform.eulerAngles.y, 1, 90);
        Play("release", "wait 0.5");
        // Half a second after release the car has braked to a stop; the second half-second shows
        // it stays there.
        Vector3 rest = car.transform.position;
        Play("wait 0.5");
        Assert.Equal(rest, car.transform.position);
        // Released with the pointer off the ground, the car brakes there, and the pointer coming
        // back over the ground with the button up does not move it again.
        car.transform.position = new Vector3(15, OnGround, 0);
        car.transform.rotation = Quaternion.identity;
        Play("wait 1");
        Hold(new Vector3(15, 0, 8));
        Play("wait 1");
        // While the button is held the pointer moves to screen point 1023,384 before the release,
        // so the release happens there.
        Host.Move(1023, 384);
        Play("release", "wait 1");
        Vector3 braked = car.transform.position;
        // This aims three units ahead of the braked car so the pointer is back over the ground,
        // with the button up.
        Vector3 ground = Camera.main.WorldToScreenPoint(braked + new Vector3(0, 0, 3));
        Host.Move(ground.x, ground.y);
        Play("wait 1");
        Assert.Equal(braked, car.transform.position);
        // Sent straight to the car, the help message clears its rotation and puts it two units
        // above the first resting height.
        Play("send Car0(Clone) CarHelp");
        Assert.Equal(Vector3.zero, car.transform.eulerAngles);
        Assert.Equal(rest.y + 2, car.transform.position.y, 3);
    }

    [Fact]
    public void ATargetBehindMakesTheCarReverse()
    {
        GameObject car = Course("MainPlay1");
        // With the car at the origin facing +z, a point four units behind is reached by reversing.
        Hold(new Vector3(0, 0, -4));
        Play("wait 0.5");
        Assert.True(car.transform.position.z < -1);
    }

    [Fact]
    public void TheTutorialCarDrivesOnlyForwardWithoutSteering()
    {
        GameObject car = Course("TeachPlay");
        Hold(new Vector3(4, 0, 6));
        Play("wait 1", "release", "wait 0.5");
        Vector3 at = car.transform.position;
        Assert.True(at.z > 3);
        Assert.Equal(0, at.x, 3);
        Assert.Equal(0, car.transform.eulerAngles.y, 3);
        // The 0.5 drop aims near ground height four units behind; the tutorial car ignores it and
        // does not move.
        Hold(at + new Vector3(0, -0.5f, -4));
        Play("wait 0.5");
        Assert.Equal(at, car.transform.position);
    }

    [Fact]
    public void TwoGroundHitsInOneStepMoveTheCarOnce()
    {
        float Drive(bool twoGrounds)
        {
            // The pointer goes back to the corner before each run, so both runs start from the
            // same input state.
            Host.Move(0, 0);
            GameObject car = Course("MainPlay1");
            // A second Ground-tagged box under the course gives the pointer ray two ground hits in
            // the same step.
            if (twoGrounds) Scenes.Box("Ground2", new Vector3(0, -0.6f, 100), new Vector3(40, 1, 240), "Ground");
            Hold(new Vector3(0, 0, 8));
            Play("wait 1", "release");
            return car.transform.position.z;
        }
        // Equal distances to three decimals show that the second hit adds no extra drive.
        Assert.Equal(Drive(false), Drive(true), 3);
    }

    // Help lifts the car upright over a second; it comes back down onto the ground and picks up the tool it drives into.
    [Fact]
    public void HelpSetsThePlayerCarUprightAndLiftsItOverASecond()
    {
        GameObject car = Course("MainPlay1");
        // A 120-degree roll about z leaves the car tipped well past its side.
        car.transform.rotation = Quaternion.Euler(0, 0, 120);
        Play("click ButtonHelp", "wait 0.5");
        Assert.Equal(Vector3.zero, car.transform.eulerAngles);
        Play("wait 0.6");
        Assert.True(car.transform.position.y > 2);
        Play("wait 2");
        Assert.Equal(OnGround, car.transform.position.y, 3);
        Transform tool = Find("Tool" + Slots[0]).transform;
        // Three units short of the tool along z, at resting height, so holding past the tool
        // drives the car through it.
        car.transform.position = new Vector3(0, OnGround, tool.position.z - 3);
        Play("wait 1");
        Hold(tool.position + new Vector3(0, -0.5f, 4));
        Play("wait 0.6");
        // bl_Playing is set once a pickup animation starts, which shows the tool was taken.
        Assert.True(Host.Get<bool>(Control, "bl_Playing"));
    }

    [Fact]
    public void NoHelpInsideANoSeeWallZone()
    {
        GameObject car = Course("MainPlay1");
        // The car is placed inside the zone before help is pressed, and its height stays at
        // OnGround.
        car.transform.position = Find("NoSeeWall").transform.position;
        Play("wait 0.1", "click ButtonHelp", "wait 1");
        Assert.Equal(OnGround, car.transform.position.y, 3);
    }

    [Fact]
    public void TheLevelStartsWithCardsFlyingToSlotsThatShowTheirHintsAndPulse()
    {
        Course("MainPlay1");
        Play("wait 0.1");
        // GetComponents returns the sources in their order on the object, so index 3 picks one
        // particular sound.
        Assert.True(Control.GetComponents<AudioSource>()[3].isPlaying);
        Play("wait 0.9");
        // Find returns null once an object is gone, and a destroyed or missing Unity object tests
        // false, so this checks that UIGo still exists.
        Assert.True(Find("UIGo") && Script<RectTransform>("UIGoTarget2").anchoredPosition.y > 300);
        bool pulsed = false;
        // Over 100 steps the width only needs to leave 80 once; the next assert checks that it
        // ends back at 80.
        for (int i = 0; i < 100; i++, Host.Step()) pulsed |= Script<RectTransform>("UITarget2").sizeDelta.x != 80;
        Assert.True(pulsed);
        Assert.Equal(new Vector2(80, 80), Script<RectTransform>("UITarget2").sizeDelta);
        // Started again, the slot pulses its configured number of times again.
        Script<UIScaleNoLoop>("UITarget2").StartScale();
        pulsed = false;
        for (int i = 0; i < 100; i++, Host.Step()) pulsed |= Script<RectTransform>("UITarget2").sizeDelta.x != 80;
        Assert.True(pulsed);
        Assert.Null(Find("UIGo"));
        Assert.Null(Find("UIGoTarget0"));
        // Before anything is collected, each slot shows the ToFind picture of its drawn tool.
        for (int i = 0; i < 3; i++) Assert.Same(Sprite("ToFind", Slots[i]), Script<Image>("UITarget" + i).sprite);
    }

    [Fact]
    public void ACollectedToolFliesToItsSlotWhichShowsItsCartoonAndSwings()
    {
        GameObject car = Course("MainPlay1");
        Play("wait 3");
        Visit(car, "Tool" + Slots[1]);
        // The big cartoon appears on the same step as the contact, before any wait.
        Assert.Same(Sprite("CartoonBig", Slots[1]), Script<Image>("UIGetTools").sprite);
        Play("wait 1");
        Assert.True(Script<RectTransform>("UIGetTools").anchoredPosition.y > 200);
        Play("wait 3.1");
        Assert.Same(Sprite("CartoonSmall", Slots[1]), Script<Image>("UITarget1").sprite);
        Assert.True(Script<UIRotate>("UITarget1").bl_RotateZ);
        // When the animation ends, the flying image returns to y = -200.
        Assert.Equal(-200, Script<RectTransform>("UIGetTools").anchoredPosition.y);
    }

    [Fact]
    public void AToolPlacedAgainOrDuringAnotherAnimationDoesNothing()
    {
        GameObject car = Course("MainPlay1");
        Play("wait 3");
        Visit(car, "Tool" + Slots[0]);
        Play("wait 4.1");
        // A second visit to a filled slot leaves bl_Playing false, so no new animation starts.
        Visit(car, "Tool" + Slots[0]);
        Assert.False(Host.Get<bool>(Control, "bl_Playing"));
        Visit(car, "Tool" + Slots[1]);
        // Tool for slot 1 starts an animation and the visit to slot 2 falls during it, which gives
        // { true, true, false }.
        Visit(car, "Tool" + Slots[2]);
        Play("wait 4.1");
        Assert.Equal(new[] { true, true, false }, Host.Get<bool[]>(Control, "bl_Played"));
    }

    [Fact]
    public void FillingEverySlotShowsTheGameOverPanelWhoseButtonsLoadAfterTheSound()
    {
        // The course is reloaded for each button, so both checks begin with empty slots.
        foreach (var (button, scene) in new[] { ("ButtonToPic", "Load3SelectPic"), ("ButtonToGround", "Load4SelectGround") })
        {
            GameObject car = Course("MainPlay1");
            Assert.Null(Find("PlaneGameOver"));
            CollectAll(car);
            Assert.True(Find("PlaneGameOver") && Find("ImageOK"));
            Assert.True(Control.GetComponents<AudioSource>()[2].isPlaying);
            // The key joins the two numbers as text: start 2 and select 5 give "Tools25".
            Assert.Equal(1, PlayerPrefs.GetInt("Tools" + Host.Get<int>(Control, "it_RandomStart") + Host.Get<int>(Control, "it_RandomSelect")));
            Play("click " + button);
            // The scene has not changed yet on the click step; the 0.3-second wait lets the sound
            // play before the load.
            Assert.Equal("MainPlay1", Host.SceneName);
            Play("wait 0.3");
            Assert.Equal(scene, Host.SceneName);
        }
    }

    [Fact]
    public void TheTutorialEndsThroughLoadingInTheChosenCourse()
    {
        // Ground choice 2 is what sends the finished tutorial on to MainPlay2.
        PlayerPrefs.SetInt("TeachSelectGround", 2);
        CollectAll(Course("TeachPlay"));
        Assert.Equal(1, PlayerPrefs.GetInt("TeachOver"));
        Play("wait 0.5");
        // The log line shows the load passed through the Loading scene before arriving at
        // MainPlay2.
        Assert.True(Logged("scene loaded Loading"));
        Assert.Equal("MainPlay2", Host.SceneName);
    }

    [Fact]
    public void PointMoveCarsTurnTowardTheHeldPointAndBrakeWithMarksAfterRelease()
    {
        GameObject car = Course("MainPlay1", 2);
        Hold(new Vector3(-4, 0, 6));
        Play("wait 0.5");
        Assert.True(car.transform.position.z > 2);
        // A point ahead and to the left gives a yaw between 270 and 359, which is a left turn from
        // +z.
        Assert.InRange(car.transform.eulerAngles.y, 270, 359);
        car = Course("MainPlay1", 1);
        Hold(new Vector3(0, 0, 8));
        Play("wait 1", "release", "wait 0.1");
        Assert.NotEqual(Vector3.zero, Find("WheelMesh0").transform.localEulerAngles);
        Assert.True(Count("BrakeMark(Clone)") > 0 && car.GetComponent<AudioSource>().isPlaying);
        Play("wait 1");
        float z = car.transform.position.z;
        Play("wait 0.5");
        // After the brake, z no longer changes across half a second.
        Assert.Equal(z, car.transform.position.z);
    }

    [Fact]
    public void ClickCarControlSteersTowardTheClickPushesBrakesBacksOffAndQuits()
    {
        GameObject car = Course("MainPlay2");
        Rigidbody body = car.GetComponent<Rigidbody>();
        Transform wheel = Find("Wheel0").transform;
        Hold(new Vector3(4, 0, 8));
        Play("wait 0.3");
        // The target is about 28 degrees to the right, inside the 45-degree lock.
        Assert.InRange(wheel.localEulerAngles.y, 25, 35);
        // While the target is held, drag is 0; release sets it to 1 so the car slows.
        Assert.True(body.velocity.z > 3 && body.drag == 0);
        Play("release", "wait 0.2");
        Assert.Equal(1, body.drag);
        Assert.True(Count("BrakeMark(Clone)") > 0);
        // Two presses of the back button together push the car past -15 along z.
        Play("click ButtonBackForce", "click ButtonBackForce");
        Assert.True(body.velocity.z < -15);
        // Held input brings the car out of a fast reverse: the air drag works against the motion.
        Hold(car.transform.position + new Vector3(0, 0, 8));
        Play("wait 1");
        Assert.True(body.velocity.z > 0);
        Assert.Equal(0, wheel.localEulerAngles.y);
        // A target that jumps to the side turns the centred wheels no further than the lock.
        Hold(car.transform.position + new Vector3(6, 0, -1));
        Play("wait 0.04");
        Assert.Equal(45, wheel.localEulerAngles.y, 1);
        Play("key Escape");
        Assert.True(Host.Quitted);
    }

    [Fact]
    public void CamerasFollowTheCar()
    {
        GameObject car = Course("MainPlay1");
        var follow = Script<CameraNoRotateFollow>("Main Camera");
        Play("click ButtonCameraLeft", "wait 1");
        Assert.Equal(30, follow.GetTargetRotate());
        Vector3 offset = Camera.main.transform.position - car.transform.position;
        // -3 and -5.2 are a 6-unit backward offset turned 30 degrees: 6 × sin 30° = 3 and 6 × cos
        // 30° ≈ 5.2.
        Assert.Equal(-3, offset.x, 1);
        Assert.Equal(10, offset.y, 1);
        Assert.Equal(-5.2f, offset.z, 1);
        // From 30, two right clicks reach -30, so each click moves the target angle by 30 degrees.
        Play("click ButtonCameraRight", "click ButtonCameraRight");
        Assert.Equal(-30, follow.GetTargetRotate());
        Hold(new Vector3(0, 0, 8));
        Play("wait 1");
        // While the car drives, the camera's target point sits more than a unit ahead of it.
        Assert.True(follow.GetCameraTarget().z > car.transform.position.z + 1);

        car = Course("MainPlay2");
        Hold(new Vector3(4, 0, 10));
        Play("wait 0.02");
        // The Vector2 holds the world x and z of the clicked ground point, so its y is z = 10.
        Vector2 click = Script<CameraClickScreen>("Main Camera").ClickScreenToWorldPosXZ;
        Assert.Equal(4, click.x, 2);
        Assert.Equal(10, click.y, 2);
        Play("release");
        car.transform.position = new Vector3(5, 0.5f, 5);
        car.transform.rotation = Quaternion.Euler(0, 30, 0);
        Play("wait 5");
        Transform rig = Find("Camera Rig").transform, side = Find("Side Camera").transform;
        Assert.True(Vector3.Distance(rig.position, car.transform.position) < 0.1f);
        // After 5 seconds the rig's yaw has closed in on the car's 30 degrees from below, with 0.1
        // of slack for rounding.
        Assert.InRange(rig.eulerAngles.y, 15, 30.1f);
        Assert.Equal(car.transform.position.x + 8, side.position.x, 1);
        Assert.Equal(car.transform.position.z, side.position.z, 1);
    }

    [Fact]
    public void AutoCameraStopsFollowingAFastSpinAndCanFollowTheVelocity()
    {
        float RigYaw(float spin, bool followVelocity)
        {
            GameObject car = Course("MainPlay2");
            Host.Set(Script<AutoCamera>("Camera Rig"), "bl_FollowVelocity", followVelocity);
            for (int i = 0; i < 100; i++)
            {
                // spin is in degrees per second over 0.02-second steps: 30 turns the car 60
                // degrees in 100 steps, and 120 turns it 240.
                car.transform.Rotate(0, spin * 0.02f, 0);
                // The velocity points along +x, a yaw of 90, on every step, which is what the
                // velocity-following rig turns toward.
                car.GetComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
                Host.Step();
            }
            // DeltaAngle maps the yaw into -180..180, so a rig that stayed near zero reads close
            // to 0 instead of near 360.
            return Mathf.DeltaAngle(0, Find("Camera Rig").transform.eulerAngles.y);
        }
        Assert.InRange(RigYaw(30, false), 10, 60);
        Assert.InRange(RigYaw(120, false), -3, 3);
        Assert.InRange(RigYaw(0, true), 10, 90);
    }

    [Fact]
    public void CarCrackContactPlaysTheAnimationsWhoseEventsDoWhatTheySay()
    {
        GameObject car = Course("MainPlay1");
        Visit(car, "Tool2");
        Animator animator = Script<Animator>("Tool2");
        Assert.True(animator.GetBool("Play") && Find("Tool2Sub") && Script<AudioSource>("Tool2").isPlaying);
        Assert.InRange(animator.GetInteger("PlayNum"), 1, 3);
        Play("send Tool2 PlayEnd");
        Assert.False(animator.GetBool("Play") || Find("Tool2Sub"));
        Assert.Equal(0, animator.GetInteger("PlayNum"));

        // Reads whether Mesh0 and Mesh1 under the named tool are shown, in that order.
        bool[] Seen(string tool) => new[] { 0, 1 }.Select(i => Script<SkinnedMeshRenderer>(tool + "Mesh" + i).enabled).ToArray();
        Play("send Tool3 NullMeshes");
        Visit(car, "Tool3");
        Assert.Equal(new[] { true, true }, Seen("Tool3"));
        Play("send Tool3 SetMesh 1", "send Tool3 See 1");
        Assert.Equal(new[] { false, true }, Seen("Tool3"));
        Play("send Tool3 SetMesh 0", "send Tool3 Null 0");
        Assert.Equal(new[] { false, true }, Seen("Tool3"));
        Play("send Tool3 PlayEndSeeMeshes");
        Assert.Equal(new[] { true, true }, Seen("Tool3"));
        Play("send Tool3 PlayEnd");
        Assert.Equal(new[] { false, false }, Seen("Tool3"));
        Play("send Tool4 PlayEffect");
        Assert.Equal(1, Count("Effect(Clone)"));

        Play("send NewAniChange NewAni 0", "wait 0.02", "send AniCall(Clone) CallPlay", "send AniCall(Clone) CallNull");
        Assert.True(Script<Animator>("AniCall(Clone)").GetBool("Play") && !Script<SkinnedMeshRenderer>("AniCallMesh0").enabled);
        // While the AniCall animation plays, the car's user control is turned off; AniOver removes
        // the object and turns control back on.
        Assert.False(car.GetComponent<CarUserTransform>().enabled);
        Play("send AniCall(Clone) AniOver", "wait 0.02");
        Assert.Null(Find("AniCall(Clone)"));
        Assert.True(car.GetComponent<CarUserTransform>().enabled);
        Play("send NewAniChange NewAni 1", "wait 0.6");
        // The AniBlink mesh is hidden at 0.6 seconds, shown again by 1.1, and the object is gone
        // by 3.1.
        Assert.False(Script<SkinnedMeshRenderer>("AniBlinkMesh0").enabled);
        Play("wait 0.5");
        Assert.True(Script<SkinnedMeshRenderer>("AniBlinkMesh0").enabled);
        Play("wait 2");
        Assert.Null(Find("AniBlink(Clone)"));
    }

    [Fact]
    public void CallNewAniSpawnsTheSurpriseAboveThePlayerAndFiresAgainAfterTenSeconds()
    {
        GameObject car = Course("MainPlay1");
        Visit(car, "CallNewAni");
        Transform surprise = Find("AniBlink(Clone)").transform;
        // The surprise appears four units above the trigger and faces a yaw of 270.
        Assert.Equal(Find("CallNewAni").transform.position + new Vector3(0, 4, 0), surprise.position);
        Assert.Equal(270, surprise.eulerAngles.y, 2);
        Visit(car, "CallNewAni");
        // A second visit inside the ten seconds adds no second surprise; once the first is gone
        // after ten seconds, a visit spawns one again.
        Assert.Equal(1, Count("AniBlink(Clone)"));
        Play("wait 10");
        Assert.Equal(0, Count("AniBlink(Clone)"));
        Visit(car, "CallNewAni");
        Assert.Equal(1, Count("AniBlink(Clone)"));
    }

    [Fact]
    public void TheMascotLooksAroundCheersJumpsAndReturnsToIdle()
    {
        GameObject car = Course("MainPlay1");
        Animator mascot = Script<Animator>("Mascot");
        // After 15.1 seconds without any trigger, the mascot switches to animation 1.
        Play("wait 15.1");
        Assert.Equal(1, mascot.GetInteger("AniNum"));
        Visit(car, "MascotTrigger");
        Assert.Equal(2, mascot.GetInteger("AniNum"));
        Play("send ZhenZhen PlayEnd");
        Assert.Equal(0, mascot.GetInteger("AniNum"));
        Click("BallMaker");
        // A ball placed on ZhenZhen for one step is enough to set animation 3.
        Find("Ball(Clone)").transform.position = Find("ZhenZhen").transform.position;
        Host.Step();
        Assert.Equal(3, mascot.GetInteger("AniNum"));
    }

    [Fact]
    public void CarPartsHonkPushUpSmokeFadeMarksAndTellGroundContact()
    {
        GameObject car = Course("MainPlay1");
        Rigidbody body = car.GetComponent<Rigidbody>();
        Assert.Equal(new Vector3(0, 0.2f, -0.2f), body.centerOfMass);
        Host.Set(car.GetComponent<CarDiDi>(), "it_RandomToDiDi", 1);
        Click("BallMaker");
        Find("Ball(Clone)").transform.position = car.transform.position;
        Host.Step();
        Assert.True(car.GetComponent<AudioSource>().isPlaying);
        // Turning the car upside down gives a push upward on the next step.
        car.transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.Step();
        Assert.True(body.velocity.y > 0);
        Play("wait 3");
        Assert.Equal(1, Count("Smoke(Clone)"));
        Find("SkidMarks").transform.parent = null;
        Play("wait 1.1");
        Assert.Null(Find("SkidMark0"));

        car = Course("MainPlay1", 1);
        Assert.True(Script<WheelColliderControl>("Wheel0").TouchGround);
        Hold(new Vector3(0, 0, 8));
        Play("wait 1", "release", "wait 0.1");
        Renderer mark = Find("BrakeMark(Clone)").GetComponent<Renderer>();
        float alpha = mark.material.color.a;
        Play("wait 0.5");
        Assert.True(mark.material.color.a < alpha);
        Play("wait 5");
        // The mark's object has been destroyed after it faded, and a destroyed Unity object tests
        // false.
        Assert.False(mark);
    }

    [Fact]
    public void ClickNewSpawnsBallsThatMoveRigidbodyPushesTowardTheCursor()
    {
        Course("MainPlay1");
        Hold(Find("BallMaker").transform.position);
        Play("wait 0.02");
        // One ball appears on the press step; holding 0.1 seconds more brings the total to six.
        Assert.Equal(1, Count("Ball(Clone)"));
        Play("wait 0.1", "release");
        Assert.Equal(6, Count("Ball(Clone)"));
        Hold(Find("Ball(Clone)").transform.position);
        Play("wait 0.02");
        Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(8, 0.5f, 5));
        Host.Move(s.x, s.y);
        Play("wait 0.5");
        // Dragging a ball toward x = 8 pushes at least one ball past x = 6 within half a second.
        Assert.True(Host.Objects.Where(o => o.name == "Ball(Clone)").Max(o => o.transform.position.x) > 6);
    }

    [Fact]
    public void ClickNewLimitSpawnsAtItsRate()
    {
        Course("MainPlay1");
        Hold(Find("BallMakerLimit").transform.position);
        Play("wait 2", "release");
        // Two seconds of holding gives three or four balls, whatever the press time.
        Assert.InRange(Count("Ball(Clone)"), 3, 4);
    }

    [Fact]
    public void ADraggedRotatedBoxStaysUnderTheCursor()
    {
        Course("MainPlay1");
        // The follow camera is turned off so the screen projection checked below is not shifted by
        // camera motion.
        Script<CameraNoRotateFollow>("Main Camera").enabled = false;
        Transform box = Find("Box").transform;
        Hold(box.position);
        Play("wait 0.02");
        Host.Move(700, 500);
        Play("wait 0.1");
        Vector3 s = Camera.main.WorldToScreenPoint(box.position);
        Assert.Equal(700, s.x, 1);
        Assert.Equal(500, s.y, 1);
    }

    [Fact]
    public void PointHelpersMeasureTheHeldGroundPointFromAnObject()
    {
        Transform car = Course("MainPlay1").transform;
        Camera camera = Camera.main;
        Assert.False(Point.PointHit(camera, "Ground"));
        // 3 and 5.196 make a point six units out at 30 degrees right of the car's forward, since
        // tan 30° ≈ 3 / 5.196.
        Hold(new Vector3(3, 0, 5.196f));
        Assert.True(Point.PointHit(camera, "Ground"));
        Assert.Equal(30, Point.RayAngleRelative(camera, "Ground", car), 1);
        Assert.Equal(0.5f, Point.RayTurnFactorRelative(camera, "Ground", car), 2);
        // Point (1, 1) lies to the right of the line from the origin toward (0, 1), which gives 1.
        Assert.Equal(1, Point.PointLOrR(Vector2.zero, new Vector2(0, 1), new Vector2(1, 1)));
        Hold(new Vector3(-3, 0, 5.196f));
        // The mirrored point gives the opposite sign, and the out target's x comes out as -0.5 as
        // well.
        Assert.Equal(-0.5f, Point.RayTurnFactorRelative(camera, "Ground", car, out Vector2 target), 2);
        Assert.Equal(-0.5f, target.x, 2);
    }
}
