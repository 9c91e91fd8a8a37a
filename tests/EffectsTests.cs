/*
 * Drives the shot and hit effects, the scene helper scripts and the touch controls frame by frame,
 * each test starting from the state Fresh restores. Throw loads the game scene behind the
 * registration and steps frames until Global.action reaches 100; Disc then finds the flying disc
 * by its Taube component, and Aim turns the MouseLook angles onto a world point and fires.
 * ScreenOf projects a world position to pixels so that Touches and Tap can put fingers on an
 * object. Empty gives tests that build their own objects a scene to build them in. Results are
 * read back as objects counted by name, clips an AudioSource played, and the game's static fields.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 17-19: shot and hit effects, scene helpers, the mobile build's touch controls.
public class EffectsTests : Fresh
{
	/// <summary>
	/// Every live object with exactly this name; instantiated prefabs carry the "(Clone)" suffix,
	/// so the tests pass names such as "Smoke(Clone)". ToArray takes a snapshot, so later frames do
	/// not change an array already returned.
	/// </summary>
	static GameObject[] All(string name) { return Engine.Objects.Where(g => g.name == name).ToArray(); }

	/// <summary>
	/// The first object with a Taube component, or null while none exists; the tests treat that
	/// object as the thrown disc.
	/// </summary>
	static GameObject Disc() { return Engine.Objects.FirstOrDefault(g => g.GetComponent<Taube>() != null); }

	// the game behind the gate, run until the thrown disc flies
	static void Throw(bool mobile)
	{
		BehindTheGate();
		// Set before Engine.Load(3), so the value is already in place when the scene's objects are
		// made.
		MenuGameVars.isMobile = mobile;
		Engine.Load(3);
		while (Global.action != 100) Engine.Frame();
		// One frame past the switch to 100, just as the shattering test waits one more frame after
		// a disc appears before reading it.
		Engine.Frame();
	}

	// the mouse turns the view onto the point
	static void Aim(Vector3 p)
	{
		MouseLook ml = GameObject.Find("Player").GetComponent<MouseLook>();
		Vector3 d = p - Camera.main.transform.position;
		// Yaw from the horizontal direction: atan2(x, z) measures from +z toward +x, so d = (1, 0,
		// 1) gives 45.
		ml.rotationX = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
		// Pitch against the horizontal distance, so d = (0, 1, 1) also gives 45.
		ml.rotationY = Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
		ml.smoothY = 0f;
		// This frame applies the new angles to the view before Fire1 is pressed, and the 0.2 s run
		// afterwards lets the shot and its effects happen.
		Engine.Frame();
		Do("press Fire1");
		Engine.Run(0.2f);
	}

	static Vector2 ScreenOf(GameObject g)
	{
		Camera c = Camera.main;
		Vector3 p = g.transform.position;
		// The homogeneous world point (w = 1) goes through the view matrix and then the
		// projection, which gives clip space.
		Vector4 v = c.projectionMatrix * c.worldToCameraMatrix * new Vector4(p.x, p.y, p.z, 1f);
		// Dividing by w gives coordinates in -1..1, which are mapped to pixels with the origin at
		// the bottom left, so an x of 0 lands at Screen.width / 2.
		return new Vector2((v.x / v.w + 1f) / 2f * Screen.width, (v.y / v.w + 1f) / 2f * Screen.height);
	}

	static void Touches(TouchPhase phase, params Vector2[] at)
	{
		// Each finger's id is its position in the arguments, and a call with no points leaves no
		// touches at all.
		Input.SetTouches(at.Select((a, i) => new Touch(a, phase, i)).ToArray());
		Engine.Frame();
	}

	// a finger taps the object: down, up, gone
	static void Tap(GameObject g)
	{
		// Began and then Ended at the same spot make one press and release, one frame each. The
		// last call, with no points, clears every touch, so a later touch starts fresh.
		Touches(TouchPhase.Began, ScreenOf(g));
		Touches(TouchPhase.Ended, ScreenOf(g));
		Touches(TouchPhase.Began);
	}

	// a scene of the test's own
	static void Empty()
	{
		Engine.AddScene("Empty", null);
		Engine.Load(6);
	}

	/// <summary>
	/// Takes the first TextMesh under the button, and throws if the button has none.
	/// </summary>
	static string Label(GameObject button) { return button.GetComponentsInChildren<TextMesh>()[0].text; }

	[Fact]
	public void Job17_ShotsBurstThePoleAndShatterTheDisc()
	{
		Throw(false);
		GameObject pole = GameObject.Find("Pole");
		// Aiming at the pole bursts it into 8 pieces, with one smoke cloud and its hit clip.
		Aim(pole.transform.position);
		Assert.Equal(8, All("ObstacleDebris(Clone)").Length);
		Assert.Single(All("Smoke(Clone)"));
		Assert.Equal(new[] { "obstacle_hit" }, pole.GetComponent<AudioSource>().Played.Select(c => c.name));

		GameObject disc = Disc();
		// Leads the disc by 0.1 s of its velocity, so the shot meets it where it is about to be.
		Aim(disc.transform.position + disc.GetComponent<Rigidbody>().velocity * 0.1f);
		Assert.True(disc.GetComponent<Taube>().isHit);
		Assert.Equal(1, Global.DovesHitThisRound);
		Assert.Equal(2, All("Smoke(Clone)").Length);
		GameObject[] debris = All("DiscDebris(Clone)");
		Assert.Equal(8, debris.Length);
		Assert.All(debris, d => Assert.Equal("disc_first", d.GetComponent<Renderer>().material.name));
		// After 1 s the hit disc is destroyed, while all 8 pieces of its debris remain.
		Engine.Run(1f);
		Assert.True(disc == null);
		Assert.Equal(8, All("DiscDebris(Clone)").Length);
	}

	[Fact]
	public void DiscShattersOnceAboveItsHeightOnlyAndDebrisSoundsOnceUntilItsDepth()
	{
		Throw(false);
		Taube low = Disc().GetComponent<Taube>();
		low.hitUnitlMeter = 100f;	// the disc flies below it
		// Marked hit while it flies lower than hitUnitlMeter, the disc is removed at once, with no
		// debris and no hit counted.
		low.isHit = true;
		Engine.Frame();
		Assert.True(low == null);
		Assert.Empty(All("DiscDebris(Clone)"));
		Assert.Equal(0, Global.DovesHitThisRound);

		while (Disc() == null) Engine.Frame();
		Engine.Frame();
		Taube disc = Disc().GetComponent<Taube>();
		disc.isHit = true;
		Engine.Frame();
		// The disc is marked hit again after it has already shattered, and the pole is hit
		// alongside. The counts below show that the disc breaks once and scores once, and that the
		// pole plays its clip once.
		disc.isHit = true;
		GameObject.Find("Pole").GetComponent<ObstacleHit>().isHit = true;
		Engine.Run(0.5f);
		Assert.Equal(8, All("DiscDebris(Clone)").Length);
		Assert.Equal(8, All("ObstacleDebris(Clone)").Length);
		Assert.Single(GameObject.Find("Pole").GetComponent<AudioSource>().Played);
		Assert.Equal(1, Global.DovesHitThisRound);
		// 250 frames, which at the 50 frames a second the FPS label reports comes to about 5 s of
		// falling.
		for (int i = 0; i < 250; i++)
		{
			Engine.Frame();
			foreach (GameObject d in All("DiscDebris(Clone)").Concat(All("ObstacleDebris(Clone)")))
			{
				float y = d.transform.position.y;
				// A piece plays its clip exactly once, from the frame it reaches y <= 0, and never
				// while it is above that.
				Assert.Equal(y <= 0f ? 1 : 0, d.GetComponent<AudioSource>().Played.Count);
				// Pieces are removed before they sink past -20.5 (disc) or -4.5 (obstacle).
				Assert.True(y >= (d.name == "DiscDebris(Clone)" ? -20.5f : -4.5f), d.name + " at " + y);
			}
		}
		Assert.Empty(All("DiscDebris(Clone)"));
		Assert.Empty(All("ObstacleDebris(Clone)"));
	}

	[Fact]
	public void PelletsSpreadToTheirLimitAndGoAfterTwoSeconds()
	{
		Empty();
		GameObject[] shots = new GameObject[3];
		GameObject[] bodies = new GameObject[3];
		GameObject[] followers = new GameObject[3];
		// Three pellets of three kinds. Each is a parent holding a gravity-free Body and a second
		// child, which the mesh kind and the trail kind make follow the Body.
		for (int i = 0; i < 3; i++)
		{
			shots[i] = new GameObject("Shot" + i);
			bodies[i] = new GameObject("Body");
			bodies[i].transform.parent = shots[i].transform;
			bodies[i].AddComponent<Rigidbody>().useGravity = false;
			followers[i] = new GameObject("Mesh");
			followers[i].transform.parent = shots[i].transform;
			// Turned, so the shot's up axis is no longer world up, which makes the direction check
			// below meaningful.
			shots[i].transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		}
		Schrot s = shots[0].AddComponent<Schrot>();
		s.SchrotCollider = bodies[0];
		s.expandMax = 1f;
		SchrotWithMesh m = shots[1].AddComponent<SchrotWithMesh>();
		m.SchrotCollider = bodies[1];
		m.SchrotMesh = followers[1];
		m.expandMax = 1f;
		m.expandMeshMax = 0.5f;
		SchrotWithTrail t = shots[2].AddComponent<SchrotWithTrail>();
		t.SchrotCollider = bodies[2];
		t.SchrotTrail = followers[2];
		t.expandMax = 1f;
		GameObject colour = new GameObject("Colour");
		// The colour object needs its own renderer material, which SchrotColor moves from
		// ColorStart toward the blue ColorEnd.
		colour.AddComponent<MeshRenderer>().material = new Material();
		SchrotColor sc = colour.AddComponent<SchrotColor>();
		sc.ColorStart = new Material();
		sc.ColorEnd = new Material();
		sc.ColorEnd.color = new Color(0f, 0f, 1f, 1f);

		Engine.Run(0.3f);	// 0.28 s after Start
		// Partway through: red and green have fallen to 0.44 while blue stays at 1.
		Assert.True(new Color(0.44f, 0.44f, 1f, 1f) == colour.GetComponent<Renderer>().material.color);
		Assert.True(new Vector3(0.536f, 5f, 0.536f) == bodies[0].transform.localScale);	// 0.2 + 0.28 * 1.2
		// By 0.78 s the colour has reached ColorEnd and every Body has grown to its limit.
		Engine.Run(0.5f);
		Assert.True(sc.ColorEnd.color == colour.GetComponent<Renderer>().material.color);
		for (int i = 0; i < 3; i++)
		{
			// x and z stop at expandMax = 1, while y stays at 5.
			Assert.True(new Vector3(1f, 5f, 1f) == bodies[i].transform.localScale);
			Assert.True(Vector3.Angle(bodies[i].transform.position, shots[i].transform.up) < 0.1f);	// pushed along the up axis
		}
		Assert.True(bodies[1].transform.position == followers[1].transform.position);
		// The mesh follower's scale stops at expandMeshMax = 0.5.
		Assert.True(new Vector3(0.5f, 0.5f, 0.5f) == followers[1].transform.localScale);
		Assert.True(bodies[2].transform.position == followers[2].transform.position);
		Engine.Run(1.2f);	// 1.98 s
		Assert.All(shots, g => Assert.True(g != null));
		// The shots are still present at 1.98 s after Start and gone 0.04 s later, so they remove
		// themselves at 2 s.
		Engine.Run(0.04f);
		Assert.All(shots, g => Assert.True(g == null));
	}

	[Fact]
	public void Job18_SceneHelpers()
	{
		BehindTheGate();
		Engine.Load(3);
		Engine.Run(0.3f);
		// After 0.3 s the scene's frame-rate label shows 50.
		Assert.Contains(GUI.Controls, c => c.Kind == "Label" && c.text == "FPS: 50");

		GameObject target = new GameObject("Target");
		target.transform.position = new Vector3(3f, 4f, 5f);
		// Turned 90 degrees about y, so the target's forward is +x, which faceForward makes the
		// follower copy.
		target.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		GameObject follow = new GameObject("Follow");
		FollowTransform f = follow.AddComponent<FollowTransform>();
		f.targetTransform = target.transform;
		f.faceForward = true;
		GameObject snow = new GameObject("Snow");
		// Snow is given the target as PlayerPos and is expected to sit on it.
		snow.AddComponent<Snow>().PlayerPos = target.transform;
		GameObject pendel = new GameObject("Pendel");
		// Pendel swings by itself: after 0.5 s the z component of its local rotation is about
		// sin(0.5) / 6 = 0.0799.
		pendel.AddComponent<Pendel>();
		GameObject dummy = new GameObject("Dummy");
		// TouchDummy lists each touch on the GUI. DestroyMe and _readme are only added here, with
		// no assertion on them.
		dummy.AddComponent<TouchDummy>();
		dummy.AddComponent<DestroyMe>();
		dummy.AddComponent<_readme>();
		// Two fingers, the second with id 1, shown as TouchPos[0] and TouchPos[1].
		Input.SetTouches(new Touch(new Vector2(10f, 20f), TouchPhase.Began), new Touch(new Vector2(30f, 40f), TouchPhase.Began, 1));
		Engine.Run(0.5f);
		Assert.True(target.transform.position == follow.transform.position);
		Assert.True(new Vector3(1f, 0f, 0f) == follow.transform.forward);
		Assert.True(target.transform.position == snow.transform.position);
		Assert.Equal(Mathf.Sin(0.5f) / 6f, pendel.transform.localRotation.z, 3);
		Assert.Contains(GUI.Controls, c => c.text == "TouchPos[0]: 10 / 20");
		Assert.Contains(GUI.Controls, c => c.text == "TouchPos[1]: 30 / 40");
		// With only one finger left, the second line is gone after one frame.
		Input.SetTouches(new Touch(new Vector2(10f, 20f), TouchPhase.Began));
		Engine.Frame();
		Assert.DoesNotContain(GUI.Controls, c => c.text.StartsWith("TouchPos[1]"));
	}

	[Fact]
	public void SmoothLookAtDampsUpToEndDampingThenLooksStraightAndFadesOut()
	{
		BehindTheGate();
		Engine.Load(3);
		GameObject p = GameObject.Find("Player");
		// The player's own movers are switched off, so only SmoothLookAtOwn turns the view.
		p.GetComponent<Player>().enabled = false;
		p.GetComponent<MouseLook>().enabled = false;
		p.GetComponent<GotoTransform>().enabled = false;
		SmoothLookAtOwn look = p.GetComponent<SmoothLookAtOwn>();
		Transform target = GameObject.Find("Pole").transform;
		look.target = target;
		look.enabled = true;
		// The angle in degrees between where the player looks and where the target is.
		System.Func<float> off = () => Vector3.Angle(p.transform.forward, target.position - p.transform.position);
		Engine.Frame();
		float start = off();
		Engine.Frame();
		// One frame later the angle has shrunk by at least 1 degree, yet it is still at least 1.
		Assert.InRange(off(), 1f, start - 1f);	// turning, not yet there
		Engine.Run(0.04f);
		Assert.True(look.smooth);
		Engine.Run(0.04f);	// damping 20 reached
		Assert.False(look.smooth);
		Assert.Equal(0f, off(), 2);

		// ResetDamping makes the look smooth again, and the target moves to another object.
		look.ResetDamping();
		Assert.True(look.smooth);
		target = GameObject.Find("LowHouse").transform;
		look.target = target;
		Engine.Run(0.06f);
		look.fadeOut = true;
		Engine.Run(2f);
		// After 2 s of fading out the look is still smooth; the angle left is kept to compare
		// after 0.5 s more.
		float left = off();
		Assert.True(look.smooth);
		Engine.Run(0.5f);
		Assert.Equal(left, off(), 3);	// damping faded to startDamping: it no longer turns
	}

	[Fact]
	public void ObliqueNearPutsTheNearPlaneOnThePlaneObject()
	{
		Empty();
		GameObject cam = new GameObject("Cam");
		Camera c = cam.AddComponent<Camera>();
		// The camera sits above the plane object's height of 1 and is pitched down 25 degrees.
		cam.transform.position = new Vector3(1f, 5f, -3f);
		cam.transform.rotation = Quaternion.Euler(25f, 30f, 0f);
		GameObject plane = new GameObject("Plane");
		plane.transform.position = new Vector3(0f, 1f, 0f);
		cam.AddComponent<ObliqueNear>().plane = plane.transform;
		Engine.Run(0.1f);
		// Normalized device depth of a point at (5, y, 10). In the -1..1 depth range, -1 is the
		// near plane.
		System.Func<float, float> depth = y =>
		{
			Vector4 v = c.projectionMatrix * c.worldToCameraMatrix * new Vector4(5f, y, 10f, 1f);
			return v.z / v.w;
		};
		// A point level with the plane object lies on the near plane itself.
		Assert.Equal(-1f, depth(1f), 4);
		Assert.True(depth(2f) < -1f);	// above the plane: clipped
		// Below the plane, the point lies beyond the near plane and stays visible.
		Assert.True(depth(0.5f) > -1f);
	}

	[Fact]
	public void LODQualityShowsAllOnTheDesktopAndByQualityOnAPhone()
	{
		BehindTheGate();
		Engine.Load(3);
		// On the desktop all four levels are active, and the three objects use shadow materials.
		Assert.All(new[] { "Level0", "Level1", "Level2", "Level3" }, n => Assert.True(All(n)[0].active));
		Assert.Equal("house_shadow ground_shadow tree_shadow", string.Join(" ", new[] { "LowHouse", "Ground", "TreeRight" }.Select(n => All(n)[0].renderer.material.name)));

		// A phone at quality 3, with the scene reloaded: Level3 is off and the materials without
		// shadows are used.
		MenuGameVars.isMobile = true;
		MenuGameVars.iMenuQuality = 3;
		Engine.Load(3);
		Assert.Equal("True True True False", string.Join(" ", new[] { "Level0", "Level1", "Level2", "Level3" }.Select(n => All(n)[0].active)));
		Assert.Equal("house ground tree", string.Join(" ", new[] { "LowHouse", "Ground", "TreeRight" }.Select(n => All(n)[0].renderer.material.name)));
	}

	[Fact]
	public void Job19_TouchesWorkTheMenuButtons()
	{
		BehindTheGate();
		Engine.Load(2);
		MenuGameVars.isMobile = true;
		GameObject cam = Camera.main.gameObject;
		// MobileTouch gets every object that has a ButtonControl as its buttons.
		cam.AddComponent<MobileTouch>().myButtons = Engine.Objects.Where(g => g.GetComponent<ButtonControl>() != null).ToArray();
		GameObject back = new GameObject("Background");
		back.transform.position = new Vector3(0f, 0f, 2f);
		// A large collider behind the buttons, for MenuBackgroundTouchMobile.
		back.AddComponent<BoxCollider>().size = new Vector3(40f, 40f, 0.1f);
		back.AddComponent<MenuBackgroundTouchMobile>();
		Engine.Frame();
		Tap(GameObject.Find("Button4"));	// back from the manual of the very first start
		GameObject options = GameObject.Find("Button1");
		// While the finger is down the button's renderer is on, and lifting the finger opens menu
		// 1.
		Touches(TouchPhase.Began, ScreenOf(options));
		Assert.True(options.renderer.enabled);
		Touches(TouchPhase.Ended, ScreenOf(options));
		Touches(TouchPhase.Began);
		Assert.Equal(1, Global_Menu.iMenu);

		Tap(GameObject.Find("Button20"));
		Assert.Equal(4, MenuGameVars.iMenuQuality);	// the phone steps by one
		Assert.Equal("Quality: Very good", Label(GameObject.Find("Button20")));
		GameObject big = GameObject.Find("Button21");
		// Tapping Button21 switches on big pigeons and changes the button's label.
		Tap(big);
		Assert.True(MenuGameVars.oDoveScale);
		Assert.Equal("Big pigeons", Label(big));
		// A held finger keeps the button lit through Began and then Stationary.
		Touches(TouchPhase.Began, ScreenOf(big));
		Assert.True(big.renderer.enabled);
		Touches(TouchPhase.Stationary, ScreenOf(big));
		Assert.True(big.renderer.enabled);
		Do("click 1000 28");	// the pointer comes onto the background
		Assert.False(big.renderer.enabled);
		// A finger that vanishes without an Ended phase leaves the button unlit.
		Touches(TouchPhase.Began, ScreenOf(big));
		Touches(TouchPhase.Began);
		Assert.False(big.renderer.enabled);
		// Several Button98 objects exist, and only the active one labelled Apply is tapped.
		Tap(Engine.Objects.First(g => g.name == "Button98" && g.active && Label(g) == "Apply"));
		Assert.Equal(3, QualitySettings.GetQualityLevel());	// the phone's level for 4
	}

	[Fact]
	public void TouchesInPlayFireZoomAndPause()
	{
		Throw(true);
		Assert.InRange(Disc().GetComponent<Rigidbody>().velocity.magnitude, 15f, 17f);	// desktop: 20
		Vector2 a = new Vector2(500f, 300f), b = new Vector2(600f, 300f), c = new Vector2(700f, 300f);
		// After a frame with one finger 2 shells are left, and after a frame with two fingers 1 is
		// left.
		Touches(TouchPhase.Began, a);
		Assert.Equal(2, Global.amountOfShotsTemp);
		Touches(TouchPhase.Began, a, b);
		Assert.Equal(1, Global.amountOfShotsTemp);
		// Three fingers zoom to 40 instead of firing.
		Touches(TouchPhase.Began, a, b, c);
		Assert.Equal(40, Player.Zoom);
		// The empty frames in between lift every finger, so each single touch after them is a new
		// one.
		Touches(TouchPhase.Began);
		// A lone touch at (900, 700) steps the zoom to 60, and one at (100, 700) pauses. Neither
		// fires, since the shell count stays at 1.
		Touches(TouchPhase.Began, new Vector2(900f, 700f));
		Assert.Equal(60, Player.Zoom);
		Assert.False(Global.oPause);
		Touches(TouchPhase.Began);
		Touches(TouchPhase.Began, new Vector2(100f, 700f));
		Assert.True(Global.oPause);
		Assert.Equal(1, Global.amountOfShotsTemp);
	}

	[Fact]
	public void DesktopBuildRemovesTheTouchScripts()
	{
		BehindTheGate();
		Engine.Load(2);
		GameObject cam = Camera.main.gameObject;
		// With isMobile as the reset leaves it, both touch scripts remove themselves within one
		// frame.
		cam.AddComponent<MobileTouch>().myButtons = new GameObject[0];
		cam.AddComponent<MenuBackgroundTouchMobile>();
		Engine.Frame();
		Assert.Null(cam.GetComponent<MobileTouch>());
		Assert.Null(cam.GetComponent<MenuBackgroundTouchMobile>());
	}
}
