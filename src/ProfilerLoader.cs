/*
 * Restores the selected profile's saved state from the shared XML document into static game
 * fields. fLoadAllData runs one loader per section. Each loader finds its section element under
 * the selected profile, reads attributes by name, passes each value through Decrypter.fDecrypt and
 * converts the text with Convert. Every section except trophies is reached through
 * ProfilerSystems.fGetNodeOfElement, which first adds a missing section element to the document.
 * Attribute names and formats mirror ProfilerSaver, so a saved value returns to the same field. A
 * profile must be selected beforehand, or the profile lookup returns null.
 */
using System;
using System.Xml;
using UnityEngine;

public class ProfilerLoader : ProfilerData
{
    //Сектор публичных методов
    //Подсистема Загрузка
    /// <summary> Метод загружает данные из документа XML для выбранного профиля</summary>
    public static void fLoadAllData()
    {
        // Sections load one after another; an exception in any of them ends the sequence and
        // leaves the fields of later sections as they were.
        fLoadShop();
        fLoadOptions();
        fLoadMiniGame();
        fLoadHidden();
        fLoadBeans();
        fLoadDialogues();
        fLoadTrophies();
        fLoadLevels();
        fLoadHeroes();
    }

    //Сектор внутренних методов
    //подсистема Загрузки
    /// <summary> Метод загружает данные магазина для выбранного профиля</summary>
    private static void fLoadShop()
    {
        XmlElement shop = (XmlElement)ProfilerSystems.fGetNodeOfElement(shop_NodeName);

        Game.money = Convert.ToInt32(Decrypter.fDecrypt(shop.GetAttribute(shop_Money_AttributeName)));
        Game.activeItem = Convert.ToBoolean(Decrypter.fDecrypt(shop.GetAttribute(shop_Active_Item_AttributeName)));
        Game.lifes = Convert.ToInt32(Decrypter.fDecrypt(shop.GetAttribute(shop_Lifes_AttributeName)));
        // The attribute holds the Ticks count written by fSaveShop, so the same instant is
        // rebuilt, with its Kind set to Unspecified.
        Game.newLifeDate = new DateTime(Convert.ToInt64(Decrypter.fDecrypt(shop.GetAttribute(shop_NewLife_AttributeName))));
        // Flag i is read from the name at index i of shop_Hero_AttributeName; that array and
        // Game.boughtShopItem each need at least Const.shopeObjectCount entries.
        for (int i = 0; i < Const.shopeObjectCount; i++)
            Game.boughtShopItem[i] = Convert.ToBoolean(Decrypter.fDecrypt(shop.GetAttribute(ProfilerConstants.shop_Hero_AttributeName[i])));
    }
    /// <summary> Метод загружает настройки для выбранного профиля</summary>
    private static void fLoadOptions()
    {
        XmlElement settings = (XmlElement)ProfilerSystems.fGetNodeOfElement(settings_NodeName);

        // musicVolume comes from the Sound attribute and soundVolume from the Music one, the same
        // pairing fSaveOptions writes, so each volume returns to its own field.
        Options.musicVolume = Convert.ToSingle(Decrypter.fDecrypt(settings.GetAttribute(settings_Sound_AttributeName)));
        Options.soundVolume = Convert.ToSingle(Decrypter.fDecrypt(settings.GetAttribute(settings_Music_AttributeName)));
        Options.gameCursor = Convert.ToBoolean(Decrypter.fDecrypt(settings.GetAttribute(settings_Cursor_AttributeName)));
        Options.faceSelected = Convert.ToInt32(Decrypter.fDecrypt(settings.GetAttribute(settings_Face_AttributeName)));
        Options.backSelected = Convert.ToInt32(Decrypter.fDecrypt(settings.GetAttribute(settings_Back_AttributeName)));
        Options.help = Convert.ToBoolean(Decrypter.fDecrypt(settings.GetAttribute(settings_Help_AttributeName)));
        Options.fullScreen = Convert.ToBoolean(Decrypter.fDecrypt(settings.GetAttribute(settings_Screen_AttributeName)));
        // A missing or unparsable chance value falls back to 0 instead of aborting the load; no
        // other setting has this fallback.
        try
        {
            LevelCash.chanceGetNeededCard = Convert.ToInt32(Decrypter.fDecrypt(settings.GetAttribute(settings_Chance_AttributeName)));
        }
        catch
        {
            LevelCash.chanceGetNeededCard = 0;
        }
        Options.fSetCursor();
    }
    /// <summary> Метод загружает бонус игры для выбранного профиля</summary>
    private static void fLoadMiniGame()
    {
        XmlElement miniGame = (XmlElement)ProfilerSystems.fGetNodeOfElement(minigame_NodeName);
        // One attribute is read per array entry, named by the base name plus the index, so a
        // length of 3 reads suffixes 0, 1 and 2; beans, dialogues and hidden follow the same
        // scheme.
        for (int i = 0; i < Game.minigames.Length; i++)
            Game.minigames[i] = Convert.ToBoolean(Decrypter.fDecrypt(miniGame.GetAttribute(minigame_AttributeName + i)));
    }
    /// <summary> Метод загружает данные о открытенных коллекционных объектах для выбранного профиля</summary>
    private static void fLoadBeans()
    {
        XmlElement xmlBeans = (XmlElement)ProfilerSystems.fGetNodeOfElement(beans_NodeName);
        for (int i = 0; i < Game.beansOpen.Length; i++)
            Game.beansOpen[i] = Convert.ToBoolean(Decrypter.fDecrypt(xmlBeans.GetAttribute(beans_AttributName + i)));
    }
    /// <summary> Метод загружает данные о открытенных диалогах для выбранного профиля</summary>
    private static void fLoadDialogues()
    {
        XmlElement dialogues = (XmlElement)ProfilerSystems.fGetNodeOfElement(dialogues_NodeName);
        for (int i = 0; i < Game.dialogues.Length; i++)
            Game.dialogues[i] = Convert.ToBoolean(Decrypter.fDecrypt(dialogues.GetAttribute(dialogues_AttributeName + i)));
    }
    /// <summary>Метод загружает данные о выполненных заданиях в игре "Поиск предметов на сцене" для выбранного профиля</summary>
    private static void fLoadHidden()
    {
        XmlElement hidden = (XmlElement)ProfilerSystems.fGetNodeOfElement(hidden_NodeName);
        for (int i = 0; i < Game.hidden.Length; i++)
            Game.hidden[i] = Convert.ToBoolean(Decrypter.fDecrypt(hidden.GetAttribute(hidden_AttributeName + i)));
    }

