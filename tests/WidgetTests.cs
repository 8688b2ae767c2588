/*
 * Tests single UI and gameplay components, each built by hand on bare GameObjects and then run by
 * stepping the engine. Spawned counts instantiations through Awake, so tests that spawn prefabs
 * can count the copies. The constructor clears that list and resets the Engine world.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WidgetTests
{
	public class Spawned : MonoBehaviour
	{
		/// <summary>
		/// The list is static and also holds the prefab itself, so tests that want only copies
		/// clear it after making the prefab.
		/// </summary>
		public static List<Spawned> All = new List<Spawned>();
		public void Awake() { All.Add(this); }
	}

	public WidgetTests() { Engine.Reset(); Spawned.All.Clear(); }

	static T Make<T>(Transform parent = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name); go.transform.parent = parent; return go.AddComponent<T>();
	}

	static GamePlayer Player(int id) { var p = Make<GamePlayer>(); p.PlayerID = id; return p; }

	[Fact]
	public void DirectionWidgetShowsCreatureDirectionsFromOwnersSide()
	{
		var w = Make<GUIDirectionWidget>();
		var arrows = new GameObject[8];
		for (int i = 0; i < 8; i++) arrows[i] = new GameObject("a" + i);
		w.North = arrows[0]; w.NorthEast = arrows[1]; w.East = arrows[2]; w.SouthEast = arrows[3];
		w.South = arrows[4]; w.SouthWest = arrows[5]; w.West = arrows[6]; w.NorthWest = arrows[7];
		w.CostModLabel = Make<UILabel>();
		var c = Make<Creature>();
		// The owner is side 2, so mask 1 | 4 lights arrows 4 and 6, South and West. The move cost
		// shows as 1.5.
		c.MoveDirections = 1 | 4; c.MoveCostMod = 1.5f; c.Owner = Player(2);
		w.SetDirections(c);
		Assert.Equal(new[] { 4, 6 }, System.Array.FindAll(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, i => arrows[i].activeSelf));
		Assert.Equal("1.5", w.CostModLabel.text);
		// Setting directions directly shows only North and leaves the cost label unchanged. A null
		// creature leaves North showing.
		w.SetDirections(MapDirections.North);
		Assert.True(arrows[0].activeSelf && !arrows[4].activeSelf);
		Assert.Equal("1.5", w.CostModLabel.text);
		w.SetDirections((Creature)null);
		Assert.True(arrows[0].activeSelf);
	}

	[Fact]
	public void DirectionMaskTurnsHalfRoundForSideTwoOnly()
	{
		// Side 2 turns each direction half round: North becomes South and NorthWest becomes
		// SouthEast.
		Assert.Equal(MapDirections.North | MapDirections.NorthWest, 0x181.ToMapDirections(1));
		Assert.Equal(MapDirections.South | MapDirections.SouthEast, 0x181.ToMapDirections(2));
		Assert.Equal(MapDirections.West, 4.ToMapDirections(2));
	}

	[Fact]
	public void TileTypeMaskHoldsEveryAskedFlag()
	{
		var obstacle = TileNode.TileTypes.Obstacle;
		// A mask holds a query only if it has every flag asked for. Normal lacks Obstacle, yet it
		// still holds the empty query 0.
		Assert.True(obstacle.IsSet(obstacle));
		Assert.False(TileNode.TileTypes.Normal.IsSet(obstacle));
		Assert.True(TileNode.TileTypes.Normal.IsSet(0));
	}

	[Fact]
	public void FadeInOutFadesInHoldsAndOut()
	{
		var fade = Make<UIWidget>().gameObject.AddComponent<GUIFadeInOut>();
		fade.FadeInDelay = 0.1f; fade.FadeInTime = 0.2f; fade.FadeOutDelay = 0.2f; fade.FadeOutTime = 0.2f;
		var rect = fade.GetComponent<UIRect>();
		Engine.Step();
		// Alpha starts at 0. By 0.45 s the 0.1 s delay and 0.2 s fade-in have passed. The 0.95 s
		// total exceeds all four spans summed, 0.7 s, however the out delay is counted.
		Assert.Equal(0f, rect.alpha);
		Engine.Run(0.45f);
		Assert.Equal(1f, rect.alpha);
		Engine.Run(0.5f);
		Assert.Equal(0f, rect.alpha);
	}

	[Fact]
	public void IdleTweenerPunchesOnlyWhileAllowedAndSettlesBack()
	{
		var t = Make<GUIIdleTweener>();
		bool allowed = false;
		t.UpdateCondition = () => allowed;
		t.IdleTime = 0.1f; t.TweenTime = 0.2f; t.PunchScale = true; t.ScaleAmount = Vector3.one;
		// While the condition is false, nothing moves despite the 0.1 s idle time. Once it is true
		// a punch starts within 0.3 s, and 0.3 s after it turns false the scale is back at one.
		Engine.Run(0.5f);
		Assert.True(t.transform.localScale == Vector3.one);
		allowed = true;
		Assert.True(Engine.RunUntil(() => t.transform.localScale != Vector3.one, 0.3f));
		allowed = false;
		Engine.Run(0.3f);
		Assert.True(t.transform.localScale == Vector3.one);
	}

	[Fact]
	public void ImageViewerPagesWithButtonsHiddenAtTheEnds()
	{
		var v = Make<GUIImageViewer>();
		v.Grid = Make<TUIGrid>(v.transform);
		v.Grid.cellWidth = 100;
		for (int i = 0; i < 3; i++) Make<GUITextureListItem>(v.Grid.transform);
		var next = Make<UIButton>();
		next.onClick.Add(new EventDelegate { target = v, methodName = "Next" });
		v.NextButton = next.gameObject; v.PreviousButton = new GameObject("p"); v.TweenTime = 0.1f;
		Engine.Step();
		Assert.True(v.NextButton.activeSelf && !v.PreviousButton.activeSelf);
		// Each page is one 100-wide cell. The first Next moves the grid to -100 and shows both
		// buttons. The second Next reaches the last item and hides Next at once, before any tween
		// time passes.
		next.OnClick();
		Engine.Run(0.2f);
		Assert.True(v.Grid.transform.localPosition == new Vector3(-100, 0, 0));
		Assert.True(v.NextButton.activeSelf && v.PreviousButton.activeSelf);
		next.OnClick();
		Assert.False(v.NextButton.activeSelf);
	}

	[Fact]
	public void FollowFingerFollowsFirstTouchThroughParentCamera()
	{
		var cam = Make<Camera>();
		var f = Make<GUIFollowFingerPosition>(cam.transform);
		var alone = Make<GUIFollowFingerPosition>();
		// Only the first touch counts, mapped through the parent camera, and the position stays
		// after the touches clear. A follower with no camera parent disables itself.
		FingerGestures.SetTouches(new Vector2 { x = 30, y = 40 }, new Vector2());
		Engine.Step();
		FingerGestures.SetTouches();
		Assert.True(f.transform.position == cam.ScreenToWorldPoint(new Vector2 { x = 30, y = 40 }));
		Assert.False(alone.enabled);
	}

	[Fact]
	public void GhostManagerReusesOneGhostPerPrefab()
	{
		var m = Make<UnitGhostManager>();
		var unit = Make<GameUnit>();
		unit.Owner = Player(2);
		unit.GhostPrefab = new GameObject("G").AddComponent<Spawned>().gameObject;
		var node = Make<TileNode>();
		node.transform.position = new Vector3(3, 4, 0);
		// Showing the ghost by position and then by node reuses one ghost. It ends at the node's
		// position, under the manager, with the unit's forward rotation.
		m.ShowGhost(unit, Vector3.one);
		m.ShowGhost(unit, node);
		var ghost = Spawned.All[1];
		Assert.Equal(2, Spawned.All.Count); // the prefab and one ghost
		Assert.True(ghost.transform.position == node.transform.position && ghost.transform.parent == m.transform);
		Assert.Equal(unit.ForwardRotation, ghost.transform.rotation);
		m.HideGhost(unit);
		Assert.False(ghost.gameObject.activeSelf);
		// A second manager removes itself after a frame, and Instance stays on the first.
		var second = Make<UnitGhostManager>(); Engine.Step();
		Assert.True(second == null && UnitGhostManager.Instance == m);
	}

	[Fact]
	public void SelectionIndicatorFollowsTargetAndHidesWithout()
	{
		var r = Make<Renderer>();
		var ind = r.gameObject.AddComponent<GameUnitSelectionIndicator>();
		ind.Offset = Vector3.up;
		ind.Target = new GameObject("t").transform; // before the first frame
		ind.Target.position = Vector3.right;
		Engine.Step();
		// The indicator sits at the target plus Offset with its renderer on. Clearing the target
		// hides the renderer without a frame.
		Assert.True(r.enabled && ind.transform.position == Vector3.right + Vector3.up);
		ind.Target = null;
		Assert.False(r.enabled);
	}

	[Fact]
	public void VisualEffectSpawnsUnderParentAfterDelayAndPostsSound()
	{
		var runner = Make<UIRoot>();
		var parent = new GameObject("p").transform;
		parent.position = Vector3.right;
		var fx = new VisualEffect { Prefab = new GameObject("Fx").AddComponent<Spawned>().gameObject, Parent = parent, StartDelay = 0.1f, EndDelay = 0.2f, SoundEvent = "Boom" };
		bool done = false;
		Spawned.All.Clear();
		runner.StartCoroutine(Wait(fx.Run(), () => done = true));
		// Nothing spawns before the 0.1 s start delay. By 0.15 s the copy sits under Parent at its
		// position and Boom is posted, and the run finishes within the 0.2 s end delay.
		Engine.Run(0.05f);
		Assert.Empty(Spawned.All);
		Engine.Run(0.1f);
		var spawned = Spawned.All[0].transform;
		Assert.True(spawned.parent == parent && spawned.position == Vector3.right);
		Assert.Equal(new[] { "Boom" }, Fabric.EventManager.Instance.PostedEvents);
		Assert.False(done);
		Assert.True(Engine.RunUntil(() => done, 0.2f));
	}

	static IEnumerator Wait(IEnumerator e, System.Action then) { yield return e; then(); }

	[Fact]
	public void FxGivesOneRandomColourAndDestroysItself()
	{
		var fx = Make<Utilities_Fx>();
		fx.all_fx = new[] { Make<ParticleSystem>(), Make<ParticleSystem>() };
		fx.random_initial_color = true; fx.selfdestruct_in = 0.1f;
		Engine.Step();
		// Both systems share one start colour picked from the six listed. The 0.1 s self-destruct
		// has run by 0.2 s.
		Assert.Equal(fx.all_fx[0].startColor, fx.all_fx[1].startColor);
		Assert.Contains(fx.all_fx[0].startColor, new[] { Color.cyan, Color.green, Color.magenta, Color.yellow, Color.blue, Color.red });
		Engine.Run(0.2f);
		Assert.True(fx == null);
	}

	[Fact]
	public void PlayerSpawnsPrefabAtRayOriginOncePerPress()
	{
		var cam = Make<Camera>();
		var p = Make<_Player>();
		p.test_prefab = new GameObject("Shot").AddComponent<Spawned>().gameObject;
		Spawned.All.Clear();
		Engine.MousePosition = new Vector3(50, 60, 0);
		Engine.SetMouseButton(0, true);
		// Holding the button over two frames spawns one shot at the ray origin's x and y, with z
		// fixed at -5. A release followed by a new press spawns a second shot.
		Engine.Step(); Engine.Step();
		var origin = cam.ScreenPointToRay(Engine.MousePosition).origin;
		Assert.Single(Spawned.All);
		Assert.True(Spawned.All[0].transform.position == new Vector3(origin.x, origin.y, -5));
		Engine.SetMouseButton(0, false); Engine.Step();
		Engine.SetMouseButton(0, true); Engine.Step();
		Assert.Equal(2, Spawned.All.Count);
	}
}
