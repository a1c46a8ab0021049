/*
 * Drives a running game through Play, whose Do method takes text commands such as drag, tap,
 * click, wait and screen, and then checks the camera's transform and small scene effects. One test
 * steps the host one Host.Step at a time to watch the player's path, and another counts storm
 * flash frames the same way.
 */
using UnityEngine;
using Xunit;

// camera and small effects
public class CameraTests
{
	static Transform Cam => Camera.main.transform;

	[Fact]
	public void InPortraitTheCameraScrollsWithADragWithinItsLimits()
	{
		using var p = Play.Resumed(null, true);
		Assert.True(CameraCont.use.scrollStat);
		p.Do("drag 400 600 300 600");
		// Precision 1 rounds both sides to one decimal, so any x from about 0.95 to 1.05 passes.
		Assert.Equal(0.97f, Cam.position.x, 1);
		p.Do("drag 600 600 100 600");
		p.Do("wait 2");
		Assert.Equal(2.5f, Cam.position.x, 1);
	}

	[Fact]
	public void TheShopMovesTheCameraThereAndBack()
	{
		using var p = Play.Resumed();
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Computer");
		p.Do("click Shop");
		Assert.Equal(new Vector3(-2.475f, 0.63f, -5.11f), Cam.position);
		Assert.Equal(264.8f, Cam.eulerAngles.y, 1);
		p.Do("click Back");
		p.Do("wait 1");
		Assert.Equal(new Vector3(0, 1.5f, -12.95f), Cam.position);
	}

	[Fact]
	public void FiguresAndTheNameTagFaceTheCamera()
	{
		using var p = Play.Resumed();
		Play.C.figures[0].SetFigure(0);
		p.Do("wait 1");
		var figure = Play.C.figures[0].transform;
		Vector3 d = Cam.position - figure.position;
		// The expected yaw is the bearing from figure to camera in degrees, moved into 0..360 as
		// eulerAngles reports it: a camera straight down -z gives Atan2(0, -1) = 180.
		Assert.Equal((System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI + 360) % 360, figure.eulerAngles.y, 1);
		p.Do("tap Floor 3 0 -6");
		p.Do("wait 2");
		Assert.Equal(-1, GameObject.Find("NameTag").transform.localScale.x);
	}

	[Fact]
	public void ThePersonWalksAroundTheTable()
	{
		using var p = Play.Resumed();
		// pressed as `tap Floor -3 0 -3` presses, on a way past the table's corner; each frame of the walk seen
		var to = new Vector3(-3, 0, -3);
		// Press is used instead of the tap command so the loop below can check the player's
		// position after every single step.
		Engine.Press(GameObject.Find("Floor").GetComponent<Collider>(), to, Camera.main.WorldToScreenPoint(to));
		for (int i = 0; i < 40; i++)
		{
			p.Host.Wait(Host.Step);
			Vector3 at = Play.C.player.transform.position;
			Assert.False(at.x > -2 && at.z > -4);
		}
		Assert.Equal(-3, Play.C.player.transform.position.z, 1);
	}

	[Fact]
	public void TheThunderstormFlashesTheFPSCounterCountsTheLampSwingsAndInfoTells()
	{
		using var p = Play.Resumed();
		var storm = Play.C.weather[3].obj;
		storm.SetActive(true);
		var flash = storm.GetComponent<Thunderstorm>().r;
		int lit = 0;
		// Over 400 steps the flash renderer must be on for 2 to 20 of them.
		for (int i = 0; i < 400; i++) { p.Host.Wait(Host.Step); if (flash.enabled) lit++; }
		Assert.InRange(lit, 2, 20);
		Assert.Contains("FPS: 20", p.Do("screen"));
		p.Do("tap Lamp");
		var swing = GameObject.Find("Lamp").GetComponent<Animation>();
		Assert.Equal("hitLamp", swing.current);
		p.Do("wait 3");
		Assert.Equal("lamp", swing.current);
		Assert.Contains("Tap the floor to walk", p.Do("tap Calendar"));
	}
}