    /// <summary> Метод загружает данные о показе и количестве трофеев для выбранного профиля</summary>
    private static void fLoadTrophies()
    {
        // These elements are reached by direct indexing rather than fGetNodeOfElement, so the
        // trophies element and its Count and Showed children are not created here if absent.
        XmlElement xmlTrophiesAmount = ProfilerSystems.fGetNodeOfSelectProfile()[trophies_NodeName][trophies_Count_NodeName];
        XmlElement xmlTrophiesShowed = ProfilerSystems.fGetNodeOfSelectProfile()[trophies_NodeName][trophies_Showed_NodeName];
        for (int i = 0; i < TrophiesController.trophies.Length; i++)
        {
            // Both values of trophy i use the name trophies_AttributeName + i and are told apart
            // by their parent element.
            TrophiesController.trophies[i].amount = Convert.ToInt32(Decrypter.fDecrypt(xmlTrophiesAmount.GetAttribute(trophies_AttributeName + i)));
            TrophiesController.trophies[i].showed = Convert.ToBoolean(Decrypter.fDecrypt(xmlTrophiesShowed.GetAttribute(trophies_AttributeName + i)));
        }
    }
    /// <summary> Метод загружает данные о открытых уровнях и их статусах для выбранного профиля</summary>
    private static void fLoadLevels()
    {
        XmlNode xmlLevelAttributes = ProfilerSystems.fGetNodeOfElement(levels_NodeName);
        XmlElement xmlLevel = (XmlElement)xmlLevelAttributes;

        // These are read before the loop, because the loop reassigns xmlLevel to each level's
        // child element.
        Game.packSelect = Convert.ToInt32(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_packSelect)));
        Game.levelSelect = Convert.ToInt32(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_levelSelect)));

        // Wild values are read without Decrypter, matching the plain text the saver writes.
        for (int i = 0; i < 4; i++)
            LevelCash.wildValues[i] = Convert.ToInt32(xmlLevel.GetAttribute(ProfilerConstants.levels_wildCard_AttributeName[i]));

        // iWild counts levels across all packs and equals pack * levelsInPack + level; with 5
        // levels per pack, pack 2 level 3 fills wildCardGot[13].
        for (int pack = 0, iWild = 0; pack < Game.packAmount; pack++)
            for (int level = 0; level < Game.levelsInPack; level++, iWild++)
            {
                // Each level's child element is named from a fixed prefix, the pack index, a fixed
                // separator and the level index, the same name fSaveLevels uses.
                xmlLevel = xmlLevelAttributes["팩" + pack + "_수평" + level];
                Game.levelOpen[pack, level] = Convert.ToBoolean(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_Status_AttributeName)));
                Game.levelStars[pack, level] = Convert.ToInt32(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_Stars_AttributeName)));
                // levelPlayOpen is per pack but is assigned at every level, so the pack's last
                // level decides it.
                Game.levelPlayOpen[pack] = Convert.ToBoolean(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_PlayOpen_AttributeName)));
                Game.wildCardGot[iWild] = Convert.ToBoolean(Decrypter.fDecrypt(xmlLevel.GetAttribute(levels_Wild_Card_Got_AttributeName)));
            }
    }
    /// <summary> Метод загружает данные о статусе героев игры для выбранного профиля</summary>
    public static void fLoadHeroes()
    {
        // Hero i uses the names at index i of two ProfilerConstants arrays, which need at least
        // Const.heroCount entries.
        XmlElement heroes = (XmlElement)ProfilerSystems.fGetNodeOfElement(heroes_NodeName);
        for (int i = 0; i < Const.heroCount; i++)
        {
            Game.heroOpen[i] = Convert.ToBoolean(Decrypter.fDecrypt(heroes.GetAttribute(ProfilerConstants.heroes_Open_AttributeName[i])));
            Heroes.heroesCurrentTimeout[i] = Convert.ToInt32(Decrypter.fDecrypt(heroes.GetAttribute(ProfilerConstants.heroes_AttributeName[i])));
        }
    }
}
