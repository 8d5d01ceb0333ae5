using System;
using System.IO;
using System.Xml;
using UnityEngine;

public class ProfilerPreload : ProfilerData
{
    //Сектор публичных методов
    //Подсистема загрузка   
    /// <summary> Метод первой загрузки файла</summary>
    public static void fFirstLoad()
    {
        fSetPath();
        fRefresh();
        try
        {
            fLoadFile();
        }
        // Only a missing file is created anew; a file that is there but fails to load is kept.
        catch (Exception) when (!File.Exists(path + "/" + ProfilerConstants.fileName))
        {
            fCreateFile();
        }
    }

    //Подсистема работы с файлом
    /// <summary> Метод устанавливает путь к файлу для разных платформ</summary>
    private static void fSetPath()
    {
        // Every platform uses the roaming application data folder plus pathPC.
        path = string.Empty + 
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
            pathPC;     
    }
    /// <summary> Метод загружает доктумент из файла</summary>
    private static void fLoadFile()
    {
        doc.Load(path + "/" + ProfilerConstants.fileName);
        // The first child is taken as the root element, so a declaration or comment before it
        // would break the cast.
        XmlElement root = (XmlElement)doc.FirstChild;
        selectProfile = root.GetAttribute(selectPlayer_AttributeName);
    }
    /// <summary> Метод создаёт файл с шаблоном корневого документа </summary>
    public static void fCreateFile()
    {
        Directory.CreateDirectory(path);
        // A brand-new save starts in full screen.
        Options.fSetFullScreen(true);

        // Clears any half-loaded document so the template is built from scratch.
        fRefresh();
        XmlElement root = doc.CreateElement(generalNodeName);
        root.SetAttribute(selectPlayer_AttributeName, string.Empty);
        doc.AppendChild(root);

        ProfilerSaver.fSaveFile();
    }
    /// <summary> Метод обнуляет созданные ранее классы зранения данных в системе</summary>
    private static void fRefresh()
    {
        doc = new XmlDocument();
        // Disables external entity resolution when loading the save.
        doc.XmlResolver = null;
        selectProfile = string.Empty;
    }
}
