/*
 * Only exposes an inspector-assigned Text reference for other code to read.
 */
using UnityEngine;
using UnityEngine.UI;
public class SenkeiTextCopy : MonoBehaviour
{
    [SerializeField] public Text text;
}
