/*
 * Checks office-level rules through the GameTest harness. Angle clamping is tested directly as a
 * static call. The other tests start office2, drive input or fields with Do command strings, then
 * read component state. Each scene test calls Start before any Obj or Get lookup and waits briefly
 * before asserting.
 */
using UnityEngine;
using Xunit;

/// The rules and branches that the office jobs rest on.
public class RuleTests : GameTest
{
	[Fact]
	public void ClampAngleWrapsOneTurnThenClamps()
	{
		// -370 gains one turn to -10, which is inside the range. -730 gains only one turn to -370,
		// so it clamps to -360.
		Assert.Equal(-10f, RotationMotor.ClampAngle(-370f, -360f, 360f));
		Assert.Equal(10f, RotationMotor.ClampAngle(370f, -360f, 360f));
		Assert.Equal(-360f, RotationMotor.ClampAngle(-730f, -360f, 360f));
		Assert.Equal(70f, RotationMotor.ClampAngle(100f, -70f, 70f));
	}

	[Fact]
	public void MouseXAndYLookIsClampedInPitch()
	{
		Start("office2", "", true);
		Obj("Main Camera").GetComponents<RotationMotor>()[0].axes = RotationMotor.rotationAxes.MouseXAndY;
		Do("wait 0.1", "mouse 0 1", "wait 1", "mouse 0 0", "wait 0.02");
		// eulerAngles reports pitch in 0 to 360, so 290 here stands for -70 degrees after a second
		// of upward mouse.
		Assert.Equal(290f, Obj("Main Camera").transform.localRotation.eulerAngles.x, 1);
	}

	[Fact]
	public void FearLevelsKeepTheLevelInTheGapAndGiveBoundsToTheLowerLevel()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		ShakeOMeter fear = Get<ShakeOMeter>("Main Camera");
		// Order matters because the level depends on the previous one. 0.2 reads Frightened when
		// coming down from 0.5 but Normal when rising from 0.1.
		var steps = new (float magnitude, ShakeOMeter.emotionLevels level, float heartRate)[]
		{
			(0.8f, ShakeOMeter.emotionLevels.Insanity, 0.5f), (0.75f, ShakeOMeter.emotionLevels.Terrified, 1f),
			(0.5f, ShakeOMeter.emotionLevels.Frightened, 2f), (0.2f, ShakeOMeter.emotionLevels.Frightened, 2f),
			(0.1f, ShakeOMeter.emotionLevels.Normal, 3f), (0.2f, ShakeOMeter.emotionLevels.Normal, 3f)
		};
		foreach (var step in steps)
		{
			fear.shakeMagnitude = step.magnitude;
			Obj("Main Camera").SendMessage("SetLevelOfFrightness");
			Assert.Equal(step.level, fear.levelOfFrightness);
			Assert.Equal(step.heartRate, fear.heartRate);
		}
	}

	[Fact]
	public void WalkingStopsWhileHidingOrGameOver()
	{
		Start("office2", "", true);
		Do("wait 0.1", "hold w");
		// With w held throughout, each flag is set alone and cleared before the next, so renewed
		// movement shows that flag alone stopped it.
		foreach (string flag in new[] { "Init.gameOver", "Init.hidingMode", "EnvironmentHiding.isHiding" })
		{
			Do("set " + flag + " true");
			float z = Obj("Player").transform.position.z;
			Do("wait 0.5");
			Assert.Equal(z, Obj("Player").transform.position.z);
			Do("set " + flag + " false", "wait 0.1");
			Assert.NotEqual(z, Obj("Player").transform.position.z);
		}
	}

	[Fact]
	public void LockedDrawerOnlyHighlightsRedAndSequencesBlockDoors()
	{
		Start("office2", "", true);
		Do("wait 0.1");
		Turn(165f);
		DrawerInstance drawer = Get<DrawerInstance>("desk_drawer_locked");
		Assert.Equal(Color.red, Get<HighlightableObject>("desk_drawer_locked").color);
		Do("click 512 384", "wait 0.5");
		Assert.False(drawer.isOpen || drawer.open || drawer.isInteracting);

		Turn(225f);
		Assert.True(Get<HighlightableObject>("door_office").on);
		// Setting animationSequence removes the door highlight, and a click at the same point then
		// leaves the door shut.
		Do("set Init.animationSequence true", "wait 0.1");
		Assert.False(Get<HighlightableObject>("door_office").on);
		Do("click 512 384", "wait 0.1");
		Assert.False(Get<DoorInstance>("door_office").isOpen);
	}
}
