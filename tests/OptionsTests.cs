/*
 * Checks the options window end to end: each toggle, slider and style choice writes a static
 * option, and those values survive a restart through the profile file. The credits pages move by
 * fixed steps and stop at both ends, and closing the options in a level restyles the cards already
 * on the field. Each test resets the static face and back choices at the end, because static
 * values are shared by every test in the run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OptionsTests : MenuScene
{
    [Fact]
    public void EachHandlerSetsItsOptionAndClosingKeepsThemForTheNextStart()
    {
        fStartWithProfile("Ann");
        fClick("Options");
        Options_GUI o = menu.oGUI;
        // Opening the options counts as an open window.
        Assert.True(State.anyWindowsActive);
        // A new profile starts with the game cursor on and music at 0.5.
        Assert.True(o.gameCursor.isOn);
        Assert.Equal(0.5f, o.musicVolume.value);

        // Setting a slider value or a toggle fires its listener, just as dragging or clicking it
        // would.
        o.musicVolume.value = 0.25f;
        o.soundVolume.value = 0.75f;
        o.dropChance.value = 300f;
        o.gameCursor.isOn = false;
        o.fullScreen.isOn = false;
        o.help.isOn = false;
        o.fSetFace(1);
        o.fSetBack(3);

        // Assert.Equal compares boxed values, so 300 must come back as an int; after fSetFace(1)
        // the stored face is 4, while fSetBack(3) stores 3 unchanged.
        Assert.Equal(new object[] { 0.25f, 0.75f, 300, false, false, false, 4, 3 }, fValues());
        Assert.Null(Cursor.texture);
        Assert.False(Screen.fullScreen);
        // Face1 and Back3 are the only style objects left active.
        Assert.Equal(new[] { "Face1", "Back3" }, o.face.Concat(o.back).Where(x => x.activeSelf).Select(x => x.name));
        fClick("OptionsClose");
        Assert.False(State.anyWindowsActive);
        Assert.Empty(Host.errors);

        // The statics are overwritten so that values seen after the restart can only come from the
        // saved profile, not from memory.
        Options.musicVolume = Options.soundVolume = 0.5f;
        LevelCash.chanceGetNeededCard = 1000;
        Options.gameCursor = Options.fullScreen = Options.help = true;
        Options.faceSelected = Options.backSelected = 0;
        fRestart();
        Assert.Equal(new object[] { 0.25f, 0.75f, 300, false, false, false, 4, 3 }, fValues());
        // The restart built a new options window, so the old reference is stale.
        o = menu.oGUI;
        fClick("Options");
        Assert.Equal(0.25f, o.musicVolume.value);
        Assert.False(o.help.isOn);
        Assert.True(o.face[1].activeSelf && o.back[3].activeSelf);
        Assert.Empty(Host.errors);
        Options.faceSelected = Options.backSelected = 0;
    }

    /// <summary>
    /// The order has to match the expected arrays in the test above.
    /// </summary>
    static object[] fValues()
    {
        return new object[] { Options.musicVolume, Options.soundVolume, LevelCash.chanceGetNeededCard, Options.gameCursor,
            Options.fullScreen, Options.help, Options.faceSelected, Options.backSelected };
    }

    [Fact]
    public void CreditsPagesStopAtBothEndsAndCloseReturnsToTheOptions()
    {
        fStartWithProfile("Ann");
        fClick("Options");
        fClick("Credits");
        // Opening the credits hides the options panel.
        Assert.Null(GameObject.Find("OptionsPanel"));
        Transform pages = GameObject.Find("Pages").transform;
        Vector3 step = new Vector3(0f, 400f, 0f);
        fClick("CreditsNext");
        fClick("CreditsNext");
        Host.fRun(0.5f);
        Assert.Equal(-2 * step, pages.localPosition);
        // Each entry is a button suffix followed by the expected page. For Back1, the test clicks
        // CreditsBack and expects (0, -400, 0). Next2 at the last page and the second Back0 check
        // that paging stops at both ends.
        foreach (string s in new[] { "Next2", "Back1", "Back0", "Back0", "Next1" })
        {
            fClick("Credits" + s.Remove(4));
            Host.fRun(0.5f);
            Assert.Equal(-(s[4] - '0') * step, pages.localPosition);
        }
        fClick("CreditsClose");
        Assert.Null(GameObject.Find("Authors"));
        Assert.NotNull(GameObject.Find("OptionsPanel"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ClosingOptionsInALevelReskinsTheCards()
    {
        fStartWithProfile("Ann");
        CardData card = null;
        Options_GUI o = null;
        // The level builder makes its own options window and a CardConst with 8 suits of 14 faces,
        // 2 card faces and 10 backs.
        Host.fRegisterScene(Scenes.level, () =>
        {
            o = fOptions();
            CardConst cc = new GameObject("CardConst").AddComponent<CardConst>();
            cc.suits = new CardConst.CardSuit[8];
            for (int i = 0; i < 8; i++) cc.suits[i].faces = fSprites(14);
            cc.face = fSprites(2);
            cc.backs = fSprites(10);
            card = new GameObject("Card").AddComponent<CardData>();
            card.CC = cc;
            card.num = card.gameObject.AddComponent<SpriteRenderer>();
            card.face = card.gameObject.AddComponent<SpriteRenderer>();
            card.shirt = card.gameObject.AddComponent<SpriteRenderer>();
            card.suit = 1;
            card.value = 5;
            CardStorage.fPrepareList();
            // The card is added to the list of cards on the field, which the test expects closing
            // the options to restyle.
            CardStorage.cardsOnFieldList.Add(card);
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.level);
        Host.fFrame();
        Assert.Same(card.CC.suits[1].faces[5], card.num.sprite);

        o.fSetActive(true);
        o.fSetFace(1);
        o.fSetBack(2);
        // The back is still the first one before closing, so choices apply only when the window
        // closes.
        Assert.Same(card.CC.backs[0], card.shirt.sprite);
        fClick("OptionsClose");

        // After fSetFace(1), the expected suit index moves from 1 to 5 while value 5 still picks
        // the face.
        Assert.Same(card.CC.suits[5].faces[5], card.num.sprite);
        Assert.Same(card.CC.face[1], card.face.sprite);
        Assert.Same(card.CC.backs[2], card.shirt.sprite);
        Assert.Empty(Host.errors);
        Options.faceSelected = Options.backSelected = 0;
    }

    static Sprite[] fSprites(int n) { return Enumerable.Range(0, n).Select(i => new Sprite()).ToArray(); }
}
