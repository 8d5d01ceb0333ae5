using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Profiler_GUI : MonoBehaviour 
{
    //Подсистема Общая

    /// <summary> Объект окна Profile </summary>
    public GameObject profileWindow;
    /// <summary> Объект окна EditName</summary>
    public GameObject editNameWindow;
    /// <summary> Поле ввода имени Профиля</summary>
    public InputField editNameField;
    /// <summary> Объект окна SureDelete</summary>
    public GameObject sureDeleteWindow;
    /// <summary> Поле текста окна подтверждения удаления</summary>
    public TextMeshProUGUI sureDeleteText;

    //Подсистема Профилей
    /// <summary> Кнпоки выбора профилей</summary>
    public Button[] profileNameButton;
    /// <summary> Поля имён в кнопках выбора</summary>
    public TextMeshProUGUI[] profileNameText;

    private Image[] profileBorder;
    /// <summary> Спрайт границы актуального выбранного профиля</summary>
    public Sprite select;
    /// <summary> Спрайт границы выбора профиля</summary>
    public Sprite normal;

    //Подсистема Создания имени
    /// <summary> Скрипт активации кнопки Ok</summary>
    public GUI_ButtonState buttonEditNameOk;
    /// <summary> Скрипт активации кнопки Add</summary>
    public GUI_ButtonState buttonAddProfile;
    /// <summary> Окно отказа в ввиде объекта</summary>
    public GameObject noFreeNameText;
    /// <summary> Ограничение на ввод имён</summary>
    public char[] banedSymbols;

    //Сектор методов Внутренних
    void Start()
    {
        // Borders are taken from the buttons themselves, one per button, by index.
        profileBorder = new Image[profileNameButton.Length];
        for (int i = 0; i < profileNameButton.Length; i++)
            profileBorder[i] = profileNameButton[i].transform.GetComponent<Image>();

        if (ProfilerSystems.fHasProfiles())
        {
            // Loads the profile selected in the file before the buttons are shown.
            ProfilerLoader.fLoadAllData();
            fSetProfileButtons();
        }
        else
        {
            fShowEditNameWindow(true);
        }
    }
    /// <summary> Метод заполняет кнопки выбора профилей и расставляет актуальный выбранный профиль</summary>
    private void fSetProfileButtons()
    {
        string[] names = new string[profileNameText.Length];
        ProfilerSystems.fSetProfileNames(ref names);

        for (int i = 0; i < names.Length; i++)
            if (names[i] != null)
            {
                profileNameButton[i].gameObject.SetActive(true);
                profileNameText[i].text = names[i];
            }
            else
                profileNameButton[i].gameObject.SetActive(false);
        fMarkSelectProfile();
    } 

    /// <summary> Метод устанавливает маркер границы нового выбранного Профиля</summary>
    private void fMarkSelectProfile()
    {
        for (int i = 0; i < profileNameText.Length; i++)
            profileBorder[i].sprite = profileNameText[i].text == ProfilerData.selectProfile ? select : normal; 
    }

    //Сектор методов Внешних
    /// <summary> Метод устанавливает выбор Профиля в системе и выставляет отображение рамок выбранного профиля на окне выбора</summary>
    public void fSelectProfile(int i)
    {
        ProfilerSystems.fSetSelectProfile(profileNameText[i].text);
        fMarkSelectProfile();
    }
    /// <summary> Метод показывает окно выбора профиля</summary>
    public void fShowProfileWindow(bool active)
    {
        profileWindow.SetActive(active);
        if (active)
            fSetProfileAddButtonState();
        else
        {
            // Closing the window commits the chosen profile: its data is loaded and the selection
            // written to disk.
            ProfilerLoader.fLoadAllData();
            ProfilerSaver.fSaveFile();
        }
    }
    /// <summary>
    /// Метод устанавливает кнопку Add для создания нового проифля
    /// </summary>
    private void fSetProfileAddButtonState()
    {
        // One profile per button, so Add is disabled once every button is used.
        if (ProfilerSystems.fGetProfileCount() < profileNameButton.Length)
            buttonAddProfile.OnEnable();
        else
            buttonAddProfile.OnDisable();
    }

    /// <summary> Метод показывает окно переименования профиля</summary>
    public void fShowEditNameWindow(bool active)
    {
        if (active)
        {
            editNameWindow.SetActive(true);
            StartCoroutine(fShowEditName());
        }
        else if (ProfilerData.selectProfile != string.Empty)
        {
            ProfilerLoader.fLoadAllData();
            fSetProfileAddButtonState();
            editNameWindow.SetActive(false);
        }
    }
    /// <summary> Прерывание метода устанавливает дефолтное имя для нового создаваемого профиля</summary>
    private IEnumerator fShowEditName()
    {
        editNameField.text = string.Empty;
        editNameField.ActivateInputField();
        // Waits one frame so the activated field does not overwrite the default name set next.
        yield return null;
        editNameField.text = Localizator.fGetText("title_txt_hello_default_name");
        fSetEditNameOkButtonState();
        editNameField.caretPosition = editNameField.text.Length;
    }
    /// <summary> Метод устанавливает кнопку Ok для создания нового проифля переименования старого</summary>
    public void fSetEditNameOkButtonState()
    {
        // Cuts the text at the first banned character, dropping everything after it, not just that
        // symbol.
        int bannedIndex = editNameField.text.IndexOfAny(banedSymbols);
        if (bannedIndex >= 0)
            editNameField.text = editNameField.text.Remove(bannedIndex);

        // An empty name disables Ok without showing the name-taken message.
        if (ProfilerSystems.fIsExsistProfile(editNameField.text) || editNameField.text.Length < 1)
        {
            buttonEditNameOk.OnDisable();
            if (editNameField.text.Length > 0)
                noFreeNameText.SetActive(true);
        }
        else
        {
            buttonEditNameOk.OnEnable();
            noFreeNameText.SetActive(false);
        }
    }

    /// <summary> Метод создаёт новый Профиль игрока</summary>
    public void fCreate()
    {
        ProfilerCreator.fCreateProfile(editNameField.text);
        fSetProfileButtons();
        fShowEditNameWindow(false);
    }
    /// <summary> Метод показывает окно запроса на удаление профига</summary>
    public void fShowDeleteWindow(bool active)
    {
        if (!active)
            fSetProfileAddButtonState();
        sureDeleteWindow.SetActive(active);
        sureDeleteText.text = Localizator.fGetRegexText("profiles_dlg_delete", "%s", string.Empty + ProfilerData.selectProfile);
    }
    /// <summary> Метод удаляет выбранный профиль </summary>
    public void fDelete()
    {
        ProfilerSystems.fDeleteCurrentProfile();
        // Reselects the first remaining profile, or an empty name when none is left.
        ProfilerSystems.fSetSelectProfile();
        if (!ProfilerSystems.fHasProfiles())
            fShowEditNameWindow(true);
        fSetProfileButtons();
        fShowDeleteWindow(false);
        ProfilerSaver.fSaveFile();
    }
}
