/*
 * Drives the game the way the console host does: each test loads Splash, sends a mode click
 * through Game.Do, then mixes commands and waits while checking the PlayArea, the car and
 * PlayerPrefs. Time moves only through "wait" commands in 0.02-second frames, so pairs of waits
 * sit just short of and just past each expected moment. PlayerPrefs is never reset, so stored
 * counts are compared with a value read earlier in the same test.
 */
using System;
using UnityEngine;
using Xunit;

// One class: the engine's state is shared, so the tests run one after another.
public class GameTests
{
	/// <summary>
	/// Game.play is set only when Loading is loaded, so this returns null unless the click led
	/// there.
	/// </summary>
	static PlayArea Play(string modeClick)
	{
		Game.Load("Splash");
		Game.Do(modeClick);
		return Game.play;
	}
	static bool Steering=>Game.car.GetComponent<RCCCarControllerV2>().isSteerControl;
	static bool[] CheckPoints(PlayArea play)=>Array.ConvertAll(play.levelPoint,p=>p.gameObject.activeSelf);
	/// <summary>
	/// Assert.Single fails unless exactly one level group is active; its position picks the
	/// expected limit in seconds, so the third group gives 350.
	/// </summary>
	static int Limit(PlayArea play)=>new[]{300,320,350,400,450}[Array.IndexOf(play.levelGroup,Assert.Single(play.levelGroup,g=>g.gameObject.activeSelf))];

	[Fact]
	public void ModeSelectStoresModeAndLoadsScenes()
	{
		Play("freeModeClick");
		Assert.Equal(1,PlayerPrefs.GetInt("GameMode"));
		Assert.Equal("Loading",Game.level);
		Play("timeModeClick");
		Assert.Equal(0,PlayerPrefs.GetInt("GameMode"));
		Game.Load("Splash");
		// Captured before backClick so the check shows this menu was destroyed, even though the
		// reloaded Splash builds a new one.
		var menu=GameObject.Find("Menu");
		Game.Do("backClick");
		Assert.False(menu);
		Assert.Equal("Splash",Game.level);
	}

	[Fact]
	public void FreeModeCountsUpAndRunsOutOfFuel()
	{
		var play=Play("freeModeClick");
		Game.Do("wait 2.5");
		Assert.Equal("00 : 02",play.timeText.text);
		Assert.True(play.fuleImage.fillAmount<1);
		play.fuleImage.fillAmount=0.003f;
		Game.Do("wait 1");
		Assert.False(play.mainCanvas.enabled);
		Assert.True(play.lowFuleCanvas.enabled);
	}

	[Fact]
	public void TimeModeCountsDownFromTheLevelLimitToTimesUp()
	{
		var play=Play("timeModeClick");
		int limit=Limit(play);
		// Load already ran one frame, so a 300-second limit shows 299 seconds as "04 : 59".
		Assert.Equal($"{(limit-1)/60:00} : {(limit-1)%60:00}",play.timeText.text);
		Assert.Equal(play.CarPositionTime[0],Game.car.transform.position);
		Assert.Equal(new[]{true,false,false},CheckPoints(play));
		// At 0.1 s short of the limit, steering is still on; 0.2 s more crosses it.
		Game.Do($"wait {limit-0.1}");
		Assert.True(Steering);
		Game.Do("wait 0.2");
		Assert.False(Steering);
		Assert.False(play.mainCanvas.enabled);
		Assert.True(play.timesUpCanvas.enabled);
		Assert.True(play.timeUpAnimation.IsPlaying("timeUpCanvas"));
	}

	[Fact]
	public void CheckPointsLeadToLevelComplete()
	{
		var play=Play("timeModeClick");
		Game.Do("EnableDisable");
		Assert.Equal(new[]{false,true,false},CheckPoints(play));
		Game.Do("EnableDisable");
		Assert.False(play.timeLevelCompleteCanvas.enabled);
		// The third EnableDisable, with about four seconds left, is expected to finish the level
		// with one star, and waiting past the limit afterwards must not show times-up.
		Game.Do($"wait {Limit(play)-4}");
		Game.Do("EnableDisable");
		Assert.True(play.timeLevelCompleteCanvas.enabled);
		Assert.False(play.mainCanvas.enabled);
		Assert.True(play.levelCpmpleteAnimtion.IsPlaying("LevelComplete"));
		Assert.Same(play.oneStar,play.starImage.texture);
		Assert.False(Steering);
		Game.Do("wait 5");
		Assert.False(play.timesUpCanvas.enabled);
	}

