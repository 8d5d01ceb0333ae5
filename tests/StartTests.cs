/*
 * Runs the loader once, then checks the game's fixed sizes, loaded texts and trophies, the profile
 * file it creates under the temp config folder, and that the Loader object is gone.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void TheLoaderSetsUpTheGameAndOpensTheMainMenu()
    {
        fStart();

        // The sizes are 5 worlds of 8 packs of 4 levels, and levelPlayOpen has 5 × 8 = 40 entries,
        // one per pack.
        Assert.Equal(5, Game.worldAmount);
        Assert.Equal(8, Game.packsInWorld);
        Assert.Equal(4, Game.levelsInPack);
        Assert.Equal(40, Game.levelPlayOpen.Length);
        Assert.Equal("Player", Localizator.fGetText("title_txt_hello_default_name"));
        Assert.Equal("Explorer", TrophiesController.trophies[12].name);
        Assert.True(File.Exists(profileFile));
        Assert.StartsWith(Path.Combine(temp, "config"), profileFile);
        Assert.Equal(0, ProfilerSystems.fGetProfileCount());
        Assert.Null(GameObject.Find("Loader"));
        Assert.Empty(Host.errors);

        // a profile file that is there but fails to load is not replaced by a blank one
        File.WriteAllText(profileFile, "<broken");
        Assert.ThrowsAny<System.Xml.XmlException>(() => ProfilerPreload.fFirstLoad());
        Assert.Equal("<broken", File.ReadAllText(profileFile));
    }
}
