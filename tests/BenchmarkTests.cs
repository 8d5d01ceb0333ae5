/*
 * Checks that Benchmark03, with spawn type 0 or 1, creates exactly three labels in a registered
 * scene, each an "@" in yellow, and that the TextMesh kind uses the given font's material.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class BenchmarkTests : Play
{
    [Theory, InlineData(0), InlineData(1)]
    public void Benchmark03SpawnsItsLabels(int type)
    {
        Font font = new Font();
        Host.fRegisterScene("Benchmark", () =>
        {
            TMPro.Examples.Benchmark03 b = new GameObject("Benchmark").AddComponent<TMPro.Examples.Benchmark03>();
            b.SpawnType = type;
            b.NumberOfNPC = 3;
            b.TheFont = font;
        });
        UnityEngine.SceneManagement.SceneManager.LoadScene("Benchmark");
        Host.fRun(0.05f);
        int n = 0;
        // Renaming each found object to "Seen" lets the next Find reach another one, so n counts
        // the labels and the loop ends once none is left.
        for (GameObject g; (g = GameObject.Find("New Game Object")) != null; n++)
        {
            g.name = "Seen";
            Assert.Equal("@", type == 0 ? g.GetComponent<TextMeshPro>().text : g.GetComponent<TextMesh>().text);
            Assert.Equal(new Color(1, 1, 0, 1), type == 0 ? g.GetComponent<TextMeshPro>().color : g.GetComponent<TextMesh>().color);
            Assert.True(type == 0 || g.GetComponent<Renderer>().sharedMaterial == font.material);
        }
        Assert.Equal(3, n);
        Assert.Empty(Host.errors);
    }
}
