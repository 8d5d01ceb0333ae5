using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Shadow : MonoBehaviour
{
    public float timeout;

    public bool shadowOff; // игнорировать затемнение

    private Image[] img;
    private SpriteRenderer[] ren;
    private Text[] txt;
    private TextMesh[] tMesh;

    private Color[] imgCol;
    private Color[] renCol;
    private Color[] txtCol;
    private Color[] tMeshCol;
    /// <summary> Метод проверяет есть ли таймаут запускает инициализацию на нужном кадру </summary>
    private void Awake()
    {
        // A delay postpones color capture, so children added or recolored before then are
        // included.
        if(timeout>0)
            Invoke("fStart",timeout);
        else
            fStart();
    }

    /// <summary> Метод включает в обработку цвет объектов </summary>
    private void Update()
    {
        // Forces full brightness every frame, overriding any dimming applied by a controller.
        if (shadowOff) fShadow(new Color(1, 1, 1, 1));
    }
    /// <summary> Метод запускает инициализацию списка цветов объектов на старте объекта </summary>
    private void fStart()
    {
        img = GetComponentsInChildren<Image>(true);
        // Base colors are kept so repeated dimming multiplies from the originals and never stacks.
        imgCol = new Color[img.Length];
        for (int i = 0; i < img.Length; i++)
            imgCol[i] = img[i].color;

        ren = GetComponentsInChildren<SpriteRenderer>(true);
        renCol = new Color[ren.Length];
        for (int i = 0; i < ren.Length; i++)
            renCol[i] = ren[i].color;

        txt = GetComponentsInChildren<Text>(true);
        txtCol = new Color[txt.Length];
        for (int i = 0; i < txt.Length; i++)
            txtCol[i] = txt[i].color;

        tMesh = GetComponentsInChildren<TextMesh>(true);
        tMeshCol = new Color[tMesh.Length];
        for (int i = 0; i < tMesh.Length; i++)
            tMeshCol[i] = tMesh[i].color;
    }
  
    /// <summary> Метод устанавливает темноту объекта подданную в параметрах на все дочерние объекты </summary>
    public void fShadow(Color darkPower)
    {
        // Does nothing until fStart has run, including during an Awake delay.
        if (img != null && txt != null && ren != null && tMesh != null)
        {
            for (int i = 0; i < img.Length; i++)
                if (img[i] != null)
                    img[i].color = imgCol[i] * darkPower;
            for (int i = 0; i < txt.Length; i++)
                if (txt[i] != null)
                    txt[i].color = txtCol[i] * darkPower;
            for (int i = 0; i < ren.Length; i++)
                if (ren[i] != null)
                    ren[i].color = renCol[i] * darkPower;
            for (int i = 0; i < tMesh.Length; i++)
                if (tMesh[i] != null)
                    tMesh[i].color = tMeshCol[i] * darkPower;
        }
    }
}
