/*
 * Exposes three public UI Text fields named bet, level and type.
 */
using Lieng;
using UnityEngine;
using UnityEngine.UI;

public class GetParameterTopRight : MonoBehaviour
{
    public Text bet, level, type;
    void OnEnable()
    {
    }
}
