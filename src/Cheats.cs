/*
 * Developer cheat keys that survive scene loads. Each frame with a key press, the listed
 * ButtonController buttons are checked. They add money, fill lives, mark packs as completed with a
 * chosen star count, grant trophies, delete the current profile, finish the level or minigame, or
 * show a move hint. Map-only actions change Game's star and open tables, then save and reload the
 * map. F1 toggles an on-screen key list drawn with OnGUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cheats : MonoBehaviour {
  public bool showCheats;
  //-------------------------------------------------------------
  Text moneyLabel;
  //-------------------------------------------------------------

  string[] txt = {"F1 - скрыть/показать",
                    "Numpad 0 - пройти левел",
                    "Numpad 1 - добавить 10000 денег",
                    "Numpad 2 - пройти последний пак(3 звезды/уровень)",
                    "Numpad 3 - пройти последний пак(1 звезда/уровень)",
                    "Numpad 5 - пройти выбраный пак на 3 звезды/уровень(работает в окне выбора уровня)",
                    "Numpad 6 - показать возможные ходы",
                    "Numpad 7 - пройти все паки на 3 звезды/уровень",
                    "Numpad 8 - получить все трофеи",
                    "Numpad 9 - удалить все сейвы (работает с карты)"
                   };
  //-------------------------------------------------------------
  void Awake () {
    DontDestroyOnLoad(gameObject);
  }
  //-------------------------------------------------------------
  void Start () {
    if (!Status.useCheats) {
      // Only this component is removed; the object itself stays alive across scenes.
      Destroy(this);
    }
  }
  //-------------------------------------------------------------
  void Update () {
    if (Input.GetKeyDown("f1")) {
      showCheats = !showCheats;
    }

    // F1 is read before this exit; the other checks need a key pressed this frame.
    if (!Input.anyKeyDown) {
      return;
    }

    if (ButtonController.fButtonDown(Buttons.addMoney)) {
      fAddMoney();
    }
    if (ButtonController.fButtonDown(Buttons.addLifes)) {
      fAddLifes();
    }
    if (ButtonController.fButtonDown(Buttons.finishLastPack_3)) {
      fFinishLastPack(3);
    }
    if (ButtonController.fButtonDown(Buttons.finishLastPack_1)) {
      fFinishLastPack(1);
    }
    if (ButtonController.fButtonDown(Buttons.finishCurrentPack)) {
      fFinishCurrentPack();
    }
    if (ButtonController.fButtonDown(Buttons.finishAllPacks)) {
      fFinishAllPacks();
    }
    if (ButtonController.fButtonDown(Buttons.getAllTrophies)) {
      fGetAllTrophies();
    }
    if (ButtonController.fButtonDown(Buttons.deleteSave)) {
      fDeleteSave();
    }

    // One button finishes the level in the level scene, unless it has already finished, and skips
    // the game in the minigame scene.
    if (ButtonController.fButtonDown(Buttons.finishLevel) && SceneManager.fActiveSceneIs(Scenes.level) && !CardStorage.gate.finish) {
      fFinishLevel();
    }
    if (ButtonController.fButtonDown(Buttons.finishLevel) && SceneManager.fActiveSceneIs(Scenes.minigame)) {
      fSkipMinigame();
    }

    if (ButtonController.fButtonDown(Buttons.lightCard)) {
      CardStorage.fLightCard();
    }

  }
  //-------------------------------------------------------------
  void fAddMoney () {
    Game.money += 10000;
    // The label is updated only when a reference has been set; the money value changes either way.
    if (moneyLabel != null) {
      moneyLabel.text = Game.money + "";
    }
    ProfilerSaver.fSaveShop();
    ProfilerSaver.fSaveFile();
  }
  //-------------------------------------------------------------
  void fFinishLastPack (int stars) {
    if (!SceneManager.fActiveSceneIs(Scenes.map)) {
      return;
    }

    // The first element of fGetMaxOpenLevel's result is used as the pack index.
    int packID = GameSystems.fGetMaxOpenLevel()[0];
    for (int i = 0; i < Game.levelsInPack; i++) {
      Game.levelStars[packID, i] = stars;
      Game.levelOpen[packID, i] = true;
    }

    // Opening the level after the pack's last one unlocks what comes next; fFinishAllPacks does
    // not do this step.
    GameSystems.fOpenNextLevel(packID, Game.levelsInPack - 1);
    fRestartMap();
  }
  //-------------------------------------------------------------
  void fFinishCurrentPack () {
    if (!SceneManager.fActiveSceneIs(Scenes.map)) {
      return;
    }

    for (int i = 0; i < Game.levelsInPack; i++) {
      // Uses the pack currently selected on the map, always with 3 stars.
      Game.levelStars[Game.packSelect, i] = 3;
      Game.levelOpen[Game.packSelect, i] = true;
    }

    GameSystems.fOpenNextLevel(Game.packSelect, Game.levelsInPack - 1);
    fRestartMap();
  }
  //-------------------------------------------------------------
  void fFinishAllPacks () {
    if (!SceneManager.fActiveSceneIs(Scenes.map)) {
      return;
    }

    for (int i = 0; i < Game.packAmount; i++) {
      for (int j = 0; j < Game.levelsInPack; j++) {
        Game.levelStars[i, j] = 3;
        Game.levelOpen[i, j] = true;
      }
    }

    fRestartMap();
  }
  //-------------------------------------------------------------
  void fFinishLevel () {
    StartCoroutine(CardStorage.gate.fFinishLevel());
  }
  //-------------------------------------------------------------
  void fSkipMinigame () {
    // The progress bar is filled before skipping, so it shows as complete.
    MiniGameController.gate.progress.fillAmount = 1;
    MiniGameController.gate.fSkip();
  }
  //-------------------------------------------------------------
  void fGetAllTrophies () {
    for (int i = 0; i < TrophiesController.trophies.Length; i++) {
      TrophiesController.trophies[i].amount = TrophiesController.trophies[i].amountToGet;
    }
    ProfilerSaver.fSaveTrophies();
    ProfilerSaver.fSaveFile();
  }
  //-------------------------------------------------------------
  void fAddLifes () {
    // Lives are set to the maximum, not increased, so pressing the button again changes nothing.
    Game.lifes = Game.lifesMax;
    ProfilerSaver.fSaveShop();
    fRestartMap();
  }
  //-------------------------------------------------------------
  void fDeleteSave () {
    if (!SceneManager.fActiveSceneIs(Scenes.map)) {
      return;
    }

    // The profile is deleted, a profile is selected, and the file is saved before leaving for the
    // main menu.
    ProfilerSystems.fDeleteCurrentProfile();
    ProfilerSystems.fSetSelectProfile();
    ProfilerSaver.fSaveFile();
    SceneManager.fLoadScene(Scenes.mainMenu);
  }
  //-------------------------------------------------------------

  void fRestartMap () {
    // Saves the level tables, then reloads the map so it redraws from the new data.
    ProfilerSaver.fSaveLevels();
    ProfilerSaver.fSaveFile();
    SceneManager.fLoadScene(Scenes.map);
  }
  //-------------------------------------------------------------
  void OnGUI () {
    if (showCheats) {
      for (i = 0; i < txt.Length; i++) {
        // Each label sits 20 pixels below the one before it, so entry 3 is drawn at y = 80.
        GUI.Label(new Rect(20, 20 + i * 20, 800, 50), "<color=#ff0055>" + txt[i] + "</color>");
      }
    }
  }

  /// <summary>
  /// i is a field used as OnGUI's loop index.
  /// </summary>
  int i;
}
