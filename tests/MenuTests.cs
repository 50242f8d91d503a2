using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests
{
    const string Menu = "StartMenu_Canvas(Clone)";

    [Fact]
    public void J01_FirstLaunchWritesDefaultsAndALaterLaunchLoadsThem()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        Game.New();
        Game.Load(0);
        Host.Run(0.9f);
        Assert.False(PlayerPrefs.HasKey("game_was_started"));
        Host.Run(0.2f);

        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("music"));
        Assert.Equal(1f, Game.Part<Slider>(Menu, "Options_prefabs/sound_slider").value);
        Assert.Equal("100", Game.Part<Text>(Menu, "Options_prefabs/soundHandleText").text);
        Assert.Equal(0.7f, Game.Part<Slider>(Menu, "Options_prefabs/music_slider").value);
        Assert.Equal("70", Game.Part<Text>(Menu, "Options_prefabs/musicHandleText").text);
        Assert.Equal(1, Game.Part<Dropdown>(Menu, "Options_prefabs/language_dropdown").value);
        Assert.Equal("Играть", Game.Part<Text>(Menu, "play_text").text);
        Assert.Equal(0.7f, Game.One<Music>().GetComponent<AudioSource>().volume);

        Game.Load(0);
        Host.Run(1.1f);
        Assert.Single(Object.FindObjectsOfType<Music>());

        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        PlayerPrefs.SetFloat("sound", 0.25f);
        Host.Reset();
        Scenes.Register();
        Game.Load(0);
        Host.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal("25", Game.Part<Text>(Menu, "Options_prefabs/soundHandleText").text);
        Assert.Equal(0.25f, AudioListener.volume);
    }
}
