using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    private readonly Game game;
    private readonly MainMenu menu;

    public GameTests()
    {
        Engine.Reset();
        this.menu = new GameObject("Menu").AddComponent<MainMenu>();
        this.menu.transform.localScale = Vector3.zero;
        this.game = new GameObject("Game").AddComponent<Game>();
        this.game.mainMenu = this.menu;
    }

    private static void Run(float seconds)
    {
        // The frame count is rounded rather than truncated because seconds / 0.02f in float can
        // land just under a whole number; 0.1 s gives 5 frames and 2.6 s gives 130.
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
            Engine.Frame(0.02f);
    }

    [Fact]
    public void MenuShowsAfterTwoSecondsAndMHidesAndShowsIt()
    {
        // Running 1.9 s and then 0.7 s more brackets the two-second delay: the menu is hidden
        // before it, and fully scaled to 1 with its animation over after it.
        Run(1.9f);
        Assert.False(this.menu.IsVisible);

        Run(0.7f);
        Assert.True(this.menu.IsVisible);
        Assert.False(this.menu.inAnimation);
        Assert.Equal(1, this.menu.transform.localScale.x);

        Input.PressKey(KeyCode.M);
        Run(0.1f);
        Assert.False(this.menu.IsVisible);
        Assert.True(this.menu.inAnimation);

        // A press while the menu animates is ignored.
        Input.PressKey(KeyCode.Menu);
        Run(0.02f);
        Assert.False(this.game.showMainMenu);
        Assert.InRange(this.menu.transform.localScale.x, 0.5f, 0.99f);

        // Once hidden, the menu is deactivated and stays so until M shows it again from scale 0.
        Run(1);
        Assert.False(this.menu.gameObject.activeSelf);
        Assert.False(this.menu.IsVisible);

        Input.PressKey(KeyCode.M);
        Run(0.1f);
        Assert.True(this.menu.IsVisible);
        Assert.InRange(this.menu.transform.localScale.x, 0, 0.5f);
    }

    [Theory]
    [InlineData("Play")]
    [InlineData("Options")]
    public void SelectLogsItsNameWhenTheHideIsDone(string state)
    {
        Run(2.6f);
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        // The finally restores the console even when an assert fails, so later tests print
        // normally.
        try
        {
            this.menu.Select(state);
            // Nothing is logged 0.3 s into the hide; the item's name appears only by 0.6 s, once
            // the hide has finished.
            Run(0.3f);
            Assert.Equal(string.Empty, log.ToString());
            Run(0.3f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.StartsWith(state + Environment.NewLine, log.ToString());
    }

    [Fact]
    public void SelectExitQuits()
    {
        Run(2.6f);
        this.menu.Select("Exit");
        Run(0.3f);
        Assert.False(Engine.Quitting);
        Run(0.3f);
        Assert.True(Engine.Quitting);
    }
}
