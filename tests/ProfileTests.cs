/*
 * Checks profile handling through the name, profile and delete windows, and through the saved
 * profile file. A first start asks for a name and writes every section to the file, and names are
 * filtered and checked for emptiness or duplicates. Selecting and deleting move the selection to
 * the first remaining profile. Money is written to the file only in encoded form. Restarts are
 * used throughout to prove that state is read back from the file.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ProfileTests : MenuScene
{
    [Fact]
    public void TheFirstStartAsksForANameAndCreatesThatProfile()
    {
        fStartMenu();
        // With no profile, the name window opens on its own and is prefilled with Player.
        Assert.Equal("Player", fFind<InputField>("NameField").text);
        Assert.True(State.anyWindowsActive);

        fClick("Ok");

        Assert.Null(GameObject.Find("EditNameWindow"));
        Assert.False(State.anyWindowsActive);
        XmlDocument file = new XmlDocument();
        file.Load(profileFile);
        XmlElement root = file.DocumentElement;
        // The root records the selected profile, and each player node records its name.
        Assert.Equal("Player", root.GetAttribute(selectPlayer_AttributeName));
        XmlElement player = (XmlElement)root.FirstChild;
        Assert.Equal("Player", player.GetAttribute(playerNodeAttributeName));
        foreach (string section in new[] { shop_NodeName, settings_NodeName, minigame_NodeName, beans_NodeName,
            dialogues_NodeName, hidden_NodeName, trophies_NodeName, levels_NodeName, heroes_NodeName })
            Assert.NotNull(player[section]);
        Assert.Empty(Host.errors);

        // Cleared in memory, so the restart must set them again by loading.
        selectProfile = null;
        Game.levelOpen[0, 0] = false;
        fRestart();
        Assert.Equal("Player", selectProfile);
        Assert.True(Game.levelOpen[0, 0]);
        Assert.Null(GameObject.Find("EditNameWindow"));
        fClick("Profiles");
        Assert.Equal("Player", fFind<TMPro.TextMeshProUGUI>("Name").text);
        // Only one slot is shown because only one profile exists.
        Assert.Null(GameObject.Find("Profile1"));
        Assert.Empty(Host.errors);
    }

    [Theory]
    [InlineData("Bo<b>", "Bo", true, false)]
    [InlineData("", "", false, false)]
    [InlineData("Ann", "Ann", false, true)]
    public void ABannedSymbolCutsTheNameAndATakenOrEmptyNameDisablesOk(string typed, string kept, bool ok, bool taken)
    {
        fStartWithProfile("Ann");
        fClick("Profiles");
        fClick("Add");
        // One more frame, after which the field holds Player again.
        Host.fFrame();
        Assert.Equal("Player", fFind<InputField>("NameField").text);

        // The cases are: a banned symbol cuts the name and keeps Ok enabled; an empty name
        // disables Ok; a taken name disables Ok and shows NameTaken.
        fType(typed);

        Assert.Equal(kept, fFind<InputField>("NameField").text);
        Assert.Equal(ok, fFind<Button>("Ok").interactable);
        Assert.Equal(taken, GameObject.Find("NameTaken") != null);
        fClick("Ok");
        // A click on a disabled Ok is expected to create nothing and leave Ann selected.
        Assert.Equal(ok ? 2 : 1, ProfilerSystems.fGetProfileCount());
        Assert.Equal(ok ? kept : "Ann", selectProfile);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void SelectingAndDeletingKeepTheFirstRemainingProfileSelected()
    {
        fStartWithProfile("Ann");
        fClick("Profiles");
        foreach (string name in new[] { "Bob", "Cid" })
        {
            fClick("Add");
            Host.fFrame();
            fType(name);
            fClick("Ok");
        }
        // A newly created profile becomes the selected one.
        Assert.Equal("Cid", selectProfile);
        // Slots follow creation order, so Profile1 holds Bob.
        fClick("Profile1");
        Assert.Equal("Bob", selectProfile);
        Assert.Same(menu.pGUI.select, fFind<Image>("Profile1").sprite);
        Assert.Same(menu.pGUI.normal, fFind<Image>("Profile2").sprite);
        fClick("ProfilesClose");

        fRestart();
        Assert.Equal("Bob", selectProfile);
        fClick("Profiles");
        fClick("Delete");
        Assert.Equal("Delete the profile Bob?", fFind<TMPro.TextMeshProUGUI>("DeleteText").text);
        fClick("DeleteYes");
        // Deleting Bob selects Ann, the first remaining profile, and the slots close up so that
        // Profile2 disappears and Cid moves to Profile1.
        Assert.Equal("Ann", selectProfile);
        Assert.Null(GameObject.Find("Profile2"));
        fClick("Profile1");
        Assert.Equal("Cid", selectProfile);
        fClick("Delete");
        fClick("DeleteYes");
        Assert.Equal("Ann", selectProfile);
        fClick("Delete");
        fClick("DeleteYes");
        // With no profiles left, the selection is an empty string and the name window reopens.
        Assert.Equal("", selectProfile);
        Assert.NotNull(GameObject.Find("EditNameWindow"));
        Assert.Empty(Host.errors);

        fRestart();
        Assert.Equal(0, ProfilerSystems.fGetProfileCount());
        Assert.NotNull(GameObject.Find("EditNameWindow"));
    }

    [Fact]
    public void TheProfileFileIsEncodedAndReadsBack()
    {
        fStartWithProfile("Ann");
        Game.money = 1234;
        fClick("Store");
        Assert.Equal("1234", fFind<TMPro.TextMeshProUGUI>("Money").text);
        fClick("StoreClose");

        string text = File.ReadAllText(profileFile);
        // The raw number must not appear in the file; only its encrypted form, written as a quoted
        // attribute value, may.
        Assert.DoesNotContain("1234", text);
        Assert.Contains("\"" + Encrypter.fEncrypt("1234") + "\"", text);
        Assert.Equal("1234", Decrypter.fDecrypt(Encrypter.fEncrypt("1234")));
        Game.money = 0;
        fRestart();
        Assert.Equal(1234, Game.money);
        Assert.Empty(Host.errors);
    }
}
