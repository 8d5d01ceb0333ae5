/*
 * Creates NumberOfNPC yellow "@" labels in Start, all placed at the world origin. SpawnType 0
 * gives each a TextMeshPro component, and any other value gives each a legacy TextMesh drawn with
 * TheFont.
 */
namespace TMPro.Examples
{
    using UnityEngine;

    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
        }

        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // SpawnType does not change inside the loop, so every spawned object gets the same
                // kind of text component.
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro textMeshes = go.AddComponent<TextMeshPro>();
                    textMeshes.alignment = TextAlignmentOptions.Center;
                    textMeshes.fontSize = 96;
                    textMeshes.text = "@";
                    textMeshes.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // This branch needs TheFont assigned, because the font's material is copied
                    // onto the renderer before the font itself is set.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }
    }
}
