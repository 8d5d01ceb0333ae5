/*
 * Builds a small UI scene in code and checks the localisation parts in it. Keys fill both Text and
 * TextMeshPro fields, and a LocalizationTextUpdater applies its layout only for its own language.
 * The logo is picked by language key, and a gameLogo.png dropped into the language folder under
 * the data folder replaces it. The scene is registered with the host as Ui and loaded twice, the
 * second time after the host's paths point at a temporary game folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalisedUiTests : Play
{
    [Fact]
    public void TheSceneTakesTheLanguagesTextsLayoutAndLogo()
    {
        fStart();
        Text text = null, missing = null;
        TextMeshProUGUI mesh = null, meshOnly = null;
        LocalizationTextUpdater en = null, de = null;
        Image logo = null;
        Sprite enLogo = new Sprite(), deLogo = new Sprite();
        // The locals are assigned inside the builder so the asserts below can reach the objects it
        // creates.
        Host.fRegisterScene("Ui", () =>
        {
            text = new GameObject("Text").AddComponent<Text>();
            missing = new GameObject("Missing").AddComponent<Text>();
            mesh = new GameObject("Mesh").AddComponent<TextMeshProUGUI>();
            meshOnly = new GameObject("MeshOnly").AddComponent<TextMeshProUGUI>();
            // Three cases: a key with both a Text and a mesh field, a key absent from the tables,
            // and a key with only a mesh field.
            new GameObject("Texts").AddComponent<LocalizationController>().LM = new[] {
                new LocalizationModule { key = "windowname_txt_premium", localizableText = text, localizableMeshText = mesh, toLower = true },
                new LocalizationModule { key = "no_such_key", localizableText = missing },
                new LocalizationModule { key = "title_txt_hello_default_name", localizableMeshText = meshOnly } };
            en = new GameObject("En", typeof(RectTransform)).AddComponent<LocalizationTextUpdater>();
            de = new GameObject("De", typeof(RectTransform)).AddComponent<LocalizationTextUpdater>();
            // Both updaters get the same layout and differ only in language. Only the one for the
            // current language applies it: en ends at (1,2,3) and 50 by 20, while de stays at
            // zero.
            foreach (LocalizationTextUpdater u in new[] { en, de })
            {
                u.enablePosition = u.enableSize = u.enableTextSize = true;
                u.position = new Vector3(1, 2, 3);
                u.size = new Vector2(50, 20);
                u.text = mesh;
                u.textSize = 20;
            }
            en.language = "en";
            de.language = "de";
            LogoController lc = new GameObject("Logo").AddComponent<LogoController>();
            lc.image = logo = lc.gameObject.AddComponent<Image>();
            lc.logos = new[] { new Logo { key = "en", image = enLogo }, new Logo { key = "de", image = deLogo } };
            new GameObject("Title").AddComponent<WindowTitle>();
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Ui");
        Host.fRun(0.05f);

        // A key shared by Text and mesh fills both with the same string; a missing key yields the
        // text IExeption instead of throwing.
        Assert.Equal("FULL VERSION", text.text);
        Assert.Equal("FULL VERSION", mesh.text);
        Assert.Equal("IExeption", missing.text);
        Assert.Equal("Player", meshOnly.text);
        Assert.Equal(new Vector3(1, 2, 3), en.transform.localPosition);
        Assert.Equal(new Vector2(50, 20), ((RectTransform)en.transform).sizeDelta);
        Assert.Equal(20f, mesh.fontSize);
        Assert.Equal(Vector3.zero, de.transform.localPosition);
        Assert.Same(enLogo, logo.sprite);
        // Windows' user32 is absent: WindowTitle.Start throws, as Unity would log it, and the game runs on
        Assert.IsType<DllNotFoundException>(Assert.Single(Host.errors));

        // A gameLogo.png in the language folder beside the data folder replaces the built-in logo
        string root = Startup.fFindRoot(AppContext.BaseDirectory);
        // Reads the data folder's name from LogoController's own source, taking the path segment
        // between "/../" and "/Resources", so the test builds the same path the controller reads
        // from.
        string data = Regex.Match(File.ReadAllText(Path.Combine(root, "src", "LogoController.cs")), @"/\.\./([^/]+)/Resources").Groups[1].Value;
        string folder = Path.Combine(temp, data, "Resources", "Localization", "en");
        Directory.CreateDirectory(folder);
        // A 32-byte file; the asserts below expect it to load as a texture 4 wide with a sprite
        // covering the full 4 by 2.
        byte[] png = new byte[32];
        png[19] = 4;
        png[23] = 2;
        File.WriteAllBytes(Path.Combine(folder, "gameLogo.png"), png);
        // Makes temp/Game the game folder, so the controller's "../" path lands in the temp folder
        // prepared above.
        Host.fSetPaths(Path.Combine(temp, "Game"), Path.Combine(root, "src", "Resources"));
        UnityEngine.SceneManagement.SceneManager.LoadScene("Ui");
        Host.fRun(0.05f);
        Assert.Equal(4, logo.sprite.texture.width);
        Assert.Equal(new Rect(0, 0, 4, 2), logo.sprite.rect);
    }
}
