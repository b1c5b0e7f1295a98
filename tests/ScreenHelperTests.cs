using System;
using UnityEngine;
using Xunit;

public class ScreenHelperTests : GameTest
{
	/// <summary>Loads a scene of the objects built here, their fields set before they wake.</summary>
	static void Load(Action build)
	{
		Host.SceneBuilder = name => build();
		Host.LoadScene("helpers");
	}

	static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go.AddComponent<T>();
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void ScreenItemsResizeAndAnchorToTheCamera2DScreenAndLabelsBreakLines()
	{
		GameObject2D panel = null, item = null;
		Label2D label = null;
		Load(() =>
		{
			Add<Camera2D>("Camera2D", 10, 5, -10);
			panel = Add<GameObject2D>("panel", 0, 0, 2);
			panel.Resize = panel.Reposition = true;
			panel.itemWidth = 1000;
			panel.itemHeight = 500;
			panel.pivotScreen = GameObject2D.ScreenPosition.TopRight;
			panel.offsetPosition = new Vector2(-10, -20);
			GameObject labelGo = new GameObject("label");
			labelGo.transform.parent = panel.transform;
			labelGo.AddComponent<TextMesh>();
			label = labelGo.AddComponent<Label2D>();
			label.defaultWidth = 500;
			label.defaultHeight = 100;
			item = Add<GameObject2D>("item");
			item.Resize = item.Reposition = true;
			item.constrain = GameObject2D.ScreenConstraints.FitToScreen;
			item.offsetScale = 50;
			item.itemWidth = item.itemHeight = 100;
			item.pivotScreen = GameObject2D.ScreenPosition.ButtomLeft;
			item.offsetPosition = new Vector2(10, 10);
		});
		// 1280x720 around the camera at (10, 5): the top right is (16.4, 8.6); offsets are screen
		// percentages, the scale is 720 over the default height of 2500.
		AssertNear(new Vector3(15.12f, 7.16f, 2), panel.transform.position);
		AssertNear(new Vector3(0.288f, 0.288f, 1), panel.transform.localScale);
		Assert.Equal(new[] { 288, 144 }, new[] { panel.itemWidth, panel.itemHeight });
		Assert.Equal(new[] { 144, 29 }, new[] { label.itemWidth, label.itemHeight });
		AssertNear(panel.transform.position, panel.StartPosition3D);
		// Fitted to the screen, each side on its own, and half as large again.
		AssertNear(new Vector3(4.88f, 2.12f, 0), item.transform.position);
		AssertNear(new Vector3(0.96f, 0.432f, 1), item.transform.localScale);

		// A line breaks before the first space at least LengthMax - 1 characters into it.
		label.LengthMax = 10;
		label.Text = "aaaa bbbb cccc dddd eeee";
		Assert.Equal("aaaa bbbb\n cccc dddd\n eeee", label.GetComponent<TextMesh>().text);
		Assert.Equal("aaaa bbbb cccc dddd eeee", label.Text);
		// A highlight flashes five times, ending on the default colour.
		label.Highlight(Color.red);
		Assert.Equal(Color.red, label.TextColor);
		Host.RunSeconds(0.55f);
		Assert.Equal(Color.white, label.TextColor);
		Host.RunSeconds(0.5f);
		Assert.Equal(Color.red, label.TextColor);
		Host.RunSeconds(2.2f);
		Assert.Equal(Color.white, label.TextColor);
	}

