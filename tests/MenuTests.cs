/*
 * Loads menu scenes and steps the Host frame by frame, or plays clicks and waits, to check button
 * frame animations, scene changes after button sounds, the course choice and tutorial flag, the
 * loading screen's progress, and the title, sun and cloud animations. Frames records the sprite
 * names an Image passes through, so tests compare the order of frames rather than their timing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menus, the loading screen and the title screen's UI parts.
public class MenuTests : World
{
    static List<string> Frames(Image image, int count)
    {
        var names = new List<string>();
        for (int i = 0; i < count; i++)
        {
            Host.Step();
            // A frame with no sprite adds nothing, and a name is recorded only when it differs
            // from the last one, so 001, 001, 002 gives 001, 002.
            if (image.sprite && (names.Count == 0 || names[^1] != image.sprite.name)) names.Add(image.sprite.name);
        }
        return names;
    }

    [Fact]
    public void StartButtonPlaysItsFramesAndAClickLoadsTheMenu()
    {
        Load("Load1StartButton");
        // In 30 steps the frames run 001 to 005, wrap to 000 and start over.
        Assert.Equal(new[] { "001", "002", "003", "004", "005", "000", "001" }, Frames(Script<Image>("StartButton"), 30));
        Play("click StartButton");
        Assert.Equal("Load2SelectPicOrCar", Host.SceneName);
    }

    [Fact]
    public void PingPongFramesRunBackDownToTheFirst()
    {
        Load("Load1StartButton");
        // With bl_LoopEndToStart set, the frames run back down from 005 to 000 before rising
        // again.
        Host.Set(Script<UILoadingButton>("StartButton"), "bl_LoopEndToStart", true);
        Assert.Equal(new[] { "001", "002", "003", "004", "005", "004", "003", "002", "001", "000", "001" },
            Frames(Script<Image>("StartButton"), 45));
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAfterTheSound()
    {
        Load("Load2SelectPicOrCar");
        // The scene is unchanged right after the click and has changed by 0.3 s.
        Play("click ButtonCar");
        Assert.Equal("Load2SelectPicOrCar", Host.SceneName);
        Play("wait 0.3");
        Assert.Equal("Load3SelectCar", Host.SceneName);

        Load("Load2SelectPicOrCar");
        Play("click ButtonBack", "wait 0.3");
        Assert.Equal("Load1StartButton", Host.SceneName);
    }

    [Fact]
    public void TheFirstMenuChoiceWins()
    {
        Load("Load2SelectPicOrCar");
        // Pic is clicked first, and the later Car and Back clicks change nothing.
        Play("click ButtonPic", "click ButtonCar", "click ButtonBack", "wait 0.5");
        Assert.Equal("Load3SelectPic", Host.SceneName);
    }

    [Fact]
    public void LoadNextSceneLoadsItsNamedSceneOrBuildIndexOne()
    {
        Load("Load2SelectPicOrCar");
        Play("click ButtonGround");
        Assert.Equal("Load4SelectGround", Host.SceneName);

        Load("Load1StartButton");
        LoadNextScene next = new GameObject("Next").AddComponent<LoadNextScene>();
        // With an empty scene name, LoadLevel loads build index 1, which is Load2SelectPicOrCar,
        // within one step.
        next.str_SceneName = "";
        next.LoadLevel();
        Host.Step();
        Assert.Equal("Load2SelectPicOrCar", Host.SceneName);
    }

    [Fact]
    public void CourseChoiceGoesToTheTutorialUntilItIsOver()
    {
        Load("Load4SelectGround");
        // Ground2 wins over the later Ground1 and is stored as TeachSelectGround 2. Until
        // TeachOver is 1, the choice goes through Loading to TeachPlay.
        Play("click ButtonGround2", "click ButtonGround1", "wait 0.3");
        Assert.True(Logged("scene loaded Loading"));
        Assert.Equal("TeachPlay", Host.SceneName);
        Assert.Equal(2, PlayerPrefs.GetInt("TeachSelectGround"));
        Assert.Equal("TeachPlay", PlayerPrefs.GetString("LoadSceneName"));

        // With TeachOver at 1, ground 2 names MainPlay2 as the scene to load instead.
        PlayerPrefs.SetInt("TeachOver", 1);
        Load("Load4SelectGround");
        Play("click ButtonGround2", "wait 0.3");
        Assert.Equal("MainPlay2", PlayerPrefs.GetString("LoadSceneName"));

        Load("Load4SelectGround");
        // Pressing Back first makes the later Ground1 click do nothing.
        Play("click ButtonBack", "click ButtonGround1", "wait 0.3");
        Assert.Equal("Load3SelectCar", Host.SceneName);
    }

    [Fact]
    public void LoadingFillsItsSliderThenLoadsTheNamedScene()
    {
        PlayerPrefs.SetString("LoadSceneName", "Load4SelectGround");
        Load("Loading");
        Slider slider = Script<Slider>("LoadProgress");
        var values = new List<float>();
        // The scene is stepped until it leaves Loading. Rounded to two places, the slider reads 0,
        // 0.3, 0.6 and 1, one value per step, before the named scene loads.
        while (Host.SceneName == "Loading")
        {
            Host.Step();
            values.Add(slider.value);
        }
        Assert.Equal(new[] { 0f, 0.3f, 0.6f, 1f }, values.Select(v => (float)System.Math.Round(v, 2)));
        Assert.Equal("Load4SelectGround", Host.SceneName);
    }

    [Fact]
    public void TitleDropsInBouncesAndThenPulsesAndResetPutsItBack()
    {
        Load("Load1StartButton");
        RectTransform title = Script<RectTransform>("Title");
        var heights = new List<float>();
        for (int i = 0; i < 200; i++)
        {
            Host.Step();
            heights.Add(title.localScale.y);
        }
        Assert.Equal(new Vector2(512, 600), title.anchoredPosition);
        // While bouncing, the height goes above 1.005 and below 0.9, and after 200 frames it
        // settles near 1 at (512, 600).
        Assert.True(heights.Max() > 1.005f && heights.Min() < 0.9f);
        Assert.Equal(1, title.localScale.y, 1);

        UIScale pulse = Script<UIScale>("TitleText");
        Assert.True(pulse.enabled);
        var sizes = new List<float>();
        for (int i = 0; i < 50; i++)
        {
            Host.Step();
            sizes.Add(Script<RectTransform>("TitleText").sizeDelta.x);
        }
        // The pulse swings the text's width from under 305 to over 325.
        Assert.True(sizes.Max() > 325 && sizes.Min() < 305);

        // RestUIFrom puts the title back at its starting height, y 900.
        Script<UIMoveTransformPhysicAddScale>("Title").RestUIFrom();
        Assert.Equal(new Vector2(512, 900), title.anchoredPosition);
    }

    [Fact]
    public void SunSwingsBothWaysWithinItsLimit()
    {
        Load("Load1StartButton");
        Transform sun = Find("Sun").transform;
        var angles = new List<float>();
        for (int i = 0; i < 100; i++)
        {
            Host.Step();
            // DeltaAngle turns eulerAngles.z (0 to 360) into −180 to 180, so the swing reads as
            // about ±31 degrees.
            angles.Add(Mathf.DeltaAngle(0, sun.eulerAngles.z));
        }
        Assert.InRange(angles.Max(), 29, 33);
        Assert.InRange(angles.Min(), -33, -29);
    }

    [Fact]
    public void ImageChangeCyclesItsSprites()
    {
        Load("Load1StartButton");
        var names = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            Play("click Cloud");
            names.Add(Script<Image>("Cloud").sprite.name);
        }
        // Each click moves the cloud to the next sprite, wrapping after 002: 001, 002, 000, 001.
        Assert.Equal(new[] { "001", "002", "000", "001" }, names);
    }
}
