/*
 * Exposes a camera and a focus delay, both set in the Unity Inspector.
 */
using UnityEngine;

public sealed class CameraFocus : MonoBehaviour
{
    [SerializeField]
    private Camera m_camera;

    [SerializeField]
    private float m_focusDelay;

    private void Update()
    {
    }
}