	[Fact]
	public void ItemsWithoutAConstraintKeepTheirSizeButtonsTakeClicksAsEnabledAndSlidesIgnoreDragsComingIn()
	{
		UITDItem item = null;
		GameObject2D sprite = null;
		UITDButton shaker = null, button = null;
		UITDSlide slide = null;
		UITDButton Button(string name)
		{
			UITDButton b = Add<BoxCollider>(name).gameObject.AddComponent<UITDButton>();
			GameObject background = new GameObject("Background");
			background.transform.parent = b.transform;
			background.AddComponent<UISprite>();
			return b;
		}
		Load(() =>
		{
			Add<Camera2D>("Camera2D");
			item = Add<UITDItem>("item");
			item.constrain = UITDItem.ScreenConstraints.None;
			item.itemWidth = 300;
			item.itemHeight = 150;
			sprite = Add<GameObject2D>("sprite");
			sprite.Resize = true;
			sprite.constrain = GameObject2D.ScreenConstraints.None;
			sprite.itemWidth = 100;
			sprite.itemHeight = 50;
			shaker = Button("shaker");
			shaker.anim = UITDButton.Anim.ShakePosition;
			button = Button("button");
			slide = Add<UITDSlide>("slide");
			slide.infoBtns = new UITDItem[0];
		});
		// Without a screen constraint, items and sprites keep their design size.
		AssertNear(Vector3.one, item.transform.localScale);
		Assert.Equal(new[] { 300f, 150f }, new[] { item.itemWidth, item.itemHeight });
		AssertNear(Vector3.one, sprite.transform.localScale);
		Assert.Equal(new[] { 100, 50 }, new[] { sprite.itemWidth, sprite.itemHeight });

		// A drag while the slide comes in is ignored, so it settles where it came in.
		Host.SetMousePosition(new Vector3(640, 360, 0));
		Host.SetMouseButton(0, true);
		Host.Frame();
		Host.SetMousePosition(new Vector3(240, 360, 0));
		Host.RunFrames(5);
		Host.SetMouseButton(0, false);
		Host.RunSeconds(1.5f);
		Assert.Equal(0, slide.transform.localPosition.x, 1);

		// An untinted button takes clicks again once its shake is over.
		Assert.True(Host.Click(shaker.gameObject));
		Assert.False(Host.Click(shaker.gameObject));
		Host.RunSeconds(1);
		Assert.True(Host.Click(shaker.gameObject));
		// Shown again, a button stays clickable only while enabled.
		button.IsVisible = true;
		Assert.True(Host.Click(button.gameObject));
		button.IsEnable = false;
		button.IsVisible = true;
		Assert.False(Host.Click(button.gameObject));
		AssertNoErrors();
	}

	[Fact]
	public void DecorationsFollowTimeAndTheCamera()
	{
		Transform cloud = null, looker = null, building = null, tree = null;
		IndicatorAnim indicator = null;
		Animation animation = null;
		Load(() =>
		{
			Add<Camera>("Main Camera", 0, 0, -10).tag = "MainCamera";
			cloud = Add<Cloud>("cloud", 3, 2, 1).transform;
			looker = Add<LookAtCamera>("looker", 4, 0, 10).transform;
			building = Add<ScaleRelativeToCamera>("building", 5, 0, 20).transform;
			building.tag = "Building";
			tree = Add<ScaleRelativeToCamera>("tree", 0, 3, 30).transform;
			tree.localScale = new Vector3(2, 2, 2);
			SpriteRenderer sprite = Add<SpriteRenderer>("indicator");
			sprite.color = new Color(1, 1, 1, 0);
			indicator = sprite.gameObject.AddComponent<IndicatorAnim>();
			indicator.indicator = IndicatorAnim.IndicateTo.Up;
			animation = Add<Animation>("anim");
			animation.gameObject.AddComponent<PlayAnim>();
			Add<FPSDisplay>("fps");
		});
		// An indicator fades in and out by a tenth of the way a frame, bobbing around y -3.
		indicator.Show = true;
		Host.RunFrames(10, 1f / 16);
		Assert.Equal(1 - Math.Pow(0.9, 10), indicator.GetComponent<SpriteRenderer>().color.a, 4);
		Assert.Equal(Mathf.Cos(Time.time * 3) * 0.5f - 3, indicator.transform.position.y, 4);
		indicator.Show = false;
		Host.RunFrames(30, 1f / 16);
		Assert.Equal((1 - Math.Pow(0.9, 10)) * Math.Pow(0.9, 30), indicator.GetComponent<SpriteRenderer>().color.a, 4);

		AssertNear(new Vector3(Mathf.Sin(Time.time) * 0.05f, 2, 1), cloud.position);
		AssertNear((new Vector3(0, 0, -10) - looker.position).normalized, looker.forward);
		// Scaled by the distance from the camera's plane: a tenth for buildings, a twentieth else,
		// and turned to face the camera.
		AssertNear(new Vector3(3, 3, 3), building.localScale);
		AssertNear(new Vector3(4, 4, 4), tree.localScale);
		AssertNear(Vector3.back, tree.forward);
		Assert.True(animation.isPlaying);
		// 40 frames at 16 a second: the windows of just over a second count 17 frames.
		Assert.Equal(17, FPSDisplay.FPS);
	}

