/*
 * Boot sequence. It sets the platform flags, copies the LevelSettings asset into Game's statics,
 * sets up localization and the first profile load, then loads the main menu.
 */
using System;
using UnityEngine;

public class Loader : MonoBehaviour
{
    public LevelSettings lvl;

    [Range(0, 100)]

    public int chanceGetNeededCard;

    public LoadingBar loading;

    void Start()
    {
        Status.fSetPlatform();

        fSetSettings();
        Localizator.fSetLocalization();
        ProfilerPreload.fFirstLoad();

        loading.fLoad(Scenes.mainMenu);
    }

    private void fSetSettings()
    {
        Game.worldAmount = lvl.worldAmount;
        Game.packAmount = lvl.packAmount;
        Game.levelAmount = lvl.levelAmount;
        Game.maxStars = lvl.maxStars;
        // Integer division: 40 packs in 5 worlds gives 8 packs per world. Any remainder is
        // dropped.
        Game.packsInWorld = lvl.packAmount / lvl.worldAmount;
        Game.levelsInPack = lvl.levelAmount / lvl.packAmount;
        Game.wildCardGot = new bool[lvl.levelAmount];
        Game.worldCost = lvl.worldCost;
        // levelOpen and levelStars are new arrays of packAmount × levelsInPack, all false and all
        // zero.
        Game.levelOpen = new bool[lvl.packAmount, Game.levelsInPack];
        Game.levelPlayOpen = new bool[lvl.packAmount];
        Game.levelStars = new int[lvl.packAmount, Game.levelsInPack];
        Game.dialoguesPack = lvl.dialoguesPack;
        Game.minigamePack = lvl.minigamePack;
        Game.hiddenPack = lvl.hiddenPack;
        Game.effectsOpen = lvl.levelEffectsOpen;
        Game.jokerInLevel = lvl.levelJoker;
        Game.levelsChanceGetNeededCard = lvl.levelsChanceGetNeededCard;
    }
}
