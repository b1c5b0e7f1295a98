using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	static Touch Moved(float x, float dx) { return new Touch { phase = TouchPhase.Moved, position = new Vector2(x, 360), deltaPosition = new Vector2(dx, 0) }; }

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void LevelCameraZoomsWithAPinchPansWithOneTouchAndShakes()
	{
		StartStory(5);
		Transform cam = Camera.main.transform;
		// The manager adds the touch camera on the default (Android) platform and removes itself.
		Assert.NotNull(cam.GetComponent<TDCameraTouch>());
		Assert.Null(cam.GetComponent<TDCameraManager>());
		// 1280x720 is 16:9: the camera opens fully zoomed out at (22, 22.5, 10).
		AssertNear(new Vector3(22, 22.5f, 10), cam.position);

		// Fingers spreading lower the camera by 0.5 a frame.
		Host.SetTouches(Moved(500, -10), Moved(780, 10));
		Host.RunFrames(3);
		AssertNear(new Vector3(22, 21, 10), cam.position);

		// One finger dragged right by 20 pixels a frame moves z by -1 from the second moved frame;
		// at this height x is held at 16.
		Host.SetMousePosition(new Vector3(640, 360));
		Host.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(640, 360) });
		Host.Frame();
		for (int x = 660; x <= 700; x += 20)
		{
			Host.SetMousePosition(new Vector3(x, 360));
			Host.SetTouches(Moved(x, 20));
			Host.Frame();
		}
		AssertNear(new Vector3(16, 21, 8), cam.position);

		// Fingers closing raise the camera by 0.5, sliding x and z toward the opening spot.
		Host.SetTouches(Moved(500, 10), Moved(780, -10));
		Host.Frame();
		AssertNear(new Vector3(18, 21.5f, 8.667f), cam.position);

		// The shake starts after a second, with touch input off, and ends where it began.
		Host.SetTouches();
		Vector3 before = cam.position;
		Camera.main.GetComponent<TDCamera>().Shake();
		Host.RunSeconds(1.5f);
		Assert.False(cam.GetComponent<TDCameraTouch>().enabled);
		Assert.NotEqual(before, cam.position);
		Host.RunSeconds(0.7f);
		Assert.True(cam.GetComponent<TDCameraTouch>().enabled);
		AssertNear(before, cam.position);
		AssertNoErrors();
	}

	[Fact]
	public void DesktopCameraOrbitsAndZoomsAroundTheOriginThatEdgesAndKeysScroll()
	{
		// PlatformType is always Android, so a desktop manager logs the mismatch and adds no script;
		// the desktop camera is added as the manager would add it on a desktop.
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<TDCameraManager>().type = TDCameraManager.CameraType.Desktop;
		Assert.Contains("Error: Level manager platform is different from camera type!", Host.Log);
		Assert.Null(cam.GetComponent<TDCamera>());
		Assert.NotNull(cam.GetComponent<TDCameraManager>());
		cam.AddComponent<TDCameraPC>();
		GameObject origin = new GameObject("Origin");
		origin.tag = "Origin";
		origin.AddComponent<Renderer>();
		origin.AddComponent<TDCamOrigin>();
		Assert.False(origin.renderer.enabled);
		Host.SetMousePosition(new Vector3(640, 360));
		Host.Frame();
		AssertNear(new Vector3(10.5f, 0, 10.5f), origin.transform.position);
		AssertNear(new Vector3(40, 0, 0), cam.transform.eulerAngles);
		Assert.Equal(15f, Vector3.Distance(cam.transform.position, origin.transform.position), 3);

		// The wheel zooms between 10 and 15.
		Host.SetAxis("Mouse ScrollWheel", 0.4f);
		Host.Frame();
		Assert.Equal(13f, Vector3.Distance(cam.transform.position, origin.transform.position), 3);
		Host.RunFrames(3);
		Assert.Equal(10f, Vector3.Distance(cam.transform.position, origin.transform.position), 3);
		Host.SetAxis("Mouse ScrollWheel", 0);

		// The mouse at the top edge, then the S key, scroll the origin at 10 units a second.
		Host.SetMousePosition(new Vector3(640, 715));
		Host.RunSeconds(0.5f);
		AssertNear(new Vector3(10.5f, 0, 15.5f), origin.transform.position);
		Host.SetMousePosition(new Vector3(640, 360));
		Host.SetKey(KeyCode.S, true);
		Host.RunSeconds(0.2f);
		Host.SetKey(KeyCode.S, false);
		AssertNear(new Vector3(10.5f, 0, 13.5f), origin.transform.position);

		// Space flies to the overview spot and back.
		Host.SetKey(KeyCode.Space, true);
		Host.RunSeconds(0.4f);
		Host.SetKey(KeyCode.Space, false);
		AssertNear(new Vector3(18, 0, -5), origin.transform.position);
		Host.SetKey(KeyCode.Space, true);
		Host.RunSeconds(0.4f);
		AssertNear(new Vector3(10.5f, 0, 13.5f), origin.transform.position);

		// The right button orbits: yaw grows by mouse X times 25 times the distance (10) times
		// 0.02, pitch by mouse Y times -2.4; without the button the axes do nothing.
		Host.SetMouseButton(1, true);
		Host.SetAxis("Mouse X", 2);
		Host.SetAxis("Mouse Y", -5);
		Host.Frame();
		AssertNear(new Vector3(52, 10, 0), cam.transform.eulerAngles);
		Host.SetMouseButton(1, false);
		Host.Frame();
		AssertNear(new Vector3(52, 10, 0), cam.transform.eulerAngles);
		AssertNear(origin.transform.position + cam.transform.rotation * new Vector3(0, 0, -10), cam.transform.position);
	}
}
