/*
 * Checks the lives feature of a level. With Status.useLifes off, a restart leaves the count at 5.
 * With it on, each restart or exit to the map takes a life and starts a 25-minute countdown, and a
 * life returns once Game.newLifeDate has passed. Reloading the profile brings back the saved count
 * and due time. Both tests enter level 1 through HeroTests.fEnter and move time on with Host.fRun.
 */
using System;
using UnityEngine;
using Xunit;

public class LifeTests : Play
{
    /// <summary>
    /// Found by name on every read, so it always refers to the LifeController of whichever scene is
    /// loaded now.
    /// </summary>
    static LifeController life { get { return GameObject.Find("LifeController").GetComponent<LifeController>(); } }
    /// <summary>
    /// Minutes still owed until the next life; a value from 24.9 to 25 right after a life is spent
    /// shows that the countdown has just started at 25 minutes.
    /// </summary>
    static double minutesLeft { get { return (Game.newLifeDate - DateTime.Now).TotalMinutes; } }

    /// <summary> Lives are off on the platform the game ships for; the host turns them on here </summary>
    [Fact]
    public void LeavingOrRestartingALevelCostsALifeOnlyWithLivesOnAndTheCountStandsInTheProfile()
    {
        HeroTests.fEnter(1);
        Assert.False(life.lifesObject.activeSelf);
        LevelMenu.gate.fRestart();
        Assert.True(LevelScene.fLoad());
        Assert.Equal(5, Game.lifes);

        Status.useLifes = true;
        Assert.True(LevelScene.fLoad());
        Assert.True(life.lifesObject.activeSelf);
        Assert.Equal(("5", ""), (life.lifes.text, life.time.text));
        LevelMenu.gate.fRestart();
        Assert.True(LevelScene.fLoad());
        Assert.Equal(4, Game.lifes);
        Assert.InRange(minutesLeft, 24.9, 25);
        // Remove(4) keeps the first four characters, such as "24:5", so the seconds that tick away
        // between frames don't break the check.
        Assert.Equal(("4", "24:5"), (life.lifes.text, life.time.text.Remove(4)));
        LevelMenu.gate.fToMap();
        Host.fRun(0.1f);
        Assert.Equal(3, Game.lifes);
        Assert.Equal(Scenes.map, SceneManager.fGetActiveSceneName());

        // The count is zeroed and the due time reset before the profile reloads; getting back 3
        // and the old due time shows that both were saved when the life was spent.
        DateTime due = Game.newLifeDate;
        Game.lifes = 0;
        Game.newLifeDate = DateTime.Now;
        ProfilerLoader.fLoadAllData();
        Assert.Equal((3, due), (Game.lifes, Game.newLifeDate));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ALifeComesBackWhenItsTimeHasPassedAndTheCountdownShowsMinutesAndSeconds()
    {
        HeroTests.fEnter(1);
        Status.useLifes = true;
        Game.lifes = 3;
        Game.newLifeDate = DateTime.Now.AddHours(1);
        Assert.True(LevelScene.fLoad());
        // 277.95 s ahead, less the 0.3 s run, leaves 277.65 s; the fraction is dropped and 277 s
        // shows as 04:37.
        Game.newLifeDate = DateTime.Now.AddSeconds(277.95);
        Host.fRun(0.3f);
        Assert.Equal(("3", "04:37"), (life.lifes.text, life.time.text));

        // A due time reached with fewer than five lives gives one back and starts the next
        // 25-minute wait, and the reload shows the new count was saved.
        Game.newLifeDate = DateTime.Now;
        Host.fRun(0.3f);
        Assert.Equal(("4", 4), (life.lifes.text, Game.lifes));
        Assert.InRange(minutesLeft, 24.9, 25);
        ProfilerLoader.fLoadAllData();
        Assert.Equal(4, Game.lifes);

        // At five lives the countdown text is empty and a passed due time does not raise the count
        // beyond five.
        Game.lifes = 5;
        Game.newLifeDate = DateTime.Now;
        Host.fRun(0.3f);
        Assert.Equal(("5", "", 5), (life.lifes.text, life.time.text, Game.lifes));
    }
}
