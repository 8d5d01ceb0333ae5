/*
 * On levels 2, 33, 65, 97 and 129 the animator is switched off and nothing plays; on every other
 * level it plays the Back_Veiw state when the scene starts.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelVeiw_Controller : MonoBehaviour {
    public Animator anim;

    void Awake()
    {
        if (Game.currentLevel == 2 ||
            Game.currentLevel == 33 ||
            Game.currentLevel == 65 ||
            Game.currentLevel == 97 ||
            Game.currentLevel == 129)
        {
            anim.enabled = false;
            return;
        }
        anim.enabled = true;
        anim.Play("Back_Veiw");
    }
}
