/*
 * Shows a button as selected or normal by swapping between two assigned sprites on one Image.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Image))]
public class SelectionButton : MonoBehaviour
{
    [SerializeField]
    private Sprite _normalSprite;
    [SerializeField]
    private Sprite _selectedSprite;
    [SerializeField]
    private Image _image;

    public void SetSelected()
    {
        _image.sprite = _selectedSprite;
    }

    public void SetNormal()
    {
        _image.sprite = _normalSprite;
    }

    private void Awake()
    {
        // Without an assigned Image, the one on this object is used; RequireComponent guarantees
        // it exists.
        if (!_image)
        {
            _image = GetComponent<Image>();
        }
    }
}
