/*
 * Each test gets a freshly built scene and a captured console, drives it with the example's text
 * commands and checks positions, sprite paths, collider and renderer states and the sound and save
 * lines in the log. xUnit makes a new instance for each test, so the constructor's Build and fresh
 * log start every test over; statics that Build leaves alone, such as the blur flag, are reset by
 * hand.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Runs the example's scene and commands; the engine's state is static, so one class runs in order.
public class GameTests {
	StringWriter log = new();
	public GameTests() { Console.SetOut(log); PlaneScreen.showBlur = false; Program.Build(); }
	void Do(params string[] lines) { foreach (string line in lines) Program.Run(line); }
	static GameObject Find(string name) => GameObject.Find(name);
	static string Sprite(string name) => Find(name).GetComponent<MSprite>().src;
	/// <summary>
	/// n occurrences split the log into n + 1 pieces, so "sound X" logged twice gives 2.
	/// </summary>
	int Played(string sound) => log.ToString().Split("sound " + sound).Length - 1;

	[Fact]
	public void Photo() {
		Do("down PhotoBtn");
		// The test takes the log as the save line alone; dropping "saved " leaves the file path.
		string path = log.ToString().Trim().Substring(6);
		Assert.Equal(new byte[] { 3, 0xC0, 0, 0, 2, 0x80 }, File.ReadAllBytes(path)[18..24]);
		File.Delete(path);
		Assert.False(Find("netPhoto5").renderer.enabled);
		Do("wait 1");
		Assert.True(Find("netPhoto5").renderer.enabled && Played("PhotoSound") == 1);
	}

	[Fact]
	public void Drag() {
		// 480, 320 is the screen centre, world (0, 0); 576, 384 is 96 and 64 pixels off, times 10
		// / 640 units per pixel, giving (1.5, 1).
		Do("down beans1 480 320", "drag beans1 576 384");
		Assert.Equal(new Vector3(1.5f, 1), Find("beans1").transform.position);
		Do("up beans1");
		// Release puts beans1 back where Build placed it.
		Assert.Equal(new Vector3(-4.5f, -3), Find("beans1").transform.position);
	}

	[Fact]
	public void BeansIntoTheGrinder() {
		GameObject beans = Find("beans1");
		// Find gives the coffe under beans1, the first one made.
		Do("enter grinder coffe", "wait 1.5");
		Assert.Equal((50, "img/cup", "img/cm_3", 2), (beans.transform.eulerAngles.z, Sprite("beans1"), Sprite("machine"), Game.instance.countCoffe));
		Do("wait 1");
		Assert.True(beans.destroyed && Find("grinder").collider2D.enabled);
	}

	[Fact]
	public void BrewThenMilk() {
		Do("down coffee_off", "wait 2");
		Assert.Equal(("img/coffee_on", "img/cup1"), (Sprite("coffee_off"), Sprite("cup")));
		Do("wait 0.5");
		Assert.Equal("img/cup2", Sprite("cup"));
		Do("down milk_off");
		Assert.True(Sprite("cup") == "img/cup_milk" && Find("NextBtn").collider2D.enabled);
	}

	[Fact]
	public void BlurInLandscapeAndPortrait() {
		Renderer blur = Find("blur").renderer;
		Assert.False(blur.enabled || blur.sortingLayerID != 4);
		Do("blur on", "blur refresh");
		Assert.Equal("(-2.25, 1, -1.5) 640", Find("blur").transform.localScale + " " + blur.material.textures["_Texture"].height);
		Screen.width = 640;
		Screen.height = 960;
		Do("blur refresh", "blur off");
		Assert.Equal("(-1, 1, -1.5) False", Find("blur").transform.localScale + " " + blur.enabled);
	}

	[Fact]
	public void ConfirmPanelWithAndWithoutItsSounds() {
		Do("panel Hello you", "down closeBtn");
		Assert.Equal(("Hello you", 0f, 1), (Find("label").GetComponent<MLabel>().text, Find("panel").transform.position.x, Played("DownSnd")));
		Do("up closeBtn");
		Assert.True(Find("panel") == null && Played("UpSnd") == 1);
		// Destroy only queues; the frame ending "panel Hi" removes both sounds before the close
		// button is pressed, so the panel must close without them.
		UnityEngine.Object.Destroy(Find("UpSnd"));
		UnityEngine.Object.Destroy(Find("DownSnd"));
		Do("panel Hi", "down closeBtn", "up closeBtn");
		Assert.Null(Find("panel"));
	}

	[Fact]
	public void TapsAndDropsOnACollidersOffDoNothing() {
		// Repeat taps and drops must find colliders off: one sound each and no cup sprite.
		Do("down milk_off", "down coffee_off", "down coffee_off", "enter grinder coffe", "enter grinder coffe");
		Assert.Equal((null, 1, 1), (Sprite("cup"), Played("NalivanieSound"), Played("ZernaSound")));
	}

	[Fact]
	public void CoffeeButtonComesBackOnceAtZeroAndMinusOnePlaysTheLast() {
		Do("down coffee_off");
		// Three rounds take countCoffe from 3 to 0.
		for (int i = 0; i < 3; i++) Do("enter grinder coffe", "wait 3");
		Assert.True(Find("coffee_off").collider2D.enabled && Game.instance.countCoffe == 0);
		Do("down coffee_off", "enter grinder coffe", "wait 1.5");
		Assert.True(!Find("coffee_off").collider2D.enabled && Find("empty").renderer.enabled);
		Do("wait 4");
		Assert.False(Find("empty").renderer.enabled);
	}
}
