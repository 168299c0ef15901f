/*
 * Exposes an Animator reference for other code to drive and holds nothing else.
 */
using UnityEngine;
public class DenshoEffect : MonoBehaviour
{
    public Animator animator;
}