	[Theory]
	[InlineData(1024, 768, false, 1024, 839.2f, 720)]
	[InlineData(1280, 720, true, 1308.19f, 720, 720)]
	[InlineData(720, 1280, true, 2305.45f, 1280, 1280)]
	public void BackgroundsAndTheUIRootFitTheScreen(int width, int height, bool wide, float insetWidth, float insetHeight, int uiHeight)
	{
		Host.SetScreen(width, height);
		try
		{
			GUITexture background = null;
			UIRoot root = null;
			Texture2D normal = new Texture2D(2500, 2000), wideImage = new Texture2D(2600, 1460);
			Load(() =>
			{
				background = Add<GUITexture>("background");
				ProportinallyResizeToFitScreen fit = background.gameObject.AddComponent<ProportinallyResizeToFitScreen>();
				fit.normalImage = normal;
				fit.wideImage = wideImage;
				root = Add<UIRoot>("UI Root");
				root.gameObject.AddComponent<UIRootAdjustment>();
			});
			Host.Frame();
			Assert.Same(wide ? wideImage : normal, background.texture);
			Rect inset = background.pixelInset;
			Assert.Equal(insetWidth, inset.width, 0.01);
			Assert.Equal(insetHeight, inset.height, 0.01);
			Assert.Equal(-insetWidth / 2, inset.x, 0.6);
			Assert.Equal(-insetHeight / 2, inset.y, 0.6);
			Assert.Equal(uiHeight, root.manualHeight);
		}
		finally
		{
			Host.SetScreen(1280, 720);
		}
	}

	[Fact]
	public void ClicksLaunchBallsAndClearTheSelectionAndRangesRemoveThemselves()
	{
		// A click on the level's bare terrain clears the selected cell.
		StartStory(5);
		Assert.True(Host.Click(GameObject.Find("cell_91")));
		Assert.NotNull(DataStorage.Instance.SelectedCell);
		Assert.True(Host.Click(GameObject.Find("terrain")));
		Assert.Null(DataStorage.Instance.SelectedCell);

		GameObject launcher = null;
		Load(() =>
		{
			GameObject ball = Host.Prefab("ball");
			ball.AddComponent<Rigidbody>();
			launcher = Add<BoxCollider>("launcher", 1, 0, 2).gameObject;
			launcher.transform.rotation = Quaternion.Euler(0, 90, 0);
			launcher.AddComponent<MouseEvent>().ballPrefab = ball.transform;
		});
		Host.Click(launcher);
		GameObject launched = GameObject.Find("ball(Clone)");
		AssertNear(new Vector3(1, 1, 2), launched.transform.position);
		AssertNear(new Vector3(5, 0, 0), launched.GetComponent<Rigidbody>().velocity);

		GameObject range = Add<TDRange>("range").gameObject;
		Host.Frame();
		Assert.True(range == null);

		// A drawn line leaves the GUI's colour and matrix as they were.
		Color color = GUI.color;
		Matrix4x4 matrix = GUI.matrix;
		Drawing.DrawLine(new Vector2(0, 0), new Vector2(3, 4), Color.red, 2);
		Assert.Equal(color, GUI.color);
		Assert.Equal(matrix, GUI.matrix);
		Assert.NotNull(Drawing.lineTex);
		AssertNoErrors();
	}
}
