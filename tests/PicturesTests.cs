using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The car choice, the idle hints and the picture board, played through the input modules.
public class PicturesTests : World
{
    // The car's turn about y over the lines played, in -180..180 degrees.
    static float Turned(string car, params string[] lines)
    {
        float before = Find(car).transform.eulerAngles.y;
        Play(lines);
        return (Find(car).transform.eulerAngles.y - before + 540) % 360 - 180;
    }
    static GameObject[] Copies() => Host.Objects.Where(g => g.name == "SelectPicButton(Clone)").ToArray();
    static Vector2 At(GameObject go) => ((RectTransform)go.transform).anchoredPosition;

    [Fact]
    public void CarChoiceSwitchesTurnsAndSavesTheCar()
    {
        Load("Load3SelectCar");
        Play("press 924 384", "release");
        Assert.NotNull(Find("Car1(Clone)"));
        Play("click ButtonUpCar", "click ButtonCar2");
        Assert.Null(Find("Car0(Clone)"));
        Play("press 400 400");
        Assert.Equal(-90, Turned("Car2(Clone)", "move 656 400", "release"), 2);
        Play("click ButtonOK");
        Assert.Equal("Load3SelectCar", Host.SceneName);
        Play("wait 0.3");
        Assert.Equal(("Load4SelectGround", 2), (Host.SceneName, PlayerPrefs.GetInt("SelectCarNum")));

        Load("Load3SelectCar");
        Play("click ButtonBack", "wait 0.3");
        Assert.Equal("Load1StartButton", Host.SceneName);
    }

    [Fact]
    public void IdleHintShowsAfterAWhileAndGoesForGoodOnThePress()
    {
        Load("Load1StartButton");
        GameObject hint = Host.Objects.First(g => g.name == "Hint");
        Play("wait 2.9");
        Assert.False(hint.activeSelf);
        Play("wait 0.2");
        Assert.True(hint.activeSelf);
        Play("press 700 400", "release", "wait 4");
        Assert.False(hint.activeSelf);
    }

    [Fact]
    public void PictureDragPutsACopyOnTheCanvasThatFollowsThePointer()
    {
        Load("Load3SelectPic");
        Play("press 512 500", "release");
        Assert.Equal(new[] { false, true, false }, new[] { "ScoreView1", "ScoreView2", "ScoreView3" }.Select(v => Find(v) != null));
        Play("press 377 150", "move 377 300", "move 500 400");
        GameObject copy = Assert.Single(Copies());
        Assert.Same(Resources.Load<Sprite>("Texture/UI/Loading3SelectPic/UIPic/1/003"), copy.GetComponent<Image>().sprite);
        Assert.Equal(("Canvas", new Vector2(500, 400)), (copy.transform.parent.name, At(copy)));
        Play("move 600 450", "release");
        Assert.Equal(new Vector2(600, 450), At(copy));
        Play("press 900 400", "release");
        Assert.Null(Find("ScoreView2"));
    }

    // The next and previous buttons are greyed at the ends, and go no further.
    [Fact]
    public void NextAndPreviousAreGreyedAtTheEnds()
    {
        Load("Load3SelectCar");
        Image up = Script<Image>("ButtonUpCar"), next = Script<Image>("ButtonNextCar");
        var grey = new Color(0.5f, 0.5f, 0.5f, 0.8f);
        Play("click ButtonUpCar");
        Assert.Equal((grey, Color.white), (up.color, next.color));
        Assert.NotNull(Find("Car0(Clone)"));
        Play("click ButtonNextCar", "click ButtonNextCar", "click ButtonNextCar");
        Assert.Equal((Color.white, grey), (up.color, next.color));
        Assert.NotNull(Find("Car2(Clone)"));
        Play("click ButtonUpCar");
        Assert.Equal((Color.white, Color.white), (up.color, next.color));
    }

    // A drag over the UI leaves the car, by mouse and by touch; off it, both turn it.
    [Fact]
    public void DragsTurnTheCarOnlyOffTheUI()
    {
        Load("Load3SelectCar");
        Play("press 100 384");
        Assert.Equal(0, Turned("Car0(Clone)", "move 140 384", "move 60 384", "release"), 2);
        Assert.Equal(0, Turned("Car0(Clone)", "touch 100 384", "touch 140 384", "lift"), 2);
        Assert.Equal(-45, Turned("Car0(Clone)", "touch 400 400", "touch 528 400", "lift", "wait 0.1"), 2);
        Play("press 600 400");
        Assert.Equal(90, Turned("Car0(Clone)", "move 344 400", "release"), 2);
    }

    // A picture button tagged FixedButton stays in its view and a copy comes once a press;
    // the copy, not fixed, follows the pointer when pressed again, with no new copy.
    [Fact]
    public void FixedButtonsStayAndCopiesMoveWhenPressed()
    {
        Load("Load3SelectPic");
        Play("click SelectScoreView1", "press 377 150", "release");
        GameObject button = Find("Button3");
        Assert.Equal(("ScoreView1", new Vector2(-135, 0)), (button.transform.parent.name, At(button)));
        GameObject copy = Assert.Single(Copies());
        Play("press 377 150", "move 600 400", "move 650 420", "release");
        Assert.Equal(copy, Assert.Single(Copies()));
        Assert.Equal(new Vector2(650, 420), At(copy));
        Assert.Equal(new Vector2(-135, 0), At(button));
    }

    // A press held still before the drag makes one copy; a later drag on a view's background leaves it where it was dropped.
    [Fact]
    public void APressHeldStillMakesOneCopyThatALaterScrollLeaves()
    {
        Load("Load3SelectPic");
        Play("click SelectScoreView1", "press 377 150", "wait 0.1", "move 377 300", "move 500 400", "release");
        GameObject copy = Assert.Single(Copies());
        Assert.Equal(new Vector2(500, 400), At(copy));
        Play("press 60 150", "move 60 250", "move 300 300", "release");
        Assert.Equal(copy, Assert.Single(Copies()));
        Assert.Equal(new Vector2(500, 400), At(copy));
    }

    // With bl_Once off the hint comes back after idle time; a touch hides it too.
    [Fact]
    public void HintComesBackAfterIdleUnlessOnce()
    {
        Load("Load1StartButton");
        GameObject hint = Host.Objects.First(g => g.name == "Hint");
        Host.Set(Script<MouseSetActive>("EventSystem"), "bl_Once", false);
        Host.Set(Script<TouchSetActive>("EventSystem"), "bl_Once", false);
        Play("wait 3.1", "touch 700 400");
        Assert.False(hint.activeSelf);
        Play("lift", "wait 3.1");
        Assert.True(hint.activeSelf);
    }
}
