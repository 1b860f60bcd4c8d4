// Job 17: the small parts, as the example's loading screen and play scene carry them.
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	[Fact]
	public void LoadingIconTurnsFiveDegreesEachFrame() {
		Engine.LoadLevel(0);
		Transform icon = Find("LoadingIcon").transform;
		Engine.Frame();
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(345f, icon.localEulerAngles.z, 2);
	}

	[Fact]
	public void PlaySceneParts() {
		string printed = Printed(() => EnterStage(1, 1));
		// EnemyDetectionPoint logs its line beside UIEnemy's for each of wave 1's two soldiers.
		Assert.Equal(4, printed.Split("Yahoo").Length - 1);

		// CombineMeshScript: the two walls are one mesh and collider on their parent, the parts hidden.
		Assert.Equal(8, Get<MeshCollider>("Walls").sharedMesh.vertices.Length);
		Assert.Null(GameObject.Find("WallNear"));
		RaycastHit hit;
		Assert.True(Physics.Raycast(new Ray(new Vector3(0, 5, 50), Vector3.right), out hit));
		Assert.Equal("Walls", hit.collider.name);
		Assert.Equal(20f, hit.point.x, 3);

		// TransparencyChanger: the soldiers' skin has faded in from clear.
		Assert.InRange(Get<SkinnedMeshRenderer>("Skin").material.color.a, 0.95f, 1f);

		// TouchController: a press before the touch to play is ignored, later ones set the flags.
		TouchManager touch = Singleton<TouchManager>.Instance;
		Input.touchCount = 1;
		Find("TouchPad").SendMessage("OnPress", true);
		Assert.False(touch.canTouch);
		Call("GameScene", "StartGame");
		Find("TouchPad").SendMessage("OnPress", true);
		Assert.True(touch.canTouch);
		Assert.Equal(0, touch.touchVal);
		Find("TouchPad").SendMessage("OnPress", false);
		Assert.False(touch.canTouch);

		// SelfDisable: a shot's blood faces the player and is gone half a second later.
		Call("Crosshair", "Shoot");
		Call("Crosshair", "ShootReleased");
		Assert.True(Find("Blood(Clone)").transform.forward.z < -0.9f);
		Wait(0.6f);
		Assert.Null(GameObject.Find("Blood(Clone)"));
		Assert.Empty(Engine.errors);
	}
}
