/*
 * Exercises the gameplay scripts in iDrone2, which the constructor loads: missiles, the target
 * laser and minimap plane, the orbit camera, boundary fog, motion constraints and water scrolling.
 * It also covers the linked graphs of targets, ammo dumps and truck waypoints, the spinning select
 * model, and the enemy's walking and animation. Tests set fields or transforms directly, step
 * frames through World, and read back positions, textures, audio and Gizmos.drawn. All lists
 * objects in the order the scene holds them, Line formats a gizmo line as it is recorded, and Wall
 * adds a collider between linked objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : WorldTest
{
	public PlayTests()
	{
		// Each test starts in iDrone2, already past the menu grace.
		Load("iDrone2");
	}

	static Transform Drone()
	{
		// The scene's player drone is the object named PredatorB.
		return GameObject.Find("PredatorB").transform;
	}

	[Fact]
	public void ATapAtTheTopRightLaunchesAMissileAheadOfAndBelowTheDrone()
	{
		// Neither tap fires. Only a press at 400,300, with y counted from the bottom, fires after
		// one held frame.
		Tap(100, 300);
		Tap(400, 100);
		Assert.Null(Find<MissileTrajectory>());
		World.Press(400, 300);
		World.Frame();
		MissileTrajectory missile = Find<MissileTrajectory>();
		// The missile starts at the drone's local point (0, -4, 10), ten ahead and four below,
		// facing the drone's forward.
		Near(Drone().TransformPoint(new Vector3(0, -4, 10)), missile.transform.position);
		Near(Drone().forward, missile.transform.forward);
		// It passes through the drone.
		missile.transform.position = Drone().position;
		// Placed at the drone's position, the missile must still exist after 0.1 seconds.
		World.Run(0.1f);
		Assert.True(missile);
	}

	[Fact]
	public void AMissileSpeedsUpAlongItsNoseAndExplodesWhereItHits()
	{
		Tap(400, 300);
		MissileTrajectory missile = Find<MissileTrajectory>();
		float speed = missile.rigidbody.velocity.magnitude;
		World.Frame();
		// Over one frame the missile speeds up, and its velocity stays along its forward.
		Assert.True(missile.rigidbody.velocity.magnitude > speed);
		Near(missile.transform.forward, missile.rigidbody.velocity.normalized);
		Assert.False(missile.explode.audio.isPlaying);

		World.Run(1.5f);
		// After 1.5 seconds the missile is destroyed, its own volume is 0, the explode sound plays
		// and its emitter has stopped.
		Assert.False(missile);
		Assert.Equal(0, missile.audio.volume);
		Assert.True(missile.explode.audio.isPlaying);
		Assert.False(((ParticleEmitter)missile.GetComponentsInChildren(typeof(ParticleEmitter), true)[0]).emit);
		// On the ground's top, turned to its normal.
		Transform explosion = GameObject.Find("explosion(Clone)").transform;
		Assert.Equal(0, explosion.position.y, 3);
		Near(explosion.position, missile.explode.transform.position);
		Near(Vector3.up, explosion.rotation * Vector3.up);
	}

	[Fact]
	public void AMissileThatHitsNothingIsGoneAfterItsTimeOut()
	{
		// Pitched 30 degrees nose up, the missile meets nothing: it still exists at 2.8 seconds
		// and is gone by 3.1. It plays the sound given by SetExplodeSound but leaves no explosion.
		Drone().rotation = Quaternion.Euler(-30, 0, 0);
		Tap(400, 300);
		MissileTrajectory missile = Find<MissileTrajectory>();
		GameObject other = new GameObject("other");
		other.AddComponent<AudioSource>();
		missile.SetExplodeSound(other);
		World.Run(2.8f);
		Assert.True(missile);
		World.Run(0.3f);
		Assert.False(missile);
		Assert.True(other.audio.isPlaying);
		Assert.Null(GameObject.Find("explosion(Clone)"));
	}

	[Fact]
	public void TheTargetLaserMarksTheSurfaceAheadEverySecondFrame()
	{
		LightScript laser = Find<LightScript>();
		// With the preference off the marker is hidden once, and stays where it is put after.
		Near(new Vector3(-1, -0.9f, -1), laser.plane.position);
		laser.plane.position = new Vector3(5, 5, 5);
		World.Frame();
		Near(new Vector3(5, 5, 5), laser.plane.position);

		PreferencesController.showTargetLight = true;
		// Resetting the count means the first frame below leaves the marker alone and the second
		// moves it, so the marker updates on every second frame.
		laser.count = 0;
		World.Frame();
		Near(new Vector3(5, 5, 5), laser.plane.position);
		World.Frame();
		// 30 degrees down from 100 up, the ray meets the ground 200 ahead.
		Near(new Vector3(0, 0.1f, 173.2f), laser.plane.position, 0.1f);
		Near(new Vector3(21, 0.1f, 21), laser.plane.localScale);

		// With the nose up, the ray meets nothing and the marker returns to about (-1, -1, -1).
		Drone().rotation = Quaternion.Euler(-30, 0, 0);
		World.Run(0.1f);
		Near(new Vector3(-1, -1, -1), laser.plane.position, 0.2f);

		// The minimap plane follows the drone's x and z and keeps its height.
		Drone().position = new Vector3(7, 100, 9);
		World.Frame();
		// y stays 300 while x and z follow the drone.
		Near(new Vector3(7, 300, 9), laser.minimapPlane.position);
		Near(Drone().forward, laser.minimapPlane.forward);
	}

	[Fact]
	public void TheCameraCirclesItsTargetAndTakesNewTargetsUnlessIgnoring()
	{
		SmoothOrbit orbit = Find<SmoothOrbit>();
		Drone().rigidbody.angularVelocity = new Vector3(1, 2, 3);
		// After five seconds the spin set on the drone is gone. The camera then sits
		// orbit.distance away horizontally and orbit.height above, looking back at the drone.
		World.Run(5);
		Assert.Equal(Vector3.zero, Drone().rigidbody.angularVelocity);
		Vector3 offset = orbit.transform.position - Drone().position;
		Assert.Equal(orbit.distance, new Vector3(offset.x, 0, offset.z).magnitude, 2);
		Assert.Equal(orbit.height, offset.y, 1);
		Near(-offset.normalized, orbit.transform.forward);

		Transform dump = Find<AutoAmmoDump>().transform;
		// While ignoreNewTarget is set, NewTarget changes nothing but NewTargetUnconditional still
		// switches.
		orbit.ignoreNewTarget = true;
		orbit.NewTarget(dump);
		Assert.Same(Drone(), orbit.target);
		orbit.NewTargetUnconditional(dump);
		Assert.Same(dump, orbit.target);
		orbit.ignoreNewTarget = false;
		orbit.NewTarget(Drone());
		Assert.Same(Drone(), orbit.target);

		// With no target the camera stays put.
		orbit.target = null;
		Vector3 still = orbit.transform.position;
		World.Frame();
		Assert.Equal(still, orbit.transform.position);
	}

	[Fact]
	public void FogThickensPastTheEdgesForTheDroneAloneAndClearsOnLeaving()
	{
		BoundaryRight right = Find<BoundaryRight>();
		BoundaryTop top = Find<BoundaryTop>();
		Drone().position = new Vector3(-3700, 590, 0);
		World.Run(0.5f);
		// (3700 - 3500) / 400 on the right and (590 - 390) / 400 at the top, split three ways.
		Assert.Equal(0.5f, right.fog1.color.a + right.fog2.color.a + right.fog3.color.a, 3);
		Assert.Equal(0.5f, top.fog1.color.a + top.fog2.color.a + top.fog3.color.a, 3);
		// fog3 carries at least its third of the 0.5.
		Assert.True(right.fog3.color.a >= 0.5f / 3);
		float before = right.fog1.color.a;
		World.Frame();
		float once = right.fog1.color.a;
		World.Frame();
		// Of two frames in a row, exactly one changes fog1.
		Assert.True((once != before) != (right.fog1.color.a != once));

		// Back inside the bounds, every fog alpha drops to 0 within one frame.
		Drone().position = new Vector3(0, 100, 0);
		World.Frame();
		Assert.Equal(0, right.fog1.color.a + right.fog2.color.a + right.fog3.color.a + top.fog1.color.a);

		// Another rigidbody past the right edge does not set the fog, so a hand-set 0.7 holds for
		// half a second. When that body leaves, the fog clears to 0.
		Rigidbody other = null;
		World.Build(() => other = new GameObject("other").AddComponent<Rigidbody>());
		other.gameObject.AddComponent<Collider>();
		other.transform.position = new Vector3(-3700, 0, 0);
		World.Frame();
		Color fog = right.fog2.color;
		fog.a = 0.7f;
		right.fog2.color = fog;
		World.Run(0.5f);
		Assert.Equal(0.7f, right.fog2.color.a);
		other.transform.position = Vector3.zero;
		World.Frame();
		Assert.Equal(0, right.fog2.color.a);
	}

	[Fact]
	public void ConstrainedMotionStopsTheLockedAxesOfTheObjectsOwnFrame()
	{
		ConstrainMotion constrain = Find<ConstrainMotion>();
		constrain.xMotion = false;
		// Turned a quarter: its own x is the world's -z.
		Drone().rotation = Quaternion.Euler(0, 90, 0);
		// With yaw 90, world z lies along the drone's own x, so the 3 is removed while 1 and 2
		// remain.
		Drone().rigidbody.velocity = new Vector3(1, 2, 3);
		World.Frame();
		Near(new Vector3(1, 2, 0), Drone().rigidbody.velocity);
	}

	[Fact]
	public void WaterScrollsWithTime()
	{
		waterMover water = Find<waterMover>();
		water.xOffset = 2;
		water.yOffset = 3;
		World.Frame();
		// The offset is Time.time × scrollSpeed, scaled by xOffset for u and yOffset for v.
		float offset = Time.time * water.scrollSpeed;
		Vector2 scroll = water.renderer.material.GetTextureOffset("_MainTex");
		Assert.Equal(offset * 2, scroll.x, 5);
		Assert.Equal(offset * 3, scroll.y, 5);
	}

	[Fact]
	public void ADroneModelSpinsAboutItsUpAxis()
	{
		// At 30 degrees a second, one second turns the model 30 degrees about y.
		Load("iDroneSelect");
		DroneRotate model = Find<DroneRotate>();
		model.rotateSpeed = 30;
		float start = model.transform.eulerAngles.y;
		World.Run(1);
		Assert.Equal(start + 30, model.transform.eulerAngles.y, 2);
	}

	static T[] All<T>()
	{
		// Returned in FindObjectsOfType order, which the tests treat as the scene's order.
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	static string Line(Color color, Component from, Component to)
	{
		// Matches a recorded gizmo line: its colour, then both end positions.
		return "line " + color + " " + from.transform.position + " " + to.transform.position;
	}

	static void Wall(Vector3 position)
	{
		// Built through World.Build so the collider is in place before the links are rebuilt.
		World.Build(() => new GameObject("wall").AddComponent<Collider>().transform.position = position);
	}

	[Fact]
	public void TargetsLinkWhereNoColliderLiesBetweenAndAreFoundInTurn()
	{
		// In the scene's order: 0 and 1 lie either side of the wall.
		AutoTarget[] targets = All<AutoTarget>();
		List<object> list = AutoTarget.targets.Cast<object>().ToList();
		// The static list holds the same targets, compared after sorting by hash code since its
		// order can differ.
		Assert.Equal(targets.OrderBy(t => t.GetHashCode()), list.OrderBy(t => t.GetHashCode()));
		// Target 0 links to 2 and 3 but not to 1 across the wall.
		Assert.Equal(new[] { targets[2], targets[3] }, targets[0].connected.Cast<AutoTarget>().OrderBy(t => System.Array.IndexOf(targets, t)));

		// The closest target wins. Once it is destroyed the next closest does, and a point far
		// away finds none.
		Assert.Same(targets[0], AutoTarget.FindClosest(new Vector3(90, 5, 1000)));
		AutoTarget.DestroyTarget(targets[0]);
		Assert.Same(targets[1], AutoTarget.FindClosest(new Vector3(90, 5, 1000)));
		Assert.Null(AutoTarget.FindClosest(new Vector3(200000, 0, 0)));

		// MoveTarget walks forward from the random pick to the end of the list.
		AutoTarget picked = AutoTarget.FindRandom();
		for(int i = list.IndexOf(picked) + 1; i < list.Count; i++)
			Assert.Same(list[i], AutoTarget.MoveTarget());
		// After the last it starts again on the reshuffled list.
		Assert.Same(AutoTarget.targets[0], AutoTarget.MoveTarget());

		Gizmos.drawn.Clear();
		targets[0].OnDrawGizmos();
		// OnDrawGizmos draws exactly one icon at the target's position.
		Assert.Equal("icon Target.tif " + targets[0].transform.position, Gizmos.drawn.Single());
		Wall(new Vector3(50, 5, 1150));
		targets[0].OnDrawGizmosSelected();
		// After the new wall, the blocked pair draws red and the clear pair green, and
		// UpdateTargets keeps only the clear link.
		Assert.Contains(Line(Color.red, targets[0], targets[2]), Gizmos.drawn);
		Assert.Contains(Line(Color.green, targets[0], targets[3]), Gizmos.drawn);
		targets[0].UpdateTargets();
		Assert.Equal(new[] { targets[3] }, targets[0].connected.Cast<AutoTarget>());
	}

	[Fact]
	public void AmmoDumpsLinkWhereNoColliderLiesBetweenAndAnyHitDestroysOne()
	{
		// In the scene's order: 0 and 1 lie either side of the wall.
		AutoAmmoDump[] dumps = All<AutoAmmoDump>();
		List<object> list = AutoAmmoDump.AmmoDumps.Cast<object>().ToList();
		Assert.Equal(dumps.Length, list.Count);
		// Dump 0 links only to dump 2.
		Assert.Equal(new[] { dumps[2] }, dumps[0].connected.Cast<AutoAmmoDump>());

		Assert.Same(dumps[0], AutoAmmoDump.FindClosest(new Vector3(0, 5, 890)));
		// Even 0.01 damage removes dump 0, so FindClosest moves on to dump 1.
		dumps[0].ApplyDamage(0.01f);
		Assert.Same(dumps[1], AutoAmmoDump.FindClosest(new Vector3(0, 5, 890)));
		Assert.Null(AutoAmmoDump.FindClosest(new Vector3(200000, 0, 0)));

		AutoAmmoDump picked = AutoAmmoDump.FindRandom();
		for(int i = list.IndexOf(picked) + 1; i < list.Count; i++)
			Assert.Same(list[i], AutoAmmoDump.MoveAmmoDump());
		Assert.Same(AutoAmmoDump.AmmoDumps[0], AutoAmmoDump.MoveAmmoDump());

		Gizmos.drawn.Clear();
		dumps[0].OnDrawGizmos();
		Assert.Equal("icon Target.tif " + dumps[0].transform.position, Gizmos.drawn.Single());
		Wall(new Vector3(-150, 5, 1050));
		dumps[0].OnDrawGizmosSelected();
		Assert.Contains(Line(Color.red, dumps[0], dumps[2]), Gizmos.drawn);
		dumps[0].UpdateAmmoDumps();
		// The wall also cuts the link to dump 2, leaving dump 0 with no links.
		Assert.Equal(0, dumps[0].connected.length);
	}

	[Fact]
	public void TruckWaypointsLinkTheirTwoNearestWithin800InTheScenesOrder()
	{
		AutoTruckWayPoint[] points = All<AutoTruckWayPoint>();
		// The static list keeps the scene's order exactly, and point 3, with no neighbour within
		// 800, has no links.
		Assert.Equal(points, AutoTruckWayPoint.truckwaypoints.Cast<AutoTruckWayPoint>());
		Assert.Equal(new[] { points[1], points[2] }, points[0].connected.Cast<AutoTruckWayPoint>());
		Assert.Equal(new[] { points[0], points[2] }, points[1].connected.Cast<AutoTruckWayPoint>());
		Assert.Equal(0, points[3].connected.length);

		Assert.Same(points[0], AutoTruckWayPoint.FindClosest(new Vector3(500, 0, 10)));
		Assert.Null(AutoTruckWayPoint.FindClosest(new Vector3(20000, 0, 20000)));

		Gizmos.drawn.Clear();
		points[0].OnDrawGizmos();
		Assert.Equal("icon Waypoint.tif " + points[0].transform.position, Gizmos.drawn.Single());
		Wall(new Vector3(500, 0, 150));
		points[0].OnDrawGizmosSelected();
		// The wall changes the drawn colours but not the links.
		Assert.Contains(Line(Color.red, points[0], points[1]), Gizmos.drawn);
		Assert.Contains(Line(Color.green, points[0], points[2]), Gizmos.drawn);
		// Distance alone decides, so only the moved waypoint changes the links.
		points[3].transform.position = new Vector3(500, 0, 100);
		points[0].UpdateTruckWaypoints();
		// Moved to (500, 0, 100), point 3 is now nearest and comes first, which pushes point 2 out
		// of the two kept.
		Assert.Equal(new[] { points[3], points[1] }, points[0].connected.Cast<AutoTruckWayPoint>());
	}

	[Fact]
	public void TheEnemyWalksAtItsSpeedTurningToARandomTargetAndPicksAnotherThere()
	{
		EnemyController enemy = Find<EnemyController>();
		AutoTarget[] targets = All<AutoTarget>();
		// Turned to yaw -90, the enemy's first frame moves it speed × frameTime toward exactly one
		// target. Its facing gains at least 0.01 toward that target, but the dot product stays at
		// most 0.5.
		enemy.transform.rotation = Quaternion.Euler(0, -90, 0);
		Vector3 start = enemy.transform.position, facing = enemy.transform.forward;
		World.Frame();
		// One step at its speed toward a target, and a part of the turn to face it.
		Vector3 step = enemy.transform.position - start;
		Assert.Equal(enemy.speed * World.frameTime, step.magnitude, 4);
		AutoTarget goal = targets.Single(t => Vector3.Distance((t.transform.position - start).normalized, step.normalized) < 0.001f);
		Assert.InRange(Vector3.Dot(enemy.transform.forward, step.normalized), Vector3.Dot(facing, step.normalized) + 0.01f, 0.5f);
		// The minimap marker follows the enemy's x and z at height 300.
		Near(new Vector3(enemy.transform.position.x, 300, enemy.transform.position.z), enemy.miniMapItem.position);

		// Faster, it reaches that target and walks on to others, never more than a step a frame.
		enemy.speed = 600;
		var visited = new HashSet<AutoTarget>();
		for(int i = 0; i < 1200; i++)
		{
			Vector3 before = enemy.transform.position;
			World.Frame();
			Assert.True(Vector3.Distance(before, enemy.transform.position) < 10.01f);
			visited.UnionWith(targets.Where(t => Vector3.Distance(t.transform.position, enemy.transform.position) <= enemy.pickNextWaypointDistance));
		}
		Assert.Contains(goal, visited);
		Assert.True(visited.Count > 1);
	}

	[Fact]
	public void TheEnemyLoopsItsClipsUnderShootAndRunsAboveItsRunSpeed()
	{
		Animation animation = Find<EnemyController>().animation;
		// Shoot plays once on layer 0, while idle, walk and run loop on layer -1, and none plays
		// before a speed is set.
		Assert.Equal(WrapMode.Once, animation["shoot"].wrapMode);
		Assert.Equal(0, animation["shoot"].layer);
		foreach(string clip in new[] { "idle", "walk", "run", "shoot" })
			Assert.False(animation.IsPlaying(clip));
		foreach(string clip in new[] { "idle", "walk", "run" })
		{
			Assert.Equal(WrapMode.Loop, animation[clip].wrapMode);
			Assert.Equal(-1, animation[clip].layer);
		}
		AIAnimation ai = Find<AIAnimation>();
		// Just above minimumRunSpeed run plays, while at exactly minimumRunSpeed idle plays.
		ai.SetSpeed(ai.minimumRunSpeed + 0.5f);
		Assert.True(animation.IsPlaying("run"));
		ai.SetSpeed(ai.minimumRunSpeed);
		Assert.True(animation.IsPlaying("idle"));
	}
}
