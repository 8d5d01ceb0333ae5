/*
 * Copies the selected profile's state from static game fields into the shared XML document and
 * writes the document to disk. Each section writer turns a value into text by concatenating it
 * with an empty string. It passes the text through Encrypter.fEncrypt, except for wild-card
 * values, and sets it as an attribute, replacing any earlier value. Most writers reach their
 * element through ProfilerSystems.fGetNodeOfElement, which creates a missing one; the minigame,
 * trophies and wild-card writers index the profile node directly. Only fSaveFile touches the disk,
 * so until it runs the section writers change only the in-memory document.
 */
using System;
using System.IO;
using System.Xml;
public class ProfilerSaver : ProfilerData
{
    //Сектор публичных методов
    //Подсистема Сохранения
    /// <summary>Метод сохраняет все данные
    /// </summary>
    public static void fSaveAll()
    {
        // fSaveHeroes is not in this sequence, so hero data reaches the file only if it is called
        // before a save.
        fSaveShop();
        fSaveOptions();
        fSaveDialogues();
        fSaveHidden();
        fSaveBeans();
        fSaveMiniGame();
        fSaveTrophies();
        fSaveLevels();
        fSaveWilds();
        // The file is written last so that it holds every section set above.
        fSaveFile();
    }
    /// <summary> Метод сохраняет данные в файл</summary>
    public static void fSaveFile()
    {
        // If the first save throws for any reason, the directory is created and the save is tried
        // once more; a second failure reaches the caller.
        try
        {
            doc.Save(path + "/" + ProfilerConstants.fileName);
        }
        catch
        {
            Directory.CreateDirectory(path);
            doc.Save(path + "/" + ProfilerConstants.fileName);
        }
    }
    /// <summary> Метод сохраняет данные магазина для выбранного профиля</summary>
    public static void fSaveShop()
    {
        var shop = (XmlElement)ProfilerSystems.fGetNodeOfElement(shop_NodeName);
        shop.SetAttribute(shop_Money_AttributeName, Encrypter.fEncrypt(Game.money + string.Empty));
        shop.SetAttribute(shop_Active_Item_AttributeName, Encrypter.fEncrypt(Game.activeItem + string.Empty));
        shop.SetAttribute(shop_Lifes_AttributeName, Encrypter.fEncrypt(Game.lifes + string.Empty));
        // The date is stored as its Ticks count, which fLoadShop turns back into a DateTime.
        shop.SetAttribute(shop_NewLife_AttributeName, Encrypter.fEncrypt(Game.newLifeDate.Ticks + string.Empty));
        // A bool formats as True or False, which Convert.ToBoolean accepts when loading.
        for (int i = 0; i < Const.shopeObjectCount; i++)
            shop.SetAttribute(ProfilerConstants.shop_Hero_AttributeName[i], Encrypter.fEncrypt(Convert.ToString(Game.boughtShopItem[i]) + string.Empty));
    } 
    /// <summary> Метод сохраняет настройки для выбранного профиля</summary>
    public static void fSaveOptions()
    {
        var settings = (XmlElement)ProfilerSystems.fGetNodeOfElement(settings_NodeName);
        // musicVolume goes under the Sound attribute and soundVolume under the Music one, the
        // pairing fLoadOptions reads back; floats are formatted with the current culture, which is
        // also what Convert.ToSingle uses to parse them.
        settings.SetAttribute(settings_Sound_AttributeName, Encrypter.fEncrypt(Options.musicVolume + string.Empty));
        settings.SetAttribute(settings_Music_AttributeName, Encrypter.fEncrypt( Options.soundVolume + string.Empty));
        settings.SetAttribute(settings_Cursor_AttributeName, Encrypter.fEncrypt(Options.gameCursor + string.Empty));
        // The LevelCash chance value is stored with the settings; on load, a missing or unparsable
        // value becomes 0.
        settings.SetAttribute(settings_Chance_AttributeName, Encrypter.fEncrypt(LevelCash.chanceGetNeededCard + string.Empty));
        settings.SetAttribute(settings_Face_AttributeName, Encrypter.fEncrypt(Options.faceSelected + string.Empty));
        settings.SetAttribute(settings_Back_AttributeName, Encrypter.fEncrypt(Options.backSelected + string.Empty));
        settings.SetAttribute(settings_Help_AttributeName, Encrypter.fEncrypt(Options.help + string.Empty));
        settings.SetAttribute(settings_Screen_AttributeName, Encrypter.fEncrypt(Options.fullScreen + string.Empty));
    } 
    /// <summary> Метод сохраняет бонус игры для выбранного профиля</summary>
    public static void fSaveMiniGame()
    {
        // Direct indexing does not create the minigame element, so it must already exist under the
        // selected profile.
        XmlElement miniGame = ProfilerSystems.fGetNodeOfSelectProfile()[minigame_NodeName];
        // Names are the base name plus the index, one per array entry, so a length of 3 writes
        // suffixes 0, 1 and 2, as fLoadMiniGame expects.
        for (int i = 0; i < Game.minigames.Length; i++)
            miniGame.SetAttribute(minigame_AttributeName + i, Encrypter.fEncrypt(Game.minigames[i] + string.Empty));
    } 
    /// <summary> Метод сохраняет данные о открытенных коллекционных объектах для выбранного профиля</summary>
    public static void fSaveBeans()
    {
        XmlElement xmlBeans = (XmlElement)ProfilerSystems.fGetNodeOfElement(beans_NodeName);
        for (int i = 0; i < Game.beansOpen.Length; i++)
            xmlBeans.SetAttribute(beans_AttributName + i, Encrypter.fEncrypt(Game.beansOpen[i] + string.Empty));
    }
    /// <summary> Метод сохраняет данные о открытенных диалогах для выбранного профиля</summary>
    public static void fSaveDialogues()
    {
        XmlElement dialogues = (XmlElement)ProfilerSystems.fGetNodeOfElement(dialogues_NodeName);
        for (int i = 0; i < Game.dialogues.Length; i++)
            dialogues.SetAttribute(dialogues_AttributeName + i, Encrypter.fEncrypt(Game.dialogues[i] + string.Empty));
    }
    /// <summary>Метод сохраняет данные о выполненных заданиях в игре "Поиск предметов на сцене" для выбранного профиля</summary>
    public static void fSaveHidden()
    {
        XmlElement hidden = (XmlElement)ProfilerSystems.fGetNodeOfElement(hidden_NodeName);
        for (int i = 0; i < Game.hidden.Length; i++)
            hidden.SetAttribute(hidden_AttributeName + i, Encrypter.fEncrypt(Game.hidden[i] + string.Empty));
    }
    /// <summary> Метод сохраняет данные о показе и количестве трофеев для выбранного профиля</summary>
    public static void fSaveTrophies()
    {
        // These elements are reached by direct indexing, so the trophies element and its Count and
        // Showed children must already exist.
        XmlElement xmlTrophiesAmount = ProfilerSystems.fGetNodeOfSelectProfile()[trophies_NodeName][trophies_Count_NodeName];
        XmlElement xmlTrophiesShowed = ProfilerSystems.fGetNodeOfSelectProfile()[trophies_NodeName][trophies_Showed_NodeName];

        for (int i = 0; i < TrophiesController.trophies.Length; i++)
        {
            xmlTrophiesAmount.SetAttribute(trophies_AttributeName + i, Encrypter.fEncrypt(TrophiesController.trophies[i].amount + string.Empty));
            xmlTrophiesShowed.SetAttribute(trophies_AttributeName + i, Encrypter.fEncrypt(TrophiesController.trophies[i].showed + string.Empty));
        }
    }
    /// <summary> Метод сохраняет данные о открытых уровнях и их статусах для выбранного профиля</summary>
    public static void fSaveLevels()
    {
        XmlNode xmlLevelAttributes = ProfilerSystems.fGetNodeOfElement(levels_NodeName);
        XmlElement xmlLevel = (XmlElement)xmlLevelAttributes;

        // These are written before the loop, because the loop reassigns xmlLevel to each level's
        // child element.
        xmlLevel.SetAttribute(levels_levelSelect, Encrypter.fEncrypt(Game.levelSelect + string.Empty));
        xmlLevel.SetAttribute(levels_packSelect, Encrypter.fEncrypt(Game.packSelect + string.Empty));
        // Wild values are written as plain text without Encrypter, matching the unencrypted read
        // in fLoadLevels.
        for (int i = 0; i < 4; i++)
            xmlLevel.SetAttribute(ProfilerConstants.levels_wildCard_AttributeName[i], LevelCash.wildValues[i] + string.Empty);
        // iWild advances once per level across every pack, giving pack * levelsInPack + level;
        // with 5 levels per pack, pack 1 level 4 stores wildCardGot[9].
        for (int pack = 0, iWild = 0; pack < Game.packAmount; pack++)
            for (int level = 0; level < Game.levelsInPack; level++, iWild++)
            {
                // The indexer only looks the child up by name and does not create it.
                xmlLevel = xmlLevelAttributes["팩" + pack + "_수평" + level];
                xmlLevel.SetAttribute(levels_Status_AttributeName, Encrypter.fEncrypt(Game.levelOpen[pack, level] + string.Empty));
                xmlLevel.SetAttribute(levels_Stars_AttributeName, Encrypter.fEncrypt(Game.levelStars[pack, level] + string.Empty));
                // The pack's flag is repeated into each of its level elements, and the loader
                // keeps the value from the last one.
                xmlLevel.SetAttribute(levels_PlayOpen_AttributeName, Encrypter.fEncrypt(Game.levelPlayOpen[pack] + string.Empty));
                xmlLevel.SetAttribute(levels_Wild_Card_Got_AttributeName, Encrypter.fEncrypt(Game.wildCardGot[iWild] + string.Empty));
            }
    }    
    /// <summary> Метод сохраняет только шаблоны карт для выбранного профиля</summary>
    public static void fSaveWilds()
    {
        // Only the four wild-card attributes change; the levels element is reached by direct
        // indexing, so it must already exist.
        XmlElement xmlLevel = ProfilerSystems.fGetNodeOfSelectProfile()[levels_NodeName];

        for (int i = 0; i < 4; i++)
            xmlLevel.SetAttribute(ProfilerConstants.levels_wildCard_AttributeName[i], LevelCash.wildValues[i].ToString() + string.Empty);
    } 
    /// <summary> Метод сохраняет данные о статусе героев игры для выбранного профиля</summary>
    public static void fSaveHeroes()
    {
        // Like the other writers, this changes only the document; the file is updated when
        // fSaveFile runs.
        XmlElement heroes = (XmlElement)ProfilerSystems.fGetNodeOfElement(heroes_NodeName);
        for (int i = 0; i < Const.heroCount; i++)
        {
            heroes.SetAttribute(ProfilerConstants.heroes_Open_AttributeName[i], Encrypter.fEncrypt(Game.heroOpen[i] + string.Empty));
            heroes.SetAttribute(ProfilerConstants.heroes_AttributeName[i], Encrypter.fEncrypt(Heroes.heroesCurrentTimeout[i] + string.Empty));
        }
    }
}
