using UnityEngine;

public class ShadowController : MonoBehaviour 
{
    [SerializeField]/// <summary> Список объектов для затемнения </summary>
    private Shadow[] shadows;
    [SerializeField]/// <summary> Список объектов которые выходят из затемнения </summary>
    private Shadow[] offShadows;

    /// <summary> Метод устанавливает всем дочерним объектам цвет в соотвествии со стадией затемнения </summary>
    public void fSetShadowOf()
    {
        for (int i = 0; i < shadows.Length; i++)
            shadows[i].fShadow(new Color(State.shadowPowerNow, State.shadowPowerNow, State.shadowPowerNow, 1));

        for (int i = 0; i < offShadows.Length; i++)
            offShadows[i].fShadow(new Color(1, 1, 1, 1));
    }
    /// <summary> Метод устанавливает всем дочерним объектам цвет из параметров </summary>
    public void fSetShadowOf(float darkPower)
    {
        for (int i = 0; i < shadows.Length; i++)
            shadows[i].fShadow(new Color(darkPower, darkPower, darkPower, 1));
    }
}
