/*
 * Runs the jigsaw minigame. Awake publishes gate and then broadcasts to child objects so that each
 * PuzzlePart registers itself. Start zeroes every target and starts a coroutine that scatters the
 * pieces to random spots, after which the controller marks itself ready and disables itself.
 * PuzzlePart calls fValidate on each snap; once all registered pieces are placed, the level is
 * scored and saved, and the next scene loads after a 5 second celebration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzlesController : MonoBehaviour
{
    public static PuzzlesController gate;


    public GameObject fanfar;
    public bool move;
    public bool ready;

    public List<PuzzlePart> puzzles = new List<PuzzlePart>();

    public int donePuzzles;
    public int needPuzzles;

    public bool useBorder;
    public float speed;
    public Vector2 fieldSize;
    public float borderDownOffset, borderUpOffset, borderLeftOffset, borderRightOffset;
    public Color final;

    public int curentLayer = 1;

    public GameObject hiders;
    public Animator anim;

    private void Awake()
    {
        gate = this;
        // gate must be set first, because each AwakePuzzzles reads PuzzlesController.gate.
        BroadcastMessage("AwakePuzzzles");
    }

    private void Start()
    {
        foreach(PuzzlePart puzzle in puzzles)
        {
            // With zero targets, Update first draws every piece toward the origin, by at most
            // speed times deltaTime per frame.
            puzzle.target = Vector3.zero;
        }

        needPuzzles = puzzles.Count;
        hiders.SetActive(true);
        StartCoroutine(fSetRandomTarget());
    }

    private void Update()
    {
        foreach(PuzzlePart puzzle in puzzles)
        {
            puzzle.position = Vector3.MoveTowards(puzzle.position, puzzle.target, speed * Time.deltaTime);
        }
    }

    private IEnumerator fSetRandomTarget()
    {
        yield return new WaitForSeconds(2.5f);
        foreach (PuzzlePart puzzle in puzzles)
        {
            // Targets spread over plus or minus fieldSize, e.g. fieldSize (4, 3) gives x in -4..4
            // and y in -3..3, and a new piece starts moving every 0.05 seconds.
            puzzle.target = new Vector2(Random.Range(-fieldSize.x, fieldSize.x), Random.Range(-fieldSize.y, fieldSize.y));
            puzzle.plygonCollider.enabled = true;
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(1f);
        ready = true;
        hiders.SetActive(false);
        State.anyWindowsActive = false;
        // Disabling the component stops Update, so pieces are no longer pulled toward their
        // targets and stay where the player drags them.
        this.enabled = false;
    }

    public void fValidate()
    {
        // needPuzzles is the count registered at Start, so this passes once every piece has
        // snapped.
        if(donePuzzles >= needPuzzles)
        {
            Game.levelStars[Game.packSelect, Game.levelSelect] = -1;

            Game.minigames[GameSystems.fGetCurrentBack()] = true;
            GameSystems.fOpenNextLevel(Game.packSelect, Game.levelSelect);

            ProfilerSaver.fSaveLevels();
            ProfilerSaver.fSaveMiniGame();
            ProfilerSaver.fSaveFile();

            VeiwBack();
        }
    }

    public void VeiwBack()
    {
        fanfar.SetActive(true);
        anim.enabled = true;
        anim.Play("Veiw");
        AudioManager.fPlaySound(AudioKey.sound49);
        Invoke("LoadNextScenes", 5);
    }

    private void LoadNextScenes()
    {
        if (GameSystems.fDialogueTime())
        {
            SceneManager.fLoadScene(Scenes.dialogue);
        }
        else
        {
            // Mirrors the skip path in MiniGameController.fSkip: next pack if its world can open,
            // level 0, unless this is the last pack.
            if (Game.packSelect + 1 <= Game.packAmount - 1)
            {
                if (GameSystems.fCanOpenNextWorld())
                {
                    Game.packSelect++;
                }
                Game.levelSelect = 0;
            }
            ProfilerSaver.fSaveMiniGame();
            ProfilerSaver.fSaveLevels();
            ProfilerSaver.fSaveFile();
            SceneManager.fLoadScene(Scenes.map);
        }
    }
}
