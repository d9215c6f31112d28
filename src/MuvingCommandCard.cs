/*
 * Stores one IEnumerator on the card, so a caller can keep a coroutine here and fetch it later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MuvingCommandCard : MonoBehaviour
{
    IEnumerator CorutineEnumerator;

    public void SetCorutineEnumerator(IEnumerator Value)
    {
        CorutineEnumerator = Value;
    }

    public IEnumerator GetCorutineEnumerator()
    {
        return CorutineEnumerator;
    }
}
