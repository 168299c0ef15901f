using UnityEngine;

namespace SceneChangeEffect
{
    /// <summary>
    /// The fade shown over a scene change (the prefab Resources/SceneChangeEffect/FadeInOut); it
    /// removes itself once the fade time has passed.
    /// </summary>
    public class FadeInOut : MonoBehaviour
    {
        [SerializeField]
        private float fadeTime = 0.5f;

        private void Start()
        {
            Destroy(gameObject, fadeTime);
        }
    }
}
