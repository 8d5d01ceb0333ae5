/*
 * Checks the Logger. It records what Debug reports under Logs.unityExeption and writes it to a
 * file on quit. It also keeps per-key lists, filled by card creation, the Validator and direct
 * calls, that can be read from either end. fTempData first points the data folder into the
 * temporary folder, so the log file lands where the test looks for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Unity = UnityEngine.SceneManagement.SceneManager;

public class LoggingTests : Play
{
    /// <summary> The data folder in the temporary folder, so that the logs go there </summary>
    void fTempData()
    {
        // temp/Game becomes the game folder and the repository's src/Resources the resources, so
        // the log file appears in temp/Logs.
        Host.fSetPaths(Path.Combine(temp, "Game"), Path.Combine(Startup.fFindRoot(AppContext.BaseDirectory), "src", "Resources"));
    }

    [Fact]
    public void TheLoggerKeepsWhatDebugReportsAndWritesItOnQuit()
    {
        fTempData();
        Host.fRegisterScene("Log", () =>
        {
            new GameObject("Logger").AddComponent<Logger>();
            new GameObject("Example").AddComponent<ExampleScript>();
        });
        // The asserts show ExampleScript reporting a log, a warning and an error once the scene
        // runs.
        Unity.LoadScene("Log");
        Host.fRun(0.05f);
        Assert.Contains("Warning: Test - Warning", RemoteLogger.entries);
        Assert.Equal("Error: Test - Error", Logger.fGetLogItemOnEnd(Logs.unityExeption));

        // Quitting writes the file; exactly one file is expected, and each line joins the key and
        // the entry with "||".
        Application.Quit();
        string log = File.ReadAllText(Assert.Single(Directory.GetFiles(Path.Combine(temp, "Logs"))));
        Assert.Contains(" UnityExeption||Log: Test - Log", log);
        Assert.Contains(" UnityExeption||Error: Test - Error", log);
    }

    [Fact]
    public void TheCardCreatorsAndTheValidatorsRecordsAndLookupsByKey()
    {
        fStart();
        fTempData();
        LevelScene.fRegister();
        LevelScene.fProfile(1, "Ann"); // a level runs with a profile loaded, not what earlier tests left
        Assert.True(LevelScene.fLoad());
        // The last created card must be in one of the three storage lists: on the field, in the
        // deck or collected.
        Assert.Contains(Logger.fGetLogItemOnEnd(Logs.create), CardStorage.cardsOnFieldList.Concat(CardStorage.cardsInDeckList).Concat(CardStorage.cardsCollectedList));

        Validator validator = null;
        Host.fRegisterScene(Scenes.level, () =>
        {
            new GameObject("Logger").AddComponent<Logger>();
            validator = new GameObject("Validator").AddComponent<Validator>();
            validator.buttonEnd = new GameObject("End");
            validator.trophieGUI = validator.gameObject.AddComponent<TrophieGUI>();
            validator.trophieGUI.trophie = new GameObject("Trophie");
            validator.trophieGUI.trophieWindow = new GameObject("Window");
        });
        // With an empty field list, one click and 1.1 s of frames end with the validator logging
        // Finish.
        CardStorage.cardsOnFieldList = new List<CardData>();
        Unity.LoadScene(Scenes.level);
        Host.fRun(0.05f);
        Host.fMouseButton(0, true);
        Host.fRun(1.1f);
        Assert.Equal("Finish", Logger.fGetLogItemOnEnd(Logs.validationResult));

        // Entries under one key keep their order: the start gives the first added and the end the
        // last.
        Logger.fAddLog("Lookup", 1);
        Logger.fAddLog("Lookup", 2);
        Assert.Equal(1, Logger.fGetLogItemOnStart("Lookup"));
        Assert.Equal(2, Logger.fGetLogItemOnEnd("Lookup"));
        // An unknown key returns a message instead of throwing, and the same message is logged
        // under unityExeption with a "Log: " prefix.
        Assert.Equal("MESSAGE : Log 'None' not found.", Logger.fGetLogItemOnEnd("None"));
        Assert.Equal("Log: MESSAGE : Log 'None' not found.", Logger.fGetLogItemOnEnd(Logs.unityExeption));
        // An unknown card type code falls back to N and logs a warning.
        Assert.Equal("N", CardType.fCreateCardType("Q").type);
        Assert.Equal("Warning: WARNING! CardType 'Q' not found. CardType.type will be set to 'N'", Logger.fGetLogItemOnEnd(Logs.unityExeption));
        Assert.Empty(Host.errors);
    }
}
