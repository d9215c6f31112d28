using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lets a player card destroy itself and stores the coroutine that removes the card from its list,
/// so it can be read back later.
/// </summary>
public class DeliteCard : MonoBehaviour
{
    private IEnumerator CorutineEnumerator;

    /// <summary>
    /// Метод удаления объекта карточки игрока
    /// </summary>
    public void DeliteObg()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Метод сохранения корутины удаления карточки из списка
    /// </summary>
    public void SetCorutineEnumerator(IEnumerator Value)
    {
        this.CorutineEnumerator = Value;
    }

    /// <summary>
    /// Метод чтения корутины удаления карточки из списка
    /// </summary>
    public IEnumerator GetCorutineEnumerator()
    {
        return CorutineEnumerator;
    }
}
