/*
 * Drives the main menu through touches on a 1920×1080 screen and checks button textures, sounds,
 * saved preferences and scene changes. Each button is a GUITexture placed by viewport fraction,
 * and Finger sets all touches for one step, so a Began step and an Ended step model a press and
 * release. The first launch saves a flag and starts the music; later launches follow the saved ON
 * preference, which the audio button flips. Info and Rate print their pages on release, and the
 * back key quits only on Android.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	MainMenu m;
	AudioSource au;
	AudioClip click = new AudioClip("click", 0.2f);
	/// <summary>
	/// Button centres as fractions of the screen, scaled to pixels by V.
	/// </summary>
	static readonly Vector2 Play = V(.5f, .7f), Audio = V(.1f, .1f), Info = V(.5f, .5f), Rate = V(.5f, .3f);

	static Vector2 V(float x, float y) { return new Vector2(x * 1920, y * 1080); }
	static Texture2D[] Pair() { return new[] { new Texture2D(1, 1), new Texture2D(1, 1) }; }

	static GUITexture Button(Vector2 at)
	{
		GUITexture t = new GameObject("button").AddComponent<GUITexture>();
		// Button converts the pixel point back to a viewport position so it lines up with the
		// touch points.
		t.transform.position = new Vector3(at.x / 1920, at.y / 1080, 0);
		t.transform.localScale = new Vector3(.2f, .1f, 1);
		return t;
	}

	void Menu()
	{
		m = new GameObject("menu").AddComponent<MainMenu>();
		au = m.audio;
		au.clip = new AudioClip("music", 60);
		m.button_click = click;
		m.play = Button(Play); m.audiob = Button(Audio); m.info = Button(Info); m.rate = Button(Rate);
		// The loading texture shares Info's spot but must stay hidden until Play is released.
		m.loading = Button(Info);
		m.playSelectors = Pair(); m.audiobSelectors = Pair(); m.infoSelectors = Pair(); m.rateSelectors = Pair();
		Host.Step();
	}

	static void Finger(TouchPhase phase, params Vector2[] at)
	{
		Input.SetTouches(Array.ConvertAll(at, p => new Touch { phase = phase, position = p }));
		Host.Step();
	}

	[Fact]
	public void FirstLaunchPlaysMusicAndPlayLoadsTheGame()
	{
		// Cleared so the later assert proves the menu itself sets the publisher id.
		HeyzapAds.publisherId = null;
		// Registering Game lets loading the level replace the menu with the level object.
		Host.RegisterScene("Game", () => new GameObject("level"));
		Menu();
		Assert.Equal(1, PlayerPrefs.GetInt("first"));
		Assert.True(au.isPlaying);
		Assert.Same(m.audiobSelectors[1], m.audiob.texture);
		Assert.False(m.loading.active);
		Assert.Equal("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.publisherId);
		Finger(TouchPhase.Began, Play);
		Assert.Same(m.playSelectors[0], m.play.texture);
		Assert.Same(click, au.lastOneShot);
		Finger(TouchPhase.Ended, Play);
		Assert.Same(m.playSelectors[1], m.play.texture);
		Assert.True(m.loading.active);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("level"));
		Assert.Null(GameObject.Find("menu"));
	}

	[Theory, InlineData(0), InlineData(1)]
	public void LaterLaunchFollowsOnAndTheAudioButtonTogglesIt(int on)
	{
		PlayerPrefs.SetInt("first", 1);
		// These are saved before Menu so Start sees a later launch; ON 0 means music plays and 1
		// means muted.
		PlayerPrefs.SetInt("ON", on);
		Menu();
		Assert.Equal(on == 0, au.isPlaying);
		Assert.Same(m.audiobSelectors[1 - on], m.audiob.texture);
		Finger(TouchPhase.Began, Rate);
		Assert.Same(m.rateSelectors[0], m.rate.texture);
		// With audio off, pressing Rate plays no click.
		Assert.Same(on == 0 ? click : null, au.lastOneShot);
		Assert.Equal(on == 0, au.isPlaying);
		Finger(TouchPhase.Began, Audio);
		Assert.Same(click, au.lastOneShot);
		// The audio button writes the flipped value back to the ON preference.
		Assert.Equal(1 - on, PlayerPrefs.GetInt("ON"));
		Assert.Equal(on == 1, au.isPlaying);
		Assert.Same(m.audiobSelectors[on], m.audiob.texture);
	}

	[Fact]
	public void InfoAndRateOpenTheirPagesOnRelease()
	{
		Menu();
		var o = B.Out();
		// Two fingers down at once highlight both buttons together.
		Finger(TouchPhase.Began, Info, Rate);
		Assert.Same(m.infoSelectors[0], m.info.texture);
		Assert.Same(m.rateSelectors[0], m.rate.texture);
		Finger(TouchPhase.Ended, Info);
		Assert.Same(m.infoSelectors[1], m.info.texture);
		// With only the Info finger in the ending touch list, Rate also goes back to its second
		// texture.
		Assert.Same(m.rateSelectors[1], m.rate.texture);
		// Releasing over Audio opens no page, so the output holds just the Info and Rate lines.
		Finger(TouchPhase.Ended, Audio);
		Finger(TouchPhase.Ended, Rate);
		Assert.Equal("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio\n"
			+ "OpenURL https://play.google.com/store/apps/details?id=com.example.sample.game.free\n", o.ToString());
	}

	[Fact]
	public void BackKeyQuitsOnlyOnAndroid()
	{
		Menu();
		Input.Hold("Escape");
		Host.Step();
		// On the default platform Escape does nothing.
		Assert.False(Host.quitRequested);
		Host.platform = RuntimePlatform.Android;
		Host.Step();
		Assert.True(Host.quitRequested);
	}
}
