using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashController : MonoBehaviour
{
    /// <summary> Объекты Сплэш </summary>
    public GameObject[] splashes;
    /// <summary> Картинки для сплеша, в соотвествии с их количеством </summary>
    public Image[] splash;
    /// <summary> Зоны отображения изображения </summary>
    public RectTransform[] splashRect;
    /// <summary> Количество изображений для сплеша </summary>
    private int splashesCount;
    /// <summary> Загрузилось ли приложение </summary>
    private bool loaded;
    /// <summary> Текущий сплэш </summary>
    private int curentSplash;
   
    /// <summary> Загрузчик сплэш </summary>
    private AsyncOperation async;
    /// <summary> Время сплэш </summary>
    public float time;


    /// <summary> Метод выполняет первоначальные установки при начале сплэша  </summary>
    private void Awake()
    {
        loaded = false;
        splashesCount = splash.Length;
        base.StartCoroutine(fAwake());
    }
    /// <summary> Прекращение метода проверяет наличие файло и запускает заполнение сплэш фотографиями</summary>
    private IEnumerator fAwake()
    {
        // The logo folder sits next to the data folder; without it the built-in splashes are
        // skipped by starting past the end.
        if (System.IO.Directory.Exists(Application.dataPath + "/../logo"))
        {
            int count = 0;
            for (int i = 0; i < splash.Length; i++)
            {
                string pngPath = Application.dataPath + "/../logo/" + (i + 1) + ".png";
                string jpgPath = Application.dataPath + "/../logo/" + (i + 1) + ".jpg";
                // PNG is preferred over JPG for the same number; missing numbers are skipped.
                string logoPath = System.IO.File.Exists(pngPath) ? pngPath : System.IO.File.Exists(jpgPath) ? jpgPath : string.Empty;
                if (logoPath == string.Empty) continue;
                WWW www = new WWW("file:///" + logoPath);
                yield return www;
                // Loaded images fill the slots in order, and splashesCount becomes how many were found,
                // so gaps in the file numbers are closed up.
                splash[count].sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0f, 0f), 10);
                splashRect[count].sizeDelta = new Vector2(www.texture.width, www.texture.height);
                count++;
            }

            if (count == 0)
                curentSplash = splash.Length;
            else
                splashesCount = count;
        }
        else
            curentSplash = splashesCount;
    }

    /// <summary> Метод устанавливает Сплэш на первую фотографию, и запускает таймер для авто смены сплэша и загрузки приложения</summary>
    private void Start()
    {
        // Start may run before fAwake finishes loading images, so it can show a slot that is
        // filled in later.
        SetSplash(curentSplash);
        Invoke("NextSplash", time);
    }
    /// <summary> Метод Проверяет требует ли активности печатающие устройства от пользователя
    /// переход к следующему сплэшу
    /// или ожидание загрузки приложения</summary>
    private void Update()
    {
        if (Input.anyKeyDown && !loaded)
        {
            CancelInvoke();
            NextSplash();
        }
        
        // With allowSceneActivation off, progress stops at 0.9 until activation is allowed.
        if (loaded && async.progress >= 0.9f) 
            Invoke("UnLoad", 0.1f);
    }

    /// <summary> Метод выполняет переключение на следующий сплэш </summary>
    private void NextSplash()
    {
        curentSplash++;
        if (curentSplash >= splashesCount)
            Load();
        else
        {
            CancelInvoke();
            SetSplash(curentSplash);
            // The last splash hands over to loading after half a second, not the full time.
            if (curentSplash != splashesCount - 1)
                Invoke("NextSplash", time);
            else
                Invoke("Load", 0.5f);
        }
    }
    /// <summary> Метод выполняет инициализацию подгрузки данных приложения в фоне </summary>
    private void Load()
    {
        // Guards against starting a second async load from both the key press and the timer.
        if (loaded) return;
        loaded = true;
        async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Scenes.loader, LoadSceneMode.Single);
        async.allowSceneActivation = false;
    }
    /// <summary> Метод выполняет выгрузку и запуск приложения </summary>
    private void UnLoad()
    {
        async.allowSceneActivation = true;
    }
    /// <summary> Метод выполняет запуск заполнения сплешей </summary>
    private void SetSplash(int value)
    {
        // Indexes past the configured splashes start loading instead of showing anything.
        if (value >= splashesCount)
        {
            Load();
            return;
        }
        for (int i = 0; i < splashesCount; i++)
            splashes[i].SetActive(false);
        splashes[value].SetActive(true);
    }
}
