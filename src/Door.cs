/*
 * Switches a transform between two poses, by local scale or local Euler rotation, snapping in
 * Awake and tweening with DOTween on Open and Close.
 */
using UnityEngine;
using DG.Tweening;

public class Door : MonoBehaviour
{
    /// <summary>
    /// Read as Euler angles in degrees when rotating, or as a local scale when scaleForOpened is
    /// set.
    /// </summary>
    public Vector3 closeVector;
    public Vector3 openVector;
    public bool isOpen;

    public bool scaleForOpened;

    public float duration = 0.2f;
    
    private void Awake()
    {
        if (scaleForOpened)
            transform.localScale = isOpen ? openVector : closeVector;
        else
            transform.localRotation = Quaternion.Euler(isOpen ? openVector : closeVector);
    }

    public void Open()
    {
        // Calling Open while already open does nothing, so no second tween starts.
        if (!isOpen)
        {
            isOpen = true;
            if (scaleForOpened)
                transform.DOScale(openVector, duration);
            else
                transform.DOLocalRotate(openVector, duration);
        }
    }

    public void Close()
    {
        if (isOpen)
        {
            isOpen = false;
            if (scaleForOpened)
                transform.DOScale(closeVector, duration);
            else
                transform.DOLocalRotate(closeVector, duration);
        }
    }
}
