using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Job 14: the cheats component the loader scene holds, on only with the marker file beside the
/// data folder, and its keys in the scenes they work in.
/// </summary>
public class CheatTests : MenuScene
{
    /// <summary> Puts the cheats object into the loader scene; with the marker, the data folder
    /// moves to a temporary one with the marker file beside it </summary>
    void fCheats(bool marker)
    {
        if (marker)
        {
            Directory.CreateDirectory(Path.Combine(temp, "data"));
            File.WriteAllText(Path.Combine(temp, "Cheats_on.txt"), "");
            Host.fSetPaths(Path.Combine(temp, "data"), Path.Combine(Startup.fFindRoot(AppContext.BaseDirectory), "src", "Resources"));
        }
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (s, m) =>
        {
            if (s.name == Scenes.loader) new GameObject("Cheats").AddComponent<Cheats>();
        };
    }
    static void fKey(string key)
    {
        Host.fPressKey(key);
        Host.fFrame();
        Host.fFrame(); // a scene the key loads
    }
    static int fStars(int pack) { return Enumerable.Range(0, 4).Sum(l => Game.levelStars[pack, l]); }

    [Fact]
    public void CheatKeysDoTheirWorkInTheirScenesAndSave()
    {
        fCheats(true);
        fStartWithProfile("Ann");
        Host.fPressKey("f1");
        GUI.labels.Clear();
        Host.fFrame();
        Assert.Equal(10, GUI.labels.Count);
        Assert.StartsWith("<color=#ff0055>F1", GUI.labels[0]);
        Host.fPressKey("f1");
        GUI.labels.Clear();
        Host.fFrame();
        Assert.Empty(GUI.labels);

        int money = Game.money;
        fKey("[1]");
        fKey("[2]"); // the map's keys do nothing here
        fReload();
        Assert.Equal(money + 10000, Game.money);
        Assert.Equal(0, fStars(0));

        MapScene.fRegister();
        fClick("Play");
        Assert.True(Host.fRunUntil(() => SceneManager.fActiveSceneIs(Scenes.map)));
        Map_Systems map = MapScene.systems;
        fKey("[0]"); // no level here
        fKey("[2]");
        Assert.NotSame(map, MapScene.systems); // the map restarted
        fKey("[3]");
        fReload();
        Assert.Equal(new[] { 12, 4, 0 }, new[] { fStars(0), fStars(1), fStars(2) });
        Assert.True(Game.levelOpen[1, 3] && Game.levelOpen[2, 0] && !Game.levelOpen[2, 1]);

        MapScene.packs[2].currentButton.onClick.Invoke();
        fKey("[5]");
        fReload();
        Assert.Equal(12, fStars(2));
        Assert.True(Game.levelOpen[3, 0]);
        fKey("[7]");
        fReload();
        Assert.Equal(480, GameSystems.fGetAllStars());

        fKey("[8]");
        Game.lifes = 1;
        fKey("[4]"); // lives refill, and the map shows the trophies
        Assert.Equal(Game.lifesMax, Game.lifes);
        Assert.Equal("All hidden", MapScene.systems.trophieGUI.name.text);
        fReload();
        Assert.All(TrophiesController.trophies, t => Assert.True(t.amount >= t.amountToGet));

        fKey("[9]");
        Assert.True(SceneManager.fActiveSceneIs(Scenes.mainMenu));
        ProfilerPreload.fFirstLoad();
        Assert.Equal(0, ProfilerSystems.fGetProfileCount());
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheLevelKeySkipsTheJigsawOnlyWithTheMarkerFile(bool marker)
    {
        fCheats(marker);
        Host.fRegisterScene(Scenes.minigame, StoryScenes.fMiniGame);
        Host.fRegisterScene(Scenes.map, () => { });
        StoryScenes.fOpen(Scenes.minigame, 16);
        Assert.Equal(marker, GameObject.Find("Cheats").GetComponent<Cheats>() != null);

        fKey("[0]");
        Assert.Equal(marker ? Scenes.map : Scenes.minigame, SceneManager.fGetActiveSceneName());
        fReload();
        Assert.Equal(marker, Game.minigames[0]);
        Assert.Equal(marker, Game.levelOpen[4, 0]);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void InTheLevelSixLightsTheMovesAndZeroFinishesItOnceThroughTheFinishFlow()
    {
        fCheats(true);
        LevelScene.fRegister();
        fStart();
        LevelScene.fProfile(5); // N, S and C cards
        Assert.True(LevelScene.fLoad());
        var field = CardStorage.cardsOnFieldList;
        field.First(c => c.unlocked && c.type == CardType.N).value = LevelCash.fGetModifyValue(LevelCash.currentValue, 1);
        fKey("[6]");
        Assert.Contains(field, c => c.onHover);
        Assert.All(field, c => Assert.Equal(c.unlocked && LevelCash.fValueCorrect(c.value) && c.type == CardType.N, c.onHover));

        int money = Game.money, cards = field.Count(c => c.type == CardType.N) + CardStorage.cardsInDeckList.Count;
        fKey("[0]");
        fKey("[0]"); // already finishing: not again
        Assert.True(Host.fRunUntil(() => CardStorage.gate.FINISH.stars[2].activeSelf));
        fReload();
        Assert.Equal(3, Game.levelStars[1, 0]);
        Assert.True(Game.levelOpen[1, 1]);
        Assert.Equal(money + Money.gate.moneyWithBonus, Game.money);
        Assert.Equal(5 * cards, Money.gate.money); // each N card once, and the deck turned into coins
        Assert.Empty(Host.errors);
    }
}