	[Fact]
	public void PauseAndResume()
	{
		var play=Play("timeModeClick");
		Game.Do("pauseClick");
		Assert.False(play.mainCanvas.enabled);
		Assert.True(play.pauseAlert.enabled);
		Assert.False(Game.siren.isPlaying);
		// The pause reaches the time scale between 0.7 and 0.9 seconds after the click.
		Game.Do("wait 0.7");
		Assert.Equal(1,Time.timeScale);
		Game.Do("wait 0.2");
		Assert.Equal(0,Time.timeScale);
		Game.Do("resumeClick");
		Assert.Equal(1,Time.timeScale);
		Assert.True(Game.siren.isPlaying);
		Game.Do("wait 0.9");
		Assert.True(play.mainCanvas.enabled);
		Assert.False(play.pauseAlert.enabled);
		Assert.True(Steering);
	}

	[Fact]
	public void RestartAndHome()
	{
		var play=Play("timeModeClick");
		var sound=GameObject.Find("ForSound").transform;
		// ForSound survives scene loads, so restartClick is first called directly to check that it
		// unparents it from the camera before Do reloads the scene.
		Assert.Same(Camera.main.transform,sound.parent);
		play.restartClick();
		Assert.Null(sound.parent);
		Game.Do("restartClick");
		Assert.False(play);
		Assert.Equal("Loading",Game.level);
		Game.Do("homeClick");
		Assert.Equal("Splash",Game.level);
		Assert.False(Game.siren.isPlaying);
	}

	[Fact]
	public void BoosterAndFlyingThroughTheButtons()
	{
		var play=Play("timeModeClick");
		var body=Game.car.GetComponent<Rigidbody>();
		Game.Do("wait 0.6");
		Game.Do("BoosterClick");
		// From zero velocity and identity rotation, the booster's 20 goes wholly along +z.
		Assert.Equal(new Vector3(0,0,20),body.velocity);
		Game.Do("FlyingClick");
		Assert.True(Game.car.GetComponent<DriveMe>().IsFlyCar);
		Assert.False(body.useGravity);
		Assert.True(body.velocity.y>0);
		Assert.False(Steering);
		foreach(var command in new[]{"pauseClick","wait 1","resumeClick","wait 1"})
			Game.Do(command);
		Assert.True(play.mainCanvas.enabled);
		Assert.False(Steering);
		Game.Do("FlyingClick");
		Assert.True(body.useGravity);
		Assert.True(Steering);
	}

	[Fact]
	public void CoinsAddAHundredEach()
	{
		Play("timeModeClick");
		int coins=PlayerPrefs.GetInt("MainCoin");
		Game.Do("CoinCount");
		Game.Do("CoinCount");
		Assert.Equal(coins+200,PlayerPrefs.GetInt("MainCoin"));
	}

	[Fact]
	public void LevelFailShowsItsCanvasAfterTwoSeconds()
	{
		var play=Play("timeModeClick");
		Game.Do("callGameOver");
		Assert.False(play.mainCanvas.enabled);
		Assert.False(Steering);
		Game.Do("wait 1.9");
		Assert.False(play.LevelFail.enabled);
		Game.Do("wait 0.2");
		Assert.True(play.LevelFail.enabled);
		Assert.True(play.levelFailAnimation.IsPlaying("levelFailCanvas"));
	}

	[Fact]
	public void WheelFollowsSteerAngleAndRpm()
	{
		Play("timeModeClick");
		var wheel=Game.wheel;
		wheel.correspondingCollider.steerAngle=90;
		wheel.correspondingCollider.rpm=0;
		wheel.rotationValue=0;
		Game.Do("wait 0.1");
		Assert.Equal("(1.0, 0.0, 0.0)",wheel.transform.forward.ToString());
		wheel.correspondingCollider.rpm=100;
		Game.Do("wait 1");
		// 100 rpm is 100 × 360 / 60 = 600 degrees per second, so one second adds 600.
		Assert.Equal(600,wheel.rotationValue,1);
	}

	[Fact]
	public void SkidMarkGoesThreeSecondsAfterItsTime()
	{
		Play("timeModeClick");
		// Load set destryAfter to 1, yet the mark is expected to last past 3.9 s and be gone by
		// 4.1 s.
		Game.Do("wait 3.9");
		Assert.True(Game.skid);
		Game.Do("wait 0.2");
		Assert.False(Game.skid);
	}
}
