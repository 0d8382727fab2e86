/*
 * Race tests mostly start from Play.Race, which sets two laps and level 1, loads Level1 and waits
 * 6.1 s so the countdown is over. They then place, drive and trigger cars by name and check what
 * the race scripts did. A place line gives a position and a yaw, and the course is the circle
 * behind Leg, so remaining distances are checked as whole multiples of it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
	// Eight legs of the circle's chord: 2 x 120 x sin(22.5 degrees).
	const float Leg = 91.8440f;

	/// <summary>
	/// The label steps through 3, 2, 1 and GO! every 1.5 s. The cars stay disabled until 1.5 s
	/// after GO!, when the label hides.
	/// </summary>
	[Fact]
	public void CountdownHoldsEveryCarUntilGoThenReleases()
	{
		Game g = Play.Run("load Level1", "wait 0.1");
		Text count = g.Get<Text>("Countdown");
		Assert.Equal("3", count.text);
		foreach (string label in new[] { "2", "1", "GO!" })
		{
			g.Run("wait 1.5");
			Assert.Equal(label, count.text);
		}
		Assert.False(g.Get<RCCCarControllerV2>("Player").enabled);
		Assert.False(g.Get<AIC>("AI4").enabled);
		g.Run("wait 1.5");
		Assert.False(count.enabled);
		Assert.True(g.Get<RCCCarControllerV2>("Player").enabled);
		Assert.All(new[] { "AI1", "AI2", "AI3", "AI4" }, ai => Assert.True(g.Get<AIC>(ai).enabled));
	}

	/// <summary>
	/// At the start AI3 aims at waypoint 0 with a steer angle between -30 and -5 and motor torque
	/// 1500. Placing it at 70, -90, within 35 of the waypoint, moves it on to waypoint 1 after one
	/// 0.02 s step.
	/// </summary>
	[Fact]
	public void AIDriverSteersToItsWaypointAndMovesOnWithin35()
	{
		Game g = Play.Race("wait 0.04");
		AIC ai = g.Get<AIC>("AI3");
		Assert.Equal(0, ai.currentWaypoint);
		Assert.InRange(ai.FrontLeftWheelCollider.steerAngle, -30f, -5f);
		Assert.Equal(1500, ai.RearLeftWheelCollider.motorTorque);
		Assert.Equal(0.35f, ai.FrontLeftWheelTransform.position.y, 2);
		g.Run("place AI3 70 0.5 -90 45");
		g.Run("wait 0.02");
		Assert.Equal(1, ai.currentWaypoint);
	}

	/// <summary>
	/// Index 7 is the last of eight, so the next step must wrap to 0.
	/// </summary>
	[Fact]
	public void AIDriverWrapsAfterTheLastWaypoint()
	{
		Game g = Play.Race();
		AIC ai = g.Get<AIC>("AI1");
		ai.currentWaypoint = 7;
		g.Run("wait 0.02");
		Assert.Equal(0, ai.currentWaypoint);
	}

	/// <summary>
	/// Speed 30 in gear 0 shifts up to 1, and speed 2 in gear 3 drops to 0. At 0.4 s the change is
	/// still pending with changingGear set; by 0.6 s it is done.
	/// </summary>
	[Theory]
	[InlineData(30, 0, 1)]
	[InlineData(2, 3, 0)]
	public void GearChangesTakeHalfASecond(float speed, int gear, int shifted)
	{
		Game g = Play.Race();
		AIC ai = g.Get<AIC>("AI3");
		ai.currentGear = gear;
		g.Run("drive AI3 " + speed);
		g.Run("wait 0.4");
		Assert.Equal(gear, ai.currentGear);
		Assert.True(ai.changingGear);
		g.Run("wait 0.2");
		Assert.Equal(shifted, ai.currentGear);
	}

	/// <summary>
	/// Staying in the zone sets front brakes of 1e9 and 1e8, and after the exit they fall back to
	/// 10.
	/// </summary>
	[Fact]
	public void BrakeZoneHoldsTheWheelsUntilExit()
	{
		Game g = Play.Race("trigger stay AI3 BrakeZone", "wait 0.02");
		AIC ai = g.Get<AIC>("AI3");
		Assert.Equal(1e9f, ai.FrontLeftWheelCollider.brakeTorque);
		Assert.Equal(1e8f, ai.FrontRightWheelCollider.brakeTorque);
		g.Run("trigger exit AI3 BrakeZone");
		g.Run("wait 0.02");
		Assert.Equal(10f, ai.FrontLeftWheelCollider.brakeTorque);
	}

	// The second obstacle blocks all three front rays, and the face it shows the car turns to the
	// car's right.
	[Theory]
	[InlineData("30 0.5 -122.5 90")]
	[InlineData("30 0.5 -124 -45")]
	public void AIDriverSteersAwayFromAnObstacle(string obstacle)
	{
		// AI4 stands in AI3's path in one of two poses, and AI3's front wheel must steer 10 in
		// both.
		Game g = Play.Race("place AI4 " + obstacle, "wait 0.02");
		Assert.Equal(10f, g.Get<AIC>("AI3").FrontLeftWheelCollider.steerAngle);
	}

	/// <summary>
	/// Bodies move only where the host puts them, so AI3 makes no progress in 10.5 s and must
	/// reappear at WP3 to within 0.01.
	/// </summary>
	[Fact]
	public void StuckAIRespawnsAtThePreviousWaypoint()
	{
		Game g = Play.Race();
		g.Get<AIC>("AI3").currentWaypoint = 3;
		g.Run("wait 10.5");
		Vector3 respawn = g.Find("AI3").transform.position;
		Assert.Equal(0f, Vector3.Distance(respawn, g.Find("WP3").transform.position), 2);
	}

	/// <summary>
	/// With two laps, the first enter and exit counts as one crossing, so AI3 keeps racing. The
	/// second enter finishes it in first place with 00:03, and incre becomes 1.
	/// </summary>
	[Fact]
	public void AIFinishesAfterTotalLapCrossings()
	{
		Game g = Play.Race("trigger enter AI3 LapLine", "trigger exit AI3 LapLine", "wait 3");
		ranksinlap table = g.Get<ranksinlap>("Race");
		Assert.True(g.Get<AIC>("AI3").enabled);
		Assert.Null(table.rank[0]);
		g.Run("trigger enter AI3 LapLine");
		Assert.False(g.Get<AIC>("AI3").enabled);
		Assert.Equal("AI3", table.rank[0]);
		Assert.Equal("00:03", table.time[0]);
		Assert.Equal(1, table.incre);
	}

	[Fact]
	public void AIRemainingDistanceDropsByEachLegReached()
	{
		Game g = Play.Race("wait 0.02");
		calculatedist distance = g.Get<calculatedist>("AI3");
		// Seven legs remain from the start: 7 × 91.844 ≈ 642.9. At 84, -84, about 118.8 from the
		// centre, one leg fewer remains.
		Assert.Equal(7 * Leg, distance.dist, 1);
		g.Run("place AI3 84 0.5 -84 45");
		g.Run("wait 0.02");
		Assert.Equal(6 * Leg, distance.dist, 1);
	}

	/// <summary>
	/// Crossing the line adds a lap of eight legs to the seven left: 15 × 91.844 ≈ 1377.7.
	/// </summary>
	[Fact]
	public void AILapAddsAPathLengthAtTheLine()
	{
		Game g = Play.Race("trigger enter AI3 LapLine");
		Assert.Equal(15 * Leg, g.Get<calculatedist>("AI3").dist, 1);
	}

	[Fact]
	public void PlayerRemainingDistanceDropsByEachCheckpointReached()
	{
		Game g = Play.Race("wait 0.02");
		democheck distance = g.Get<democheck>("Player");
		Assert.Equal(7 * Leg, distance.dist, 1);
		g.Run("place Player 84 0.5 -84 45");
		g.Run("wait 0.02");
		Assert.Equal(6 * Leg, distance.dist, 1);
		Assert.Equal(2, distance.currentpath);
	}

	/// <summary>
	/// Speed 20 reads 20 × 3.6 = 72, with 71 allowed for rounding. The two crossings 3.5 s apart
	/// save a best lap of 00:03, and first place pays 2000 and sets UnlockLevel 1.
	/// </summary>
	[Fact]
	public void PlayerFinishesTakesItsPlaceSavesBestLapAndIsPaid()
	{
		Game g = Play.Race("drive Player 20", "wait 0.1");
		Assert.InRange(int.Parse(g.Get<Text>("SpeedText").text), 71, 72);
		g.Run("trigger enter Player LapLine");
		g.Run("wait 3.5");
		Assert.Equal("2 / 2", g.Get<Text>("LapText").text);
		g.Run("trigger enter Player LapLine");
		g.Run("wait 0.02");
		ranksinlap table = g.Get<ranksinlap>("Race");
		Assert.True(g.Shown("Results"));
		Assert.Equal("Player", table.rank[0]);
		Assert.Equal("00:10", table.time[0]);
		Assert.False(g.Get<RCCCarControllerV2>("Player").enabled);
		Assert.Equal(5000f, g.Get<RCCCarControllerV2>("Player").RearLeftWheelCollider.brakeTorque);
		Assert.Equal("00:03", PlayerPrefs.GetString("Level1Best"));
		Assert.Equal(2000, PlayerPrefs.GetInt("NewMoney"));
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockLevel"));
	}

	/// <summary>
	/// Each AI ahead crosses the line twice and finishes before the player. One ahead puts the
	/// player second for 1500 and unlock 1; two ahead put it third for 700 and no unlock.
	/// </summary>
	[Theory]
	[InlineData(1, 1500, 1)]
	[InlineData(2, 700, 0)]
	public void PrizeAndUnlockFollowThePlace(int aheadOfPlayer, int prize, int unlock)
	{
		Game g = Play.Race();
		for (int i = 1; i <= aheadOfPlayer; i++)
		{
			g.Run("trigger enter AI" + i + " LapLine");
			g.Run("trigger enter AI" + i + " LapLine");
		}
		g.Run("trigger enter Player LapLine");
		g.Run("trigger enter Player LapLine");
		g.Run("wait 0.02");
		Assert.Equal(aheadOfPlayer + 1, g.Get<ranking>("Race").currentRank);
		Assert.Equal(prize, PlayerPrefs.GetInt("NewMoney"));
		Assert.Equal(unlock, PlayerPrefs.GetInt("UnlockLevel"));
	}

	[Fact]
	public void NoBestTimeIsSavedForALevelOutsideOneToNine()
	{
		// CurrentLevel 0 still shows the results but must write no key ending in Best.
		Game g = Play.Race("pref CurrentLevel 0", "trigger enter Player LapLine", "trigger enter Player LapLine");
		Assert.True(g.Shown("Results"));
		Assert.DoesNotContain(UnityEngine.EngineHost.Prefs.Keys, key => key.EndsWith("Best"));
	}

	[Fact]
	public void LapTimerKeepsTheFastestLap()
	{
		// After the first crossing the laps take 5.5 s and 8.3 s. The best reads 00:05, so 5.5 s
		// is not rounded up.
		Game g = Play.Race("pref TotalLap 3", "wait 4.4", "trigger enter Player LapLine", "wait 5.5", "trigger enter Player LapLine", "wait 8.3", "trigger enter Player LapLine");
		Assert.Equal("00:05", g.Get<lapTimer>("Player").Best);
	}

	[Fact]
	public void WrongWaySignShowsOnlyWhileFacingAway()
	{
		Game g = Play.Race("wait 0.02");
		Assert.False(g.Shown("WrongWay"));
		// At 6, -120, yaw 270 faces against the course and yaw 90 faces along it.
		g.Run("place Player 6 0.5 -120 270");
		g.Run("wait 0.02");
		Assert.True(g.Shown("WrongWay"));
		g.Run("place Player 6 0.5 -120 90");
		g.Run("wait 0.02");
		Assert.False(g.Shown("WrongWay"));
	}
}
