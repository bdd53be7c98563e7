/*
 * Checks assorted helpers against the simulated engine: Draw's debug lines and its off switch,
 * PositionTimer, touch and mouse helpers for Android input, UnityTimer and UnityFile, ListMap and
 * ActionMediator, the NullComponents fallback, and the Transform and vector extension methods.
 * Most tests drive input through Host, run frames and read the result straight from the helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.FrameworkAssets.Classes.Android;
using Framework;
using Framework.ActorComponents;
using Framework.Android;
using Framework.DataStructures;
using Framework.Debugging;
using Framework.InteractionSystem;
using Framework.StatSystem;
using Framework.Utility;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class UtilityTests : Engine
	{
		[Fact]
		public void DrawReachesTheDebugLinesUnlessTurnedOff()
		{
			int before = Host.Lines.Count;
			Draw.Cube(Vector3.zero, 1, Color.red);
			// A cube is drawn as its twelve edges, one debug line each.
			Assert.Equal(before + 12, Host.Lines.Count);
			try
			{
				Draw.Off();
				Draw.Line(Vector3.zero, Vector3.one, Color.red);
				Draw.Cube(Vector3.zero, 1, Color.red);
				Assert.Equal(before + 12, Host.Lines.Count);
			}
			finally
			{
				// Drawing is switched back on in finally so a failing assertion cannot leave it
				// off for later tests.
				Draw.On();
			}
		}

		[Fact]
		public void PositionTimerLogsTheTimeFromStartToFinish()
		{
			Transform runner = Host.Load(Host.Build("Runner")).transform;
			GameObject timed = Host.Build("Timer");
			PositionTimer timer = timed.AddComponent<PositionTimer>();
			timer.target = runner;
			timer.finish = new Vector3(10, 0, 0);
			Host.Load(timed);
			Assert.DoesNotContain("Time taken", Run(1));
			runner.position = timer.finish;
			Assert.Contains("Time taken: ", Run(1));
			Assert.Equal(7, Host.Lines.Count);
		}

		[Fact]
		public void TouchesAreMeasuredInARectFromTheTopAndFromTheirStart()
		{
			var rect = new Rect(50, 50, 100, 100);
			Host.Touches(new Touch { position = new Vector2(100, 500), phase = TouchPhase.Began });
			Run(1);
			// With y 500 inside a rect spanning y 50 to 150 and y 100 outside it, the rect's y is
			// counted from the top of the screen.
			Assert.True(AndroidTouch.IsTouchInRect(rect));
			Assert.Equal(new Vector2(0, 0), AndroidTouch.TouchVectorFromStart());
			Host.Touches(new Touch { position = new Vector2(130, 480), phase = TouchPhase.Moved });
			Run(1);
			// The vector from the start uses raw screen positions: (130, 480) minus (100, 500)
			// gives (30, -20).
			Assert.Equal(new Vector2(30, -20), AndroidTouch.TouchVectorFromStart());
			// A rect holding no touch yields the zero vector.
			Assert.Equal(new Vector2(0, 0), AndroidTouch.TouchVectorFromStart(AndroidTouch.GetTouchInRect(new Rect(0, 0, 10, 10))));
			Host.Touches(new Touch { position = new Vector2(100, 100), phase = TouchPhase.Moved });
			Run(1);
			Assert.False(AndroidTouch.IsTouchInRect(rect));
		}

		[Fact]
		public void TouchRegionFindsTheClickedObject()
		{
			GameObject camera = Host.Build("Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0, 10, 0);
			camera.transform.rotation = Quaternion.Euler(90, 0, 0);
			camera.AddComponent<Camera>();
			Host.Load(camera);
			GameObject target = Host.Load(Solid("Target", Vector3.zero, Vector3.one));
			var region = new TouchRegion(new Rect(0, 0, 800, 600));

			Host.MousePosition(new Vector3(400, 300, 0));
			Host.Mouse(0, true);
			Run(1);
			Assert.True(region.TouchInRegion());
			// The camera sits 10 above the origin looking straight down, so the click at (400,
			// 300) hits the cube at the origin.
			Assert.Same(target, region.TouchObject());
			Assert.Equal(new Vector2(0, 0), region.TouchDeltaVectorInRegion());
			Host.MousePosition(new Vector3(100, 300, 0));
			Run(1);
			Assert.Null(region.TouchObject());
			Assert.Equal(new Vector2(-300, 0), region.TouchDeltaVectorInRegion());
			Host.MousePosition(new Vector3(90, 300, 0));
			Run(1);
			// The delta is measured from the previous frame, not from the press: 100 to 90 gives
			// -10, while 400 to 100 gave -300.
			Assert.Equal(new Vector2(-10, 0), region.TouchDeltaVectorInRegion());
		}

		[Fact]
		public void TimerCompletesAfterItsTimeAndFileReadsBackWhatItWrote()
		{
			Run(1);
			var timer = new UnityTimer(0.05f);
			timer.Advance();
			timer.Advance();
			Assert.False(timer.IsComplete());
			timer.Advance();
			Assert.True(timer.IsComplete());
			timer.Reset();
			// Reset clears both the completed flag and the elapsed time.
			Assert.Equal(new object[] { false, 0f }, new object[] { timer.IsComplete(), timer.GetCurrent() });

			// The file is deleted first so Exists proves this Write created it.
			File.Delete(Application.dataPath + "/Data/Probe.txt");
			var file = new UnityFile("Probe");
			file.Write(new List<int> { 1, 2 });
			Assert.True(File.Exists(Application.dataPath + "/Data/Probe.txt"));
			Assert.Equal(new List<int> { 1, 2 }, file.Read<List<int>>());
		}

		[Fact]
		public void ListMapAndMediatorKeepTheirSubscribers()
		{
			var map = new ListMap<string, int> { { "a", 1 }, { "b", 1 } };
			map.Add("a", 2);
			Assert.True(map.Contains("a", 2));
			map.Remove(1);
			Assert.False(map.Contains(1));
			// Remove by value drops 1 under both keys, and 2 under "a" stays.
			Assert.True(map.Contains(2));

			var mediator = new ActionMediator();
			ComponentTest subscriber = Host.Load(Host.Build("Subscriber")).AddComponent<ComponentTest>();
			mediator.Subscribe<Start>(null);
			mediator.Subscribe<Start>(subscriber);
			// Subscribing the same component twice leaves a single entry: one Unsubscribe is
			// enough for HasSubscriber to be false.
			mediator.Subscribe<Start>(subscriber);
			Assert.Contains("Recevied started action.", Logged(() => Assert.True(mediator.Broadcast(new Start(subscriber, "")))));
			mediator.Unsubscribe<Start>(subscriber);
			Assert.False(mediator.HasSubscriber<Start>(subscriber));
			// With only the null subscription left over, Broadcast reports false.
			Assert.False(mediator.Broadcast(new Start(subscriber, "")));
			Assert.False(new NullActionMediator().Broadcast(new Start(subscriber, "")));
		}

		[Fact]
		public void NullComponentsGiveClonesAndRefuseDuplicatesAndUnknowns()
		{
			NullComponents fallback = null;
			Assert.Contains("No service provider", Logged(() => fallback = NullComponentsLocator.Get()));
			Assert.IsType<NullNullComponents>(fallback);

			var registered = new NullAttributes();
			var components = new NullComponents();
			components.Register<Attributes>(registered);
			Attributes clone = components.Get<Attributes>();
			Assert.IsType<NullAttributes>(clone);
			// Get hands back a new NullAttributes of the registered type, not the registered
			// instance itself.
			Assert.NotSame(registered, clone);
			Assert.Throws<ArgumentException>(() => components.Register<Attributes>(new NullAttributes()));
			Assert.Throws<ArgumentException>(() => components.Get<Legs>());
		}

		[Fact]
		public void ExtendersFindChildrenScaleProjectAndRound()
		{
			GameObject root = Host.Build("Root");
			root.transform.localScale = new Vector3(2, 2, 2);
			GameObject child = Host.Build("Child", root);
			GameObject grandchild = Host.Build("Grandchild", child);
			child.transform.localScale = new Vector3(3, 1, 1);
			Assert.Same(grandchild.transform, root.transform.FindChildRecursively("Grandchild"));
			Assert.Null(root.transform.FindChildRecursively("Nobody"));
			// World scale multiplies down the chain: 2 x 3 x 1 = 6 on x and 2 x 1 x 1 = 2 on y and
			// z.
			Assert.Equal(new Vector3(6, 2, 2), grandchild.transform.GetWorldScale());
			grandchild.transform.SetWorldScale(new Vector3(12, 2, 2));
			// SetWorldScale divides by the parents' world scale: 12 / 6 = 2 and 2 / 2 = 1.
			Assert.Equal(new Vector3(2, 1, 1), grandchild.transform.localScale);
			Assert.Equal(3, root.transform.GetChildrenRecursively().Count);
			GameObject leaf = Host.Build("Leaf", root);
			leaf.tag = "Test";
			List<Transform> tagged = root.transform.GetChildrenRecursively<Rigidbody>("Test");
			Assert.Contains(leaf.transform, tagged);
			Assert.DoesNotContain(grandchild.transform, tagged);

			root.transform.rotation = Quaternion.Euler(0, 90, 0);
			Assert.Equal(new Vector3(0, 0, 1), new Vector3(1, 1, 1).ProjectRelative(root.transform, new Vector3(1, 0, 0)));
			// Floor rounds down, so -1.5 becomes -2, not -1.
			Assert.Equal(new Vector3(1, -2, 0), new Vector3(1.5f, -1.5f, 0).Floor());
			Assert.Equal(new Vector2(1, 2), new Vector3(1, 2, 3).ToVector2());
			// BinaryRound gives 2 or -2 by sign for these inputs and 0 for 0.
			Assert.Equal(new[] { 2f, -2f, 0f }, new[] { 1.2f.BinaryRound(), (-1.2f).BinaryRound(), 0f.BinaryRound() });
		}
	}
}
